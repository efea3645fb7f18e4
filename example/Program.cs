/*
 * Runs a driver-list component with a console handler attached to its API event. The handler is
 * attached by creating the event provider named by the ComEventInterface attribute, then
 * subscribing through it. The program then calls two component methods with the command-line
 * paths, and detaches and disposes the provider afterwards.
 */
namespace SreAPICom.Example
{
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;

    internal static class Program
    {
        private static int Main(string[] args)
        {
            // The three arguments are used in order: args[0] and args[1] go to MineAndInject, and
            // args[2] goes to GetActiveDriversMissingFromSrd; fewer than three exits with code 1.
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: mono Example.exe <platform> <windows-root> <srd-root>");
                return 1;
            }
            DriverInfoListClass drivers = new DriverInfoListClass();
            // What the runtime does on Windows for a subscription through _ISreAPIEvents_Event: it
            // creates the provider that the ComEventInterface attribute names, for this object.
            ComEventInterfaceAttribute attribute = (ComEventInterfaceAttribute) Attribute.GetCustomAttribute(typeof(_ISreAPIEvents_Event), typeof(ComEventInterfaceAttribute));
            // The provider's constructor takes the component as its only argument and may be
            // non-public, hence the NonPublic binding flag.
            object provider = Activator.CreateInstance(attribute.EventProvider, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { drivers }, null);
            _ISreAPIEvents_Event events = (_ISreAPIEvents_Event) provider;
            _ISreAPIEvents_APIEventHandler handler = OnAPI;
            events.API += handler;
            drivers.MineAndInject(args[0], args[1]);
            drivers.GetActiveDriversMissingFromSrd(args[2]);
            events.API -= handler;
            ((IDisposable) provider).Dispose();
            return 0;
        }

        private static void OnAPI(uint A_1, object A_2, out uint A_3)
        {
            Console.WriteLine("event {0}: {1}", A_1, A_2);
            // Answering 0 lets the component's call go on; the tests show that a nonzero answer
            // makes the calling method throw a COMException.
            A_3 = 0;
        }
    }
}
