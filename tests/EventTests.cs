using System;
using System.Collections.Generic;
using OPCAutomation;
using OPCAutomation.Stubs;
using Xunit;

namespace OPCAutomation.Tests {

    /// <summary>
    /// The caller subscribes through the glue's cast, += and -=; the stand-in plays the server
    /// and calls back every sink advised at its connection point.
    /// </summary>
    public class EventTests {

        /// <summary>
        /// xUnit makes a new instance for each test, so each test has its own server, providers and
        /// connection points.
        /// </summary>
        private readonly AutomationServer server = new AutomationServer();

        /// <summary>
        /// The assertions compare the whole list, so an extra or missing callback fails too.
        /// </summary>
        private readonly List<string> received = new List<string>();

        /// <summary>
        /// The arrays are made anew for each sink, so what one call does through the ref arguments
        /// cannot reach the next sink.
        /// </summary>
        private void FireGroup(int transactionId) {
            foreach (DIOPCGroupEvent sink in this.server.Sinks<DIOPCGroupEvent>()) {
                Array handles = new[] { 1, 2 }, values = new object[] { 35, "on" }, qualities = new short[] { 192, 0 };
                Array stamps = new[] { new DateTime(2026, 1, 2), new DateTime(2026, 1, 3) }, errors = new[] { 0, -1 };
                sink.DataChange(transactionId, 2, ref handles, ref values, ref qualities, ref stamps);
                sink.AsyncReadComplete(transactionId, 2, ref handles, ref values, ref qualities, ref stamps, ref errors);
                sink.AsyncWriteComplete(transactionId, 2, ref handles, ref errors);
                sink.AsyncCancelComplete(transactionId);
            }
        }

        /// <summary>
        /// Mixed positions catch a swapped array: FireGroup(5) gives handle 2, value on, quality
        /// 192 and day 03.
        /// </summary>
        private void OnDataChange(int transactionId, int count, ref Array handles, ref Array values, ref Array qualities, ref Array stamps) {
            this.received.Add($"data {transactionId} {count} {handles.GetValue(1)} {values.GetValue(1)} {qualities.GetValue(0)} {stamps.GetValue(1):dd}");
        }

        /// <summary>
        /// FireGroup(6) gives handle 1, value 35, quality 0, day 02 and error -1.
        /// </summary>
        private void OnRead(int transactionId, int count, ref Array handles, ref Array values, ref Array qualities, ref Array stamps, ref Array errors) {
            this.received.Add($"read {transactionId} {count} {handles.GetValue(0)} {values.GetValue(0)} {qualities.GetValue(1)} {stamps.GetValue(0):dd} {errors.GetValue(1)}");
        }

        private void OnWrite(int transactionId, int count, ref Array handles, ref Array errors) {
            this.received.Add($"write {transactionId} {count} {handles.GetValue(1)} {errors.GetValue(1)}");
        }

        private void OnCancel(int cancelId) {
            this.received.Add($"cancel {cancelId}");
        }

        [Fact]
        public void GlobalDataChangeReachesItsHandlerUntilRemoved() {
            DIOPCGroupsEvent_Event groups = ComEvents.Cast<DIOPCGroupsEvent_Event>(this.server);
            // The handler is kept in a variable because -= needs an equal delegate. The second
            // fire finds no sink, so one line is expected, with group handle 77 passed through
            // unchanged.
            DIOPCGroupsEvent_GlobalDataChangeEventHandler handler = (int transactionId, int group, int count, ref Array handles, ref Array values, ref Array qualities, ref Array stamps) =>
                this.received.Add($"{transactionId} {group} {count} {handles.GetValue(0)} {values.GetValue(0)} {qualities.GetValue(0)} {stamps.GetValue(0):yyyy}");
            groups.GlobalDataChange += handler;
            // Reads the sinks advised at the moment it runs, so after the removal the loop body
            // never runs.
            Action fire = () => {
                foreach (DIOPCGroupsEvent sink in this.server.Sinks<DIOPCGroupsEvent>()) {
                    Array handles = new[] { 4 }, values = new object[] { 12 }, qualities = new short[] { 192 }, stamps = new[] { new DateTime(2026, 5, 1) };
                    sink.GlobalDataChange(9, 77, 1, ref handles, ref values, ref qualities, ref stamps);
                }
            };
            fire();
            groups.GlobalDataChange -= handler;
            fire();
            Assert.Equal(new[] { "9 77 1 4 12 192 2026" }, this.received);
        }

        [Fact]
        public void DataChangeReachesItsHandler() {
            // Only the DataChange sink is advised, so just one of FireGroup's four calls reaches a
            // handler.
            ComEvents.Cast<DIOPCGroupEvent_Event>(this.server).DataChange += this.OnDataChange;
            this.FireGroup(5);
            Assert.Equal(new[] { "data 5 2 2 on 192 03" }, this.received);
        }

        [Fact]
        public void AsyncReadCompleteReachesItsHandlerWithErrors() {
            ComEvents.Cast<DIOPCGroupEvent_Event>(this.server).AsyncReadComplete += this.OnRead;
            this.FireGroup(6);
            Assert.Equal(new[] { "read 6 2 1 35 0 02 -1" }, this.received);
        }

        [Fact]
        public void AsyncWriteCompleteReachesItsHandler() {
            ComEvents.Cast<DIOPCGroupEvent_Event>(this.server).AsyncWriteComplete += this.OnWrite;
            this.FireGroup(7);
            Assert.Equal(new[] { "write 7 2 2 -1" }, this.received);
        }

        [Fact]
        public void AsyncCancelCompleteReachesItsHandler() {
            ComEvents.Cast<DIOPCGroupEvent_Event>(this.server).AsyncCancelComplete += this.OnCancel;
            this.FireGroup(8);
            Assert.Equal(new[] { "cancel 8" }, this.received);
        }

        [Fact]
        public void AttachedServerDeliversShutDownReason() {
            IOPCActivator activator = new OPCActivator();
            // The subscription reaches AutomationServer's explicit event, which advises at the
            // server's own DIOPCServerEvent point, so the cast to AutomationServer finds the sink.
            OPCServer opcServer = activator.Attach(null, "Any.Server", Type.Missing);
            opcServer.ServerShutDown += reason => this.received.Add(reason);
            foreach (DIOPCServerEvent sink in ((AutomationServer)opcServer).Sinks<DIOPCServerEvent>()) {
                sink.ServerShutDown("maintenance");
            }
            Assert.Equal(new[] { "maintenance" }, this.received);
        }

        [Fact]
        public void RemovingLastHandlerOrDisposingUnadvisesAndReleases() {
            DIOPCServerEvent_Event events = ComEvents.Cast<DIOPCServerEvent_Event>(this.server);
            // This is the same point the provider finds, since both are keyed by the interface's
            // GUID. It is made on first use, so taking it before any add is fine.
            ConnectionPoint point = this.server.ConnectionPointOf<DIOPCServerEvent>();
            DIOPCServerEvent_ServerShutDownEventHandler first = reason => { }, second = reason => { };
            events.ServerShutDown += first;
            events.ServerShutDown += second;
            events.ServerShutDown -= first;
            Assert.Single(point.Sinks);
            // One handler remains, so its sink stays advised and the point is still held.
            Assert.NotEqual(0, point.ReferenceCount);
            events.ServerShutDown -= second;
            Assert.Empty(point.Sinks);
            // After the last removal no sink remains and every COM reference is given back.
            Assert.Equal(0, point.ReferenceCount);

            events.ServerShutDown += first;
            events.ServerShutDown += second;
            ((IDisposable)events).Dispose();
            // Dispose with two handlers still added must also leave no sinks and no references.
            Assert.Empty(point.Sinks);
            Assert.Equal(0, point.ReferenceCount);
        }

        [Fact]
        public void SinkForwardsOnlyTheEventItWasMadeFor() {
            DIOPCGroupEvent_Event group = ComEvents.Cast<DIOPCGroupEvent_Event>(this.server);
            group.DataChange += this.OnDataChange;
            group.AsyncCancelComplete += this.OnCancel;
            this.FireGroup(1);
            // Each sink gets all four calls but forwards only its own event, and the lines follow
            // advise order.
            Assert.Equal(new[] { "data 1 2 2 on 192 03", "cancel 1" }, this.received);
        }

        [Fact]
        public void HandlerAddedTwiceIsCalledTwiceAndNeedsTwoRemoves() {
            // Each += advises its own sink, so one handler added twice is called twice. Each -=
            // takes one away, and round 3 reaches no handler.
            DIOPCGroupEvent_Event group = ComEvents.Cast<DIOPCGroupEvent_Event>(this.server);
            group.AsyncCancelComplete += this.OnCancel;
            group.AsyncCancelComplete += this.OnCancel;
            this.FireGroup(1);
            group.AsyncCancelComplete -= this.OnCancel;
            this.FireGroup(2);
            group.AsyncCancelComplete -= this.OnCancel;
            this.FireGroup(3);
            Assert.Equal(new[] { "cancel 1", "cancel 1", "cancel 2" }, this.received);
        }

        [Fact]
        public void RemovingUnknownHandlerOrBeforeAnyAddDoesNothing() {
            // Removing or disposing before any add has nothing to undo. A later add still works,
            // and removing a handler that was never added, or one for another event, keeps the
            // added one.
            DIOPCGroupEvent_Event group = ComEvents.Cast<DIOPCGroupEvent_Event>(this.server);
            group.AsyncCancelComplete -= this.OnCancel;
            ((IDisposable)group).Dispose();
            group.AsyncCancelComplete += this.OnCancel;
            group.AsyncCancelComplete -= cancelId => { };
            group.DataChange -= this.OnDataChange;
            this.FireGroup(4);
            Assert.Equal(new[] { "cancel 4" }, this.received);
        }

        [Fact]
        public void GroupEventsShareOneConnectionPointReleasedWithTheLastHandler() {
            DIOPCGroupEvent_Event group = ComEvents.Cast<DIOPCGroupEvent_Event>(this.server);
            ConnectionPoint point = this.server.ConnectionPointOf<DIOPCGroupEvent>();
            group.DataChange += this.OnDataChange;
            group.AsyncReadComplete += this.OnRead;
            group.AsyncWriteComplete += this.OnWrite;
            group.AsyncCancelComplete += this.OnCancel;
            // All four events share this one point, with one sink each.
            Assert.Equal(4, point.Sinks.Length);
            group.DataChange -= this.OnDataChange;
            group.AsyncReadComplete -= this.OnRead;
            group.AsyncWriteComplete -= this.OnWrite;
            Assert.NotEqual(0, point.ReferenceCount);
            group.AsyncCancelComplete -= this.OnCancel;
            // The point is held until the last of the four handlers goes.
            Assert.Equal(0, point.ReferenceCount);

            group.AsyncWriteComplete += this.OnWrite;
            // A new add takes the point up again, and its event arrives.
            Assert.NotEqual(0, point.ReferenceCount);
            this.FireGroup(2);
            Assert.Equal(new[] { "write 2 2 2 -1" }, this.received);
        }
    }
}
