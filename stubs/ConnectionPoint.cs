// Stand-in for a connection point of the automation server, which this machine does not have.
// It is a COM object of its own: IUnknown and IConnectionPoint are served through a native
// vtable whose slots are managed delegates, so that the providers reach it through a
// runtime-callable wrapper, as they reach the server's, and can release it.
namespace OPCAutomation.Stubs {

    public sealed class ConnectionPoint {

        private const int S_OK = 0;

        private const int E_NOTIMPL = unchecked((int)0x80004001);

        private const int E_NOINTERFACE = unchecked((int)0x80004002);

        private const int CONNECT_E_NOCONNECTION = unchecked((int)0x80040200);

        private static readonly System.Guid IID_IUnknown = new System.Guid("00000000-0000-0000-C000-000000000046");

        private delegate int QueryInterfaceMethod(System.IntPtr self, ref System.Guid iid, out System.IntPtr ppv);

        private delegate int CountMethod(System.IntPtr self);

        private delegate int NotImplementedMethod(System.IntPtr self, System.IntPtr argument);

        private delegate int AdviseMethod(System.IntPtr self, System.IntPtr pUnkSink, out int pdwCookie);

        private delegate int UnadviseMethod(System.IntPtr self, int dwCookie);

        /// <summary>
        /// The slots in the order of IUnknown, then IConnectionPoint up to Unadvise. Native code
        /// holds their pointers, so the delegates stay referenced for the whole process.
        /// </summary>
        private static readonly System.Delegate[] Slots = new System.Delegate[] {
                    new QueryInterfaceMethod(QueryInterface),
                    new CountMethod(AddRef),
                    new CountMethod(Release),
                    new NotImplementedMethod(NotImplemented),
                    new NotImplementedMethod(NotImplemented),
                    new AdviseMethod(Advise),
                    new UnadviseMethod(Unadvise)};

        private static readonly System.IntPtr VTable = BuildVTable();

        private readonly System.Collections.Generic.SortedDictionary<int, object> m_Sinks = new System.Collections.Generic.SortedDictionary<int, object>();

        private int m_NextCookie;

        private int m_ReferenceCount;

        /// <summary>
        /// The native object: its vtable pointer, then a handle back to this instance.
        /// </summary>
        internal readonly System.IntPtr Native;

        internal ConnectionPoint() {
            this.Native = System.Runtime.InteropServices.Marshal.AllocHGlobal((2 * System.IntPtr.Size));
            System.Runtime.InteropServices.Marshal.WriteIntPtr(this.Native, VTable);
            System.Runtime.InteropServices.Marshal.WriteIntPtr(this.Native, System.IntPtr.Size, System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(this)));
        }

        /// <summary>
        /// The COM references held on this connection point; 0 once every wrapper released it.
        /// </summary>
        public int ReferenceCount {
            get {
                return System.Threading.Volatile.Read(ref this.m_ReferenceCount);
            }
        }

        /// <summary>
        /// The sinks advised now, in the order they were advised.
        /// </summary>
        public object[] Sinks {
            get {
                lock (this.m_Sinks) {
                    return System.Linq.Enumerable.ToArray(this.m_Sinks.Values);
                }
            }
        }

        private static System.IntPtr BuildVTable() {
            System.IntPtr vtable = System.Runtime.InteropServices.Marshal.AllocHGlobal((Slots.Length * System.IntPtr.Size));
            for (int index = 0; (index < Slots.Length); index = (index + 1)) {
                System.Runtime.InteropServices.Marshal.WriteIntPtr(vtable, (index * System.IntPtr.Size), System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(Slots[index]));
            }
            return vtable;
        }

        private static ConnectionPoint Of(System.IntPtr self) {
            return ((ConnectionPoint)(System.Runtime.InteropServices.GCHandle.FromIntPtr(System.Runtime.InteropServices.Marshal.ReadIntPtr(self, System.IntPtr.Size)).Target));
        }

        private static int QueryInterface(System.IntPtr self, ref System.Guid iid, out System.IntPtr ppv) {
            if (((iid == IID_IUnknown) 
                        || (iid == typeof(System.Runtime.InteropServices.ComTypes.IConnectionPoint).GUID))) {
                AddRef(self);
                ppv = self;
                return S_OK;
            }
            ppv = System.IntPtr.Zero;
            return E_NOINTERFACE;
        }

        private static int AddRef(System.IntPtr self) {
            return System.Threading.Interlocked.Increment(ref Of(self).m_ReferenceCount);
        }

        private static int Release(System.IntPtr self) {
            return System.Threading.Interlocked.Decrement(ref Of(self).m_ReferenceCount);
        }

        private static int NotImplemented(System.IntPtr self, System.IntPtr argument) {
            return E_NOTIMPL;
        }

        private static int Advise(System.IntPtr self, System.IntPtr pUnkSink, out int pdwCookie) {
            ConnectionPoint point = Of(self);
            lock (point.m_Sinks) {
                point.m_NextCookie = (point.m_NextCookie + 1);
                pdwCookie = point.m_NextCookie;
                point.m_Sinks.Add(pdwCookie, System.Runtime.InteropServices.Marshal.GetObjectForIUnknown(pUnkSink));
            }
            return S_OK;
        }

        private static int Unadvise(System.IntPtr self, int dwCookie) {
            ConnectionPoint point = Of(self);
            lock (point.m_Sinks) {
                return (point.m_Sinks.Remove(dwCookie) ? S_OK : CONNECT_E_NOCONNECTION);
            }
        }
    }
}
