/*
 * Bridges outgoing COM events from OPC automation objects to .NET delegates. Each EventProvider
 * wraps an IConnectionPointContainer and finds the connection point for one dispatch event
 * interface only when the first handler is added. For every add_ call it creates a SinkHelper,
 * registers it with Advise, and keeps it with its cookie in a shared list. Each remove_ call finds
 * the matching helper, calls Unadvise, and releases the connection point once the last helper is
 * gone. The SinkHelper classes implement the dispatch event interfaces declared later in the
 * namespace and forward each incoming call to the delegate stored in them, doing nothing when that
 * delegate is null.
 */
namespace OPCAutomation {

    /// <summary>
    /// Event sink for the group-collection event interface. With no class interface generated, COM
    /// sees only the implemented DIOPCGroupsEvent dispatch interface, and the hidden flag keeps the
    /// class out of type-library browsing. Each add_GlobalDataChange call creates its own instance,
    /// so one helper backs one subscription.
    /// </summary>
    [global::System.Runtime.InteropServices.ClassInterfaceAttribute(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class DIOPCGroupsEvent_SinkHelper : DIOPCGroupsEvent {
        
        /// <summary>
        /// Set by add_GlobalDataChange after Advise succeeds. remove_GlobalDataChange compares it
        /// with Equals to decide which helper to disconnect.
        /// </summary>
        public DIOPCGroupsEvent_GlobalDataChangeEventHandler m_GlobalDataChangeDelegate;
        
        /// <summary>
        /// Connection cookie returned by IConnectionPoint.Advise. It is the only key Unadvise
        /// accepts, so it must be kept until this helper is removed.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// Called through dispatch ID 1 when the server raises the event. The arrays are passed by
        /// reference straight into the delegate, so if a handler assigns a new array to a
        /// parameter, that assignment flows back out through this method's ref parameter.
        /// </summary>
        public void GlobalDataChange(int TransactionID, int hGroup, int NumItems, ref System.Array ClientHandles, ref System.Array ItemValues, ref System.Array Quality, ref System.Array TimeStamp) {
            // A call can arrive after Advise but before add_GlobalDataChange assigns the delegate.
            // This null check drops such a call instead of throwing.
            if ((this.m_GlobalDataChangeDelegate != null)) {
                this.m_GlobalDataChangeDelegate(TransactionID, hGroup, NumItems, ref ClientHandles, ref ItemValues, ref Quality, ref TimeStamp);
            }
        }
        
        /// <summary>
        /// Internal, so only code in this assembly creates helpers. The add_ method fills the
        /// cookie and the delegate after Advise.
        /// </summary>
        internal DIOPCGroupsEvent_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_GlobalDataChangeDelegate = null;
        }
    }

    internal sealed partial class DIOPCGroupsEvent_EventProvider : DIOPCGroupsEvent_Event, System.IDisposable {
        
        /// <summary>
        /// Container cast from the constructor argument. It is held for the provider's lifetime so
        /// that Init can run again after the last handler has been removed.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Helpers for every live subscription, in the order they were added. It is null until the
        /// first add_ runs Init and is set back to null when the last helper is removed.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Connection point for DIOPCGroupsEvent. add_GlobalDataChange uses a null value here as
        /// its signal to call Init.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Must run under the provider's lock, as add_GlobalDataChange does, because it replaces
        /// the shared list and connection point. When called again after a full teardown, it looks
        /// the connection point up afresh on the retained container and starts a new empty list.
        /// </summary>
        private void Init() {
            // The IID of the connection point requested from the container. It must
            // match the outgoing interface that DIOPCGroupsEvent_SinkHelper implements, or Advise
            // registers a sink of the wrong type.
            System.Guid g = typeof(DIOPCGroupsEvent).GUID;
            // FindConnectionPoint writes straight into the field. A failing HRESULT surfaces as an
            // exception, which propagates out of the add_ call before the list below is created.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref g, out this.m_ConnectionPoint);
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Gives each handler its own sink and its own COM connection. Adding the same handler
        /// twice therefore creates two connections, and the server calls it twice per event.
        /// </summary>
        public void add_GlobalDataChange(DIOPCGroupsEvent_GlobalDataChangeEventHandler handler) {
            DIOPCGroupsEvent_SinkHelper sinkHelper;
            int cookie;
            bool lockTaken = false;
            try {
                // The lockTaken overload lets the finally block release the monitor only if it was
                // actually acquired. Locking on this serializes all add and remove calls on this
                // provider.
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                sinkHelper = new DIOPCGroupsEvent_SinkHelper();
                cookie = 0;
                // Advise hands the sink to the server and returns the cookie. If Advise throws,
                // the helper is never stored, so nothing is left that a later remove could find.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                // The cookie and the delegate are stored before the helper enters the list, so
                // remove_GlobalDataChange never sees a helper it cannot Unadvise.
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_GlobalDataChangeDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Undoes a single subscription. Only the first helper whose delegate equals the handler is
        /// disconnected, so a handler added twice needs two removals. An unknown handler, or a call
        /// made before any add, changes nothing.
        /// </summary>
        public void remove_GlobalDataChange(DIOPCGroupsEvent_GlobalDataChangeEventHandler handler) {
            try {
                System.Threading.Monitor.Enter(this);
                if ((this.m_aEventSinkHelpers != null)) {
                    // count is read once. The loop breaks right after RemoveAt, so shifted indices
                    // are never visited against a stale count.
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < count)) {
                        do {
                            DIOPCGroupsEvent_SinkHelper sinkHelper = ((DIOPCGroupsEvent_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Delegate.Equals compares target and method, so a delegate newly
                            // built from the same method on the same object still matches the one
                            // that was added.
                            if (((sinkHelper.m_GlobalDataChangeDelegate != null) 
                                        && sinkHelper.m_GlobalDataChangeDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise uses the stored cookie to tell the server to stop
                                // calling this sink. The helper has already been taken out of the
                                // list.
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // count is the size before RemoveAt, so a value of 1 means the
                                // list is now empty. With two helpers, removing one sees count 2
                                // and keeps the connection point. Removing the second then sees
                                // count 1 and tears everything down.
                                if ((count == 1)) {
                                    // Releasing the runtime callable wrapper and nulling both
                                    // fields returns the provider to its initial state, so the
                                    // next add runs Init again.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Stores only the container and does not look up a connection point yet. The cast throws
        /// if pContainer does not implement IConnectionPointContainer.
        /// </summary>
        public DIOPCGroupsEvent_EventProvider(object pContainer) {
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(pContainer));
        }
        
        /// <summary>
        /// Invokes Finalize directly, then suppresses finalization so the garbage collector does
        /// not run it again for this object.
        /// </summary>
        public void Dispose() {
            this.Finalize();
            System.GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Event sink for a single group's four events. Each instance is created by one add_ method of
    /// DIOPCGroupEvent_EventProvider and has only that event's delegate set. Because the sink is
    /// advised on the whole interface, the server also calls its other three methods, which do
    /// nothing while their delegates stay null.
    /// </summary>
    [global::System.Runtime.InteropServices.ClassInterfaceAttribute(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class DIOPCGroupEvent_SinkHelper : DIOPCGroupEvent {
        
        /// <summary>
        /// Set only by add_DataChange and matched only by remove_DataChange.
        /// </summary>
        public DIOPCGroupEvent_DataChangeEventHandler m_DataChangeDelegate;
        
        /// <summary>
        /// Set only by add_AsyncReadComplete. The other add_ methods leave it null.
        /// </summary>
        public DIOPCGroupEvent_AsyncReadCompleteEventHandler m_AsyncReadCompleteDelegate;
        
        /// <summary>
        /// Set only by add_AsyncWriteComplete.
        /// </summary>
        public DIOPCGroupEvent_AsyncWriteCompleteEventHandler m_AsyncWriteCompleteDelegate;
        
        /// <summary>
        /// Set only by add_AsyncCancelComplete.
        /// </summary>
        public DIOPCGroupEvent_AsyncCancelCompleteEventHandler m_AsyncCancelCompleteDelegate;
        
        /// <summary>
        /// Cookie from Advise for this sink's own connection. Unadvise needs it when the helper is
        /// removed.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// Dispatch ID 1. The server calls this on every helper of the provider, but only helpers
        /// created by add_DataChange forward the call.
        /// </summary>
        public void DataChange(int TransactionID, int NumItems, ref System.Array ClientHandles, ref System.Array ItemValues, ref System.Array Qualities, ref System.Array TimeStamps) {
            if ((this.m_DataChangeDelegate != null)) {
                this.m_DataChangeDelegate(TransactionID, NumItems, ref ClientHandles, ref ItemValues, ref Qualities, ref TimeStamps);
            }
        }
        
        /// <summary>
        /// Dispatch ID 2. Same arrays as DataChange plus an Errors array, all passed by reference
        /// into the handler.
        /// </summary>
        public void AsyncReadComplete(int TransactionID, int NumItems, ref System.Array ClientHandles, ref System.Array ItemValues, ref System.Array Qualities, ref System.Array TimeStamps, ref System.Array Errors) {
            if ((this.m_AsyncReadCompleteDelegate != null)) {
                this.m_AsyncReadCompleteDelegate(TransactionID, NumItems, ref ClientHandles, ref ItemValues, ref Qualities, ref TimeStamps, ref Errors);
            }
        }
        
        /// <summary>
        /// Dispatch ID 3. Carries no item values, only client handles and per-item errors, which
        /// are passed by reference.
        /// </summary>
        public void AsyncWriteComplete(int TransactionID, int NumItems, ref System.Array ClientHandles, ref System.Array Errors) {
            if ((this.m_AsyncWriteCompleteDelegate != null)) {
                this.m_AsyncWriteCompleteDelegate(TransactionID, NumItems, ref ClientHandles, ref Errors);
            }
        }
        
        /// <summary>
        /// Dispatch ID 4. Its single CancelID is passed by value, so nothing flows back to the
        /// caller.
        /// </summary>
        public void AsyncCancelComplete(int CancelID) {
            if ((this.m_AsyncCancelCompleteDelegate != null)) {
                this.m_AsyncCancelCompleteDelegate(CancelID);
            }
        }
        
        /// <summary>
        /// All four delegates start null, and the creating add_ method sets exactly one of them.
        /// </summary>
        internal DIOPCGroupEvent_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_DataChangeDelegate = null;
            this.m_AsyncReadCompleteDelegate = null;
            this.m_AsyncWriteCompleteDelegate = null;
            this.m_AsyncCancelCompleteDelegate = null;
        }
    }

    internal sealed partial class DIOPCGroupEvent_EventProvider : DIOPCGroupEvent_Event, System.IDisposable {
        
        /// <summary>
        /// Container held for the provider's lifetime, since Init may query it more than once.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// One list serves all four events, holding helpers for DataChange, AsyncReadComplete,
        /// AsyncWriteComplete and AsyncCancelComplete. Teardown therefore waits until this whole
        /// list is empty, not just one event's helpers.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Shared connection point. Every add_ method calls Advise on it, and every remove_ method
        /// calls Unadvise on it.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Whichever add_ method runs first calls this under the lock. Later add_ calls for other
        /// events reuse the same connection point.
        /// </summary>
        private void Init() {
            // The IID of the connection point requested from the container. It must
            // match the outgoing interface that DIOPCGroupEvent_SinkHelper implements.
            System.Guid g = typeof(DIOPCGroupEvent).GUID;
            // A failing lookup throws out of the calling add_ method before the list is created.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref g, out this.m_ConnectionPoint);
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Subscribes a DataChange handler on its own connection. The server will also call this
        /// helper's other three methods, which do nothing for it.
        /// </summary>
        public void add_DataChange(DIOPCGroupEvent_DataChangeEventHandler handler) {
            DIOPCGroupEvent_SinkHelper sinkHelper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                sinkHelper = new DIOPCGroupEvent_SinkHelper();
                cookie = 0;
                // The sink is advised before its delegate is set. Its null checks drop any call
                // that arrives in between.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_DataChangeDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes the first helper whose DataChange delegate equals the handler. Helpers for the
        /// other events fail the null check and are skipped.
        /// </summary>
        public void remove_DataChange(DIOPCGroupEvent_DataChangeEventHandler handler) {
            try {
                System.Threading.Monitor.Enter(this);
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < count)) {
                        do {
                            DIOPCGroupEvent_SinkHelper sinkHelper = ((DIOPCGroupEvent_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_DataChangeDelegate != null) 
                                        && sinkHelper.m_DataChangeDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // count was taken before RemoveAt and covers helpers for all four
                                // events. With one DataChange helper and one AsyncReadComplete
                                // helper, count is 2, so removing the DataChange handler keeps the
                                // connection point open.
                                if ((count == 1)) {
                                    // With the last helper gone, the wrapper is released and the
                                    // state is reset, so the next add_ for any event runs Init
                                    // again.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same sequence as add_DataChange, but the handler goes into the read-completion slot.
        /// </summary>
        public void add_AsyncReadComplete(DIOPCGroupEvent_AsyncReadCompleteEventHandler handler) {
            DIOPCGroupEvent_SinkHelper sinkHelper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                sinkHelper = new DIOPCGroupEvent_SinkHelper();
                cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_AsyncReadCompleteDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Matches only on the read-completion delegate. Because the loop breaks after the first
        /// match, each call undoes one subscription.
        /// </summary>
        public void remove_AsyncReadComplete(DIOPCGroupEvent_AsyncReadCompleteEventHandler handler) {
            try {
                System.Threading.Monitor.Enter(this);
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < count)) {
                        do {
                            DIOPCGroupEvent_SinkHelper sinkHelper = ((DIOPCGroupEvent_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_AsyncReadCompleteDelegate != null) 
                                        && sinkHelper.m_AsyncReadCompleteDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Teardown depends on the size of the shared list, not on how many
                                // read-completion handlers remain.
                                if ((count == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same sequence as add_DataChange, for write-completion handlers.
        /// </summary>
        public void add_AsyncWriteComplete(DIOPCGroupEvent_AsyncWriteCompleteEventHandler handler) {
            DIOPCGroupEvent_SinkHelper sinkHelper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                sinkHelper = new DIOPCGroupEvent_SinkHelper();
                cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_AsyncWriteCompleteDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Matches only on the write-completion delegate. An unmatched handler leaves the list, the
        /// connection point and every cookie unchanged.
        /// </summary>
        public void remove_AsyncWriteComplete(DIOPCGroupEvent_AsyncWriteCompleteEventHandler handler) {
            try {
                System.Threading.Monitor.Enter(this);
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < count)) {
                        do {
                            DIOPCGroupEvent_SinkHelper sinkHelper = ((DIOPCGroupEvent_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_AsyncWriteCompleteDelegate != null) 
                                        && sinkHelper.m_AsyncWriteCompleteDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same sequence as add_DataChange, for cancel-completion handlers.
        /// </summary>
        public void add_AsyncCancelComplete(DIOPCGroupEvent_AsyncCancelCompleteEventHandler handler) {
            DIOPCGroupEvent_SinkHelper sinkHelper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                sinkHelper = new DIOPCGroupEvent_SinkHelper();
                cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_AsyncCancelCompleteDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Matches only on the cancel-completion delegate and disconnects at most one helper per
        /// call.
        /// </summary>
        public void remove_AsyncCancelComplete(DIOPCGroupEvent_AsyncCancelCompleteEventHandler handler) {
            try {
                System.Threading.Monitor.Enter(this);
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < count)) {
                        do {
                            DIOPCGroupEvent_SinkHelper sinkHelper = ((DIOPCGroupEvent_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_AsyncCancelCompleteDelegate != null) 
                                        && sinkHelper.m_AsyncCancelCompleteDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Only casts and stores the container. The connection point is looked up by the first add_
        /// call.
        /// </summary>
        public DIOPCGroupEvent_EventProvider(object pContainer) {
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(pContainer));
        }
        
        /// <summary>
        /// Calls Finalize directly, then suppresses finalization so the garbage collector does not
        /// run it again.
        /// </summary>
        public void Dispose() {
            this.Finalize();
            System.GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Sink for the server-level event interface. Each add_ServerShutDown call creates one
    /// instance, which forwards the shutdown reason to its delegate.
    /// </summary>
    [global::System.Runtime.InteropServices.ClassInterfaceAttribute(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class DIOPCServerEvent_SinkHelper : DIOPCServerEvent {
        
        /// <summary>
        /// Set by add_ServerShutDown after Advise and null until then.
        /// </summary>
        public DIOPCServerEvent_ServerShutDownEventHandler m_ServerShutDownDelegate;
        
        /// <summary>
        /// Cookie from Advise, which remove_ServerShutDown passes to Unadvise.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// Dispatch ID 1. Reason arrives as a BSTR and is marshaled to a managed string before this
        /// method runs.
        /// </summary>
        public void ServerShutDown(string Reason) {
            if ((this.m_ServerShutDownDelegate != null)) {
                this.m_ServerShutDownDelegate(Reason);
            }
        }
        
        internal DIOPCServerEvent_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_ServerShutDownDelegate = null;
        }
    }

    internal sealed partial class DIOPCServerEvent_EventProvider : DIOPCServerEvent_Event, System.IDisposable {
        
        /// <summary>
        /// Container kept so that Init can run again after a full teardown.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Helpers for live ServerShutDown subscriptions. It is null before the first add and after
        /// the last remove.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Connection point for DIOPCServerEvent. A null value means Init has not run or every
        /// subscription has been removed.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        private void Init() {
            // The IID of the connection point requested from the container. It must
            // match the outgoing interface that DIOPCServerEvent_SinkHelper implements.
            System.Guid g = typeof(DIOPCServerEvent).GUID;
            this.m_ConnectionPointContainer.FindConnectionPoint(ref g, out this.m_ConnectionPoint);
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Each call creates a separate sink and connection, so the handler is invoked once for
        /// each time it was added.
        /// </summary>
        public void add_ServerShutDown(DIOPCServerEvent_ServerShutDownEventHandler handler) {
            DIOPCServerEvent_SinkHelper sinkHelper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                sinkHelper = new DIOPCServerEvent_SinkHelper();
                cookie = 0;
                // Advise must succeed before the helper is recorded. If it throws, the finally
                // block still releases the lock.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_ServerShutDownDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Disconnects at most one matching helper. If the list is null, the method returns without
        /// touching the connection point.
        /// </summary>
        public void remove_ServerShutDown(DIOPCServerEvent_ServerShutDownEventHandler handler) {
            try {
                System.Threading.Monitor.Enter(this);
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < count)) {
                        do {
                            DIOPCServerEvent_SinkHelper sinkHelper = ((DIOPCServerEvent_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_ServerShutDownDelegate != null) 
                                        && sinkHelper.m_ServerShutDownDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // count predates RemoveAt, so a value of 1 means this was the last
                                // subscription.
                                if ((count == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Only casts and stores the container. Init waits for the first subscription.
        /// </summary>
        public DIOPCServerEvent_EventProvider(object pContainer) {
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(pContainer));
        }
        
        /// <summary>
        /// Calls Finalize directly, then suppresses finalization so it is not run a second time.
        /// </summary>
        public void Dispose() {
            this.Finalize();
            System.GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Outgoing dispatch interface raised by a group. Because it is IDispatch-only, the server
    /// calls sinks by the dispatch IDs below rather than by vtable slot. Those IDs, not the method
    /// order, must therefore match the server. Init passes this interface's GUID to
    /// FindConnectionPoint.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("28E68F97-8D75-11D1-8DC3-3C302A000000")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | global::System.Runtime.InteropServices.TypeLibTypeFlags.FNonExtensible)]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface DIOPCGroupEvent {
        
        /// <summary>
        /// PreserveSig keeps the signature exactly as declared, with no HRESULT translation. The
        /// ref Array parameters are SAFEARRAYs marshaled by reference.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1)]
        void DataChange([global::System.Runtime.InteropServices.InAttribute()] int TransactionID, [global::System.Runtime.InteropServices.InAttribute()] int NumItems, [global::System.Runtime.InteropServices.InAttribute()] ref System.Array ClientHandles, [global::System.Runtime.InteropServices.InAttribute()] ref System.Array ItemValues, [global::System.Runtime.InteropServices.InAttribute()] ref System.Array Qualities, [global::System.Runtime.InteropServices.InAttribute()] ref System.Array TimeStamps);
        
        /// <summary>
        /// Same arrays as DataChange plus Errors.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(2)]
        void AsyncReadComplete([global::System.Runtime.InteropServices.InAttribute()] int TransactionID, [global::System.Runtime.InteropServices.InAttribute()] int NumItems, [global::System.Runtime.InteropServices.InAttribute()] ref System.Array ClientHandles, [global::System.Runtime.InteropServices.InAttribute()] ref System.Array ItemValues, [global::System.Runtime.InteropServices.InAttribute()] ref System.Array Qualities, [global::System.Runtime.InteropServices.InAttribute()] ref System.Array TimeStamps, [global::System.Runtime.InteropServices.InAttribute()] ref System.Array Errors);
        
        /// <summary>
        /// Write completion reports only client handles and errors, with no values.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(3)]
        void AsyncWriteComplete([global::System.Runtime.InteropServices.InAttribute()] int TransactionID, [global::System.Runtime.InteropServices.InAttribute()] int NumItems, [global::System.Runtime.InteropServices.InAttribute()] ref System.Array ClientHandles, [global::System.Runtime.InteropServices.InAttribute()] ref System.Array Errors);
        
        /// <summary>
        /// Carries only an identifier and no arrays.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(4)]
        void AsyncCancelComplete([global::System.Runtime.InteropServices.InAttribute()] int CancelID);
    }

    /// <summary>
    /// The delegate types mirror the interface methods parameter for parameter, so a sink can
    /// forward its arguments unchanged. ComVisible(false) keeps these delegates out of COM
    /// exposure.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void DIOPCGroupEvent_AsyncCancelCompleteEventHandler([global::System.Runtime.InteropServices.InAttribute()] int CancelID);

    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void DIOPCGroupEvent_AsyncReadCompleteEventHandler([global::System.Runtime.InteropServices.InAttribute()] int TransactionID, [global::System.Runtime.InteropServices.InAttribute()] int NumItems, [global::System.Runtime.InteropServices.InAttribute()] ref System.Array ClientHandles, [global::System.Runtime.InteropServices.InAttribute()] ref System.Array ItemValues, [global::System.Runtime.InteropServices.InAttribute()] ref System.Array Qualities, [global::System.Runtime.InteropServices.InAttribute()] ref System.Array TimeStamps, [global::System.Runtime.InteropServices.InAttribute()] ref System.Array Errors);

    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void DIOPCGroupEvent_AsyncWriteCompleteEventHandler([global::System.Runtime.InteropServices.InAttribute()] int TransactionID, [global::System.Runtime.InteropServices.InAttribute()] int NumItems, [global::System.Runtime.InteropServices.InAttribute()] ref System.Array ClientHandles, [global::System.Runtime.InteropServices.InAttribute()] ref System.Array Errors);

    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void DIOPCGroupEvent_DataChangeEventHandler([global::System.Runtime.InteropServices.InAttribute()] int TransactionID, [global::System.Runtime.InteropServices.InAttribute()] int NumItems, [global::System.Runtime.InteropServices.InAttribute()] ref System.Array ClientHandles, [global::System.Runtime.InteropServices.InAttribute()] ref System.Array ItemValues, [global::System.Runtime.InteropServices.InAttribute()] ref System.Array Qualities, [global::System.Runtime.InteropServices.InAttribute()] ref System.Array TimeStamps);

    /// <summary>
    /// Outgoing dispatch interface for the group collection. Its single method adds a group handle
    /// ahead of the DataChange arguments.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("28E68F9D-8D75-11D1-8DC3-3C302A000000")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | global::System.Runtime.InteropServices.TypeLibTypeFlags.FNonExtensible)]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface DIOPCGroupsEvent {
        
        /// <summary>
        /// The sink names these parameters hGroup, Quality and TimeStamp, but dispatch binds
        /// arguments by position, so only order and type have to agree.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1)]
        void GlobalDataChange([global::System.Runtime.InteropServices.InAttribute()] int TransactionID, [global::System.Runtime.InteropServices.InAttribute()] int GroupHandle, [global::System.Runtime.InteropServices.InAttribute()] int NumItems, [global::System.Runtime.InteropServices.InAttribute()] ref System.Array ClientHandles, [global::System.Runtime.InteropServices.InAttribute()] ref System.Array ItemValues, [global::System.Runtime.InteropServices.InAttribute()] ref System.Array Qualities, [global::System.Runtime.InteropServices.InAttribute()] ref System.Array TimeStamps);
    }

    /// <summary>
    /// Matches GlobalDataChange so the sink can pass its arguments straight through.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void DIOPCGroupsEvent_GlobalDataChangeEventHandler([global::System.Runtime.InteropServices.InAttribute()] int TransactionID, [global::System.Runtime.InteropServices.InAttribute()] int GroupHandle, [global::System.Runtime.InteropServices.InAttribute()] int NumItems, [global::System.Runtime.InteropServices.InAttribute()] ref System.Array ClientHandles, [global::System.Runtime.InteropServices.InAttribute()] ref System.Array ItemValues, [global::System.Runtime.InteropServices.InAttribute()] ref System.Array Qualities, [global::System.Runtime.InteropServices.InAttribute()] ref System.Array TimeStamps);

    /// <summary>
    /// Outgoing dispatch interface raised by the server object itself, with a single method.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("28E68F93-8D75-11D1-8DC3-3C302A000000")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | global::System.Runtime.InteropServices.TypeLibTypeFlags.FNonExtensible)]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface DIOPCServerEvent {
        
        /// <summary>
        /// Reason arrives as a BSTR and reaches the sink and its handlers as a managed string.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1)]
        void ServerShutDown([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Reason);
    }

    /// <summary>
    /// Same BSTR marshaling as ServerShutDown, so the sink passes Reason on unchanged.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void DIOPCServerEvent_ServerShutDownEventHandler([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Reason);

    /// <summary>
    /// Dual interface, so it can be called through its vtable or through IDispatch, unlike the
    /// dispatch-only event interfaces above.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("860A4800-46A4-478B-A776-7F3A019369E3")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | global::System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    public interface IOPCActivator {
        
        /// <summary>
        /// Attach takes an existing server object as IUnknown and a ProgID as a BSTR. NodeName is
        /// marked Optional and is marshaled as a VARIANT. The result is returned as an OPCServer
        /// interface reference. Without PreserveSig, a failing HRESULT is thrown as an exception.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        OPCAutomation.OPCServer Attach([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)] object Server, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string ProgID, [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object NodeName);
    }
}
