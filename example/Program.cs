// A caller's program: it attaches to the server, subscribes the events of the server, a group
// and the group collection, and prints what arrives. The stand-in in stubs/ plays the server
// and makes its callbacks with the values given on the command line.
using System;
using System.Linq;
using OPCAutomation;
using OPCAutomation.Stubs;

namespace OPCAutomation.Example {

    /// <summary>
    /// Runs two rounds of callbacks, the second after the DataChange handler is removed, then sends
    /// the shutdown notice.
    /// </summary>
    public static class Program {

        public static void Main(string[] args) {
            // Adding ServerShutDown here goes through AutomationServer's explicit event, which
            // casts the object with ComEvents, so the sink is advised at that object's own
            // connection point.
            OPCServer server = new OPCActivator().Attach(null, "Example.Server", Type.Missing);
            server.ServerShutDown += reason => Console.WriteLine($"ServerShutDown: {reason}");

            AutomationServer group = new AutomationServer(), groups = new AutomationServer();
            // ComEvents.Cast makes one provider per object and interface and returns it again on
            // later casts of the same object, so later casts reach the same subscriptions.
            DIOPCGroupEvent_Event groupEvents = ComEvents.Cast<DIOPCGroupEvent_Event>(group);
            groupEvents.DataChange += OnDataChange;
            groupEvents.AsyncReadComplete += OnAsyncReadComplete;
            groupEvents.AsyncWriteComplete += OnAsyncWriteComplete;
            groupEvents.AsyncCancelComplete += cancelId => Console.WriteLine($"AsyncCancelComplete: cancel id {cancelId}");
            ComEvents.Cast<DIOPCGroupsEvent_Event>(groups).GlobalDataChange += OnGlobalDataChange;

            // With arguments a b, each line shows 2 items, handles [1, 2] and values [a, b].
            CallBack(group, groups, 1, args);
            // -= matches by delegate equality, so this method group removes the handler added
            // above, and round 2 prints no DataChange line.
            groupEvents.DataChange -= OnDataChange;
            Console.WriteLine("(DataChange handler removed)");
            CallBack(group, groups, 2, args);
            // The cast holds because Attach built an AutomationServer.
            foreach (DIOPCServerEvent sink in ((AutomationServer)server).Sinks<DIOPCServerEvent>()) {
                sink.ServerShutDown("the server is shutting down");
            }
        }

        /// <summary>
        /// What the server does: each event once, to every sink advised, with the given values.
        /// </summary>
        private static void CallBack(AutomationServer group, AutomationServer groups, int transactionId, string[] values) {
            // Handles run from 1 to n, the values are the argument strings, every quality is 192
            // and every error is 0. With no arguments, every event still fires with count 0 and
            // empty arrays.
            Array handles = Enumerable.Range(1, values.Length).ToArray(), items = values, qualities = values.Select(value => (short)192).ToArray();
            Array stamps = values.Select(value => DateTime.Now).ToArray(), errors = new int[values.Length];
            // The same arrays are passed by reference to each call on each sink.
            foreach (DIOPCGroupEvent sink in group.Sinks<DIOPCGroupEvent>()) {
                sink.DataChange(transactionId, values.Length, ref handles, ref items, ref qualities, ref stamps);
                sink.AsyncReadComplete(transactionId, values.Length, ref handles, ref items, ref qualities, ref stamps, ref errors);
                sink.AsyncWriteComplete(transactionId, values.Length, ref handles, ref errors);
                sink.AsyncCancelComplete(transactionId);
            }
            foreach (DIOPCGroupsEvent sink in groups.Sinks<DIOPCGroupsEvent>()) {
                // The group handle is always 1.
                sink.GlobalDataChange(transactionId, 1, values.Length, ref handles, ref items, ref qualities, ref stamps);
            }
        }

        private static string Items(int transactionId, int count, Array handles, Array values, Array qualities) {
            return $"transaction {transactionId}, {count} items, handles [{Join(handles)}], values [{Join(values)}], qualities [{Join(qualities)}]";
        }

        /// <summary>
        /// Array is not generic, so Cast&lt;object&gt; boxes each element, which lets int, short
        /// and string arrays join alike.
        /// </summary>
        private static string Join(Array array) {
            return string.Join(", ", array.Cast<object>());
        }

        private static void OnDataChange(int transactionId, int count, ref Array handles, ref Array values, ref Array qualities, ref Array stamps) {
            Console.WriteLine($"DataChange: {Items(transactionId, count, handles, values, qualities)}");
        }

        private static void OnAsyncReadComplete(int transactionId, int count, ref Array handles, ref Array values, ref Array qualities, ref Array stamps, ref Array errors) {
            Console.WriteLine($"AsyncReadComplete: {Items(transactionId, count, handles, values, qualities)}, errors [{Join(errors)}]");
        }

        private static void OnAsyncWriteComplete(int transactionId, int count, ref Array handles, ref Array errors) {
            Console.WriteLine($"AsyncWriteComplete: transaction {transactionId}, {count} items, handles [{Join(handles)}], errors [{Join(errors)}]");
        }

        /// <summary>
        /// Puts the group handle ahead of the shared item text.
        /// </summary>
        private static void OnGlobalDataChange(int transactionId, int groupHandle, int count, ref Array handles, ref Array values, ref Array qualities, ref Array stamps) {
            Console.WriteLine($"GlobalDataChange: group {groupHandle}, {Items(transactionId, count, handles, values, qualities)}");
        }
    }
}
