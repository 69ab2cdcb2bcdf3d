// Stand-in for the runtime's COM event glue, which only Windows has: casting a COM object to an
// event interface creates, once per object, the provider that the interface's
// ComEventInterface attribute names, with the object as its connection point container.
namespace OPCAutomation.Stubs {

    public static class ComEvents {

        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<object, System.Collections.Generic.Dictionary<System.Type, object>> Providers = new System.Runtime.CompilerServices.ConditionalWeakTable<object, System.Collections.Generic.Dictionary<System.Type, object>>();

        public static T Cast<T>(object comObject) {
            System.Collections.Generic.Dictionary<System.Type, object> providers = Providers.GetOrCreateValue(comObject);
            lock (providers) {
                object provider;
                if ((providers.TryGetValue(typeof(T), out provider) == false)) {
                    System.Runtime.InteropServices.ComEventInterfaceAttribute attribute = ((System.Runtime.InteropServices.ComEventInterfaceAttribute)(System.Attribute.GetCustomAttribute(typeof(T), typeof(System.Runtime.InteropServices.ComEventInterfaceAttribute))));
                    provider = System.Activator.CreateInstance(attribute.EventProvider, comObject);
                    providers.Add(typeof(T), provider);
                }
                return ((T)(provider));
            }
        }
    }
}
