// Stand-in for the automation server's activator: Attach hands back a new stand-in server.
namespace OPCAutomation.Stubs {

    public sealed class OPCActivator : IOPCActivator {

        public OPCServer Attach(object Server, string ProgID, object NodeName) {
            return new AutomationServer();
        }
    }
}
