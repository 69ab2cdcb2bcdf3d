// Stand-in for the automation server's objects (the server, a group, the group collection),
// which need a COM server that this machine does not have. It is a connection point container
// with one connection point per requested IID, and it lets its caller make the callbacks that
// the server makes, through the sinks advised there.
namespace OPCAutomation.Stubs {

    public sealed class AutomationServer : System.Runtime.InteropServices.ComTypes.IConnectionPointContainer, OPCServer {

        private readonly System.Collections.Generic.Dictionary<System.Guid, ConnectionPoint> m_ConnectionPoints = new System.Collections.Generic.Dictionary<System.Guid, ConnectionPoint>();

        /// <summary>
        /// The connection point of the outgoing interface T, made on first use.
        /// </summary>
        public ConnectionPoint ConnectionPointOf<T>() {
            return this.ConnectionPointOf(typeof(T).GUID);
        }

        /// <summary>
        /// The sinks advised for T, as the server sees them, to call back.
        /// </summary>
        public T[] Sinks<T>() {
            return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<T>(this.ConnectionPointOf<T>().Sinks));
        }

        public void FindConnectionPoint(ref System.Guid riid, out System.Runtime.InteropServices.ComTypes.IConnectionPoint ppCP) {
            ppCP = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(System.Runtime.InteropServices.Marshal.GetObjectForIUnknown(this.ConnectionPointOf(riid).Native)));
        }

        public void EnumConnectionPoints(out System.Runtime.InteropServices.ComTypes.IEnumConnectionPoints ppEnum) {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// On a COM object the runtime serves this event through the provider; so does this.
        /// </summary>
        event DIOPCServerEvent_ServerShutDownEventHandler DIOPCServerEvent_Event.ServerShutDown {
            add {
                ComEvents.Cast<DIOPCServerEvent_Event>(this).ServerShutDown += value;
            }
            remove {
                ComEvents.Cast<DIOPCServerEvent_Event>(this).ServerShutDown -= value;
            }
        }

        private ConnectionPoint ConnectionPointOf(System.Guid iid) {
            lock (this.m_ConnectionPoints) {
                ConnectionPoint point;
                if ((this.m_ConnectionPoints.TryGetValue(iid, out point) == false)) {
                    point = new ConnectionPoint();
                    this.m_ConnectionPoints.Add(iid, point);
                }
                return point;
            }
        }
    }
}
