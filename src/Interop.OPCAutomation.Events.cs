namespace OPCAutomation {

    /// <summary>
    /// The events of DIOPCGroupsEvent as a caller subscribes them. Casting the group collection
    /// to this interface makes the runtime create the provider named here, with the object as
    /// its connection point container.
    /// </summary>
    [global::System.Runtime.InteropServices.ComEventInterfaceAttribute(typeof(DIOPCGroupsEvent), typeof(DIOPCGroupsEvent_EventProvider))]
    public interface DIOPCGroupsEvent_Event {

        event DIOPCGroupsEvent_GlobalDataChangeEventHandler GlobalDataChange;
    }

    /// <summary>
    /// The events of DIOPCGroupEvent. All four are served by one provider and one connection
    /// point.
    /// </summary>
    [global::System.Runtime.InteropServices.ComEventInterfaceAttribute(typeof(DIOPCGroupEvent), typeof(DIOPCGroupEvent_EventProvider))]
    public interface DIOPCGroupEvent_Event {

        event DIOPCGroupEvent_DataChangeEventHandler DataChange;

        event DIOPCGroupEvent_AsyncReadCompleteEventHandler AsyncReadComplete;

        event DIOPCGroupEvent_AsyncWriteCompleteEventHandler AsyncWriteComplete;

        event DIOPCGroupEvent_AsyncCancelCompleteEventHandler AsyncCancelComplete;
    }

    /// <summary>
    /// The events of DIOPCServerEvent.
    /// </summary>
    [global::System.Runtime.InteropServices.ComEventInterfaceAttribute(typeof(DIOPCServerEvent), typeof(DIOPCServerEvent_EventProvider))]
    public interface DIOPCServerEvent_Event {

        event DIOPCServerEvent_ServerShutDownEventHandler ServerShutDown;
    }

    /// <summary>
    /// The server object that IOPCActivator.Attach hands back. Its shutdown notice is subscribed
    /// on it directly.
    /// </summary>
    public interface OPCServer : DIOPCServerEvent_Event {
    }

    internal sealed partial class DIOPCGroupsEvent_EventProvider {

        event DIOPCGroupsEvent_GlobalDataChangeEventHandler DIOPCGroupsEvent_Event.GlobalDataChange {
            add {
                this.add_GlobalDataChange(value);
            }
            remove {
                this.remove_GlobalDataChange(value);
            }
        }

        /// <summary>
        /// Under the same lock as add and remove, every sink still advised is unadvised and the
        /// connection point released. Before the first add, or after the last remove, there is
        /// nothing to do.
        /// </summary>
        public void Finalize() {
            try {
                System.Threading.Monitor.Enter(this);
                if ((this.m_ConnectionPoint != null)) {
                    foreach (DIOPCGroupsEvent_SinkHelper sinkHelper in this.m_aEventSinkHelpers) {
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
    }

    internal sealed partial class DIOPCGroupEvent_EventProvider {

        event DIOPCGroupEvent_DataChangeEventHandler DIOPCGroupEvent_Event.DataChange {
            add {
                this.add_DataChange(value);
            }
            remove {
                this.remove_DataChange(value);
            }
        }

        event DIOPCGroupEvent_AsyncReadCompleteEventHandler DIOPCGroupEvent_Event.AsyncReadComplete {
            add {
                this.add_AsyncReadComplete(value);
            }
            remove {
                this.remove_AsyncReadComplete(value);
            }
        }

        event DIOPCGroupEvent_AsyncWriteCompleteEventHandler DIOPCGroupEvent_Event.AsyncWriteComplete {
            add {
                this.add_AsyncWriteComplete(value);
            }
            remove {
                this.remove_AsyncWriteComplete(value);
            }
        }

        event DIOPCGroupEvent_AsyncCancelCompleteEventHandler DIOPCGroupEvent_Event.AsyncCancelComplete {
            add {
                this.add_AsyncCancelComplete(value);
            }
            remove {
                this.remove_AsyncCancelComplete(value);
            }
        }

        /// <summary>
        /// Sinks of all four events share the list, so every one of them is unadvised here.
        /// </summary>
        public void Finalize() {
            try {
                System.Threading.Monitor.Enter(this);
                if ((this.m_ConnectionPoint != null)) {
                    foreach (DIOPCGroupEvent_SinkHelper sinkHelper in this.m_aEventSinkHelpers) {
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
    }

    internal sealed partial class DIOPCServerEvent_EventProvider {

        event DIOPCServerEvent_ServerShutDownEventHandler DIOPCServerEvent_Event.ServerShutDown {
            add {
                this.add_ServerShutDown(value);
            }
            remove {
                this.remove_ServerShutDown(value);
            }
        }

        public void Finalize() {
            try {
                System.Threading.Monitor.Enter(this);
                if ((this.m_ConnectionPoint != null)) {
                    foreach (DIOPCServerEvent_SinkHelper sinkHelper in this.m_aEventSinkHelpers) {
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
    }
}
