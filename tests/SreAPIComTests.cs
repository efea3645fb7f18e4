/*
 * Tests the component classes by subscribing handlers through a provider created the same way the
 * runtime creates one. Every handler appends its name, DispId and argument to one list, and Take
 * drains that list as "name DispId" strings. The tests check which DispId and argument each method
 * raises, the order in which handlers run and the answers they return, and removal of handlers.
 * They also check that Dispose detaches handlers and how provider creation and subscription fail.
 */
namespace SreAPICom.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using Xunit;

    public class SreAPIComTests
    {
        /// <summary>
        /// Events are kept in arrival order, so assertions on this list also check the order in
        /// which handlers were called.
        /// </summary>
        private readonly List<Tuple<string, uint, object>> received = new List<Tuple<string, uint, object>>();
        /// <summary>
        /// A single shared object, so the received argument can be matched against the very object
        /// that was passed in.
        /// </summary>
        private readonly object data = new object();

        /// <summary>
        /// What the runtime does on Windows when a handler subscribes through _ISreAPIEvents_Event:
        /// it creates the provider that the ComEventInterface attribute names, for that object.
        /// </summary>
        private static _ISreAPIEvents_Event Provider(object component)
        {
            ComEventInterfaceAttribute attribute = (ComEventInterfaceAttribute) Attribute.GetCustomAttribute(typeof(_ISreAPIEvents_Event), typeof(ComEventInterfaceAttribute));
            // Activator wraps any exception thrown by the provider's constructor in a
            // TargetInvocationException, which ProviderErrorPaths checks for.
            return (_ISreAPIEvents_Event) Activator.CreateInstance(attribute.EventProvider, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { component }, null);
        }

        private _ISreAPIEvents_APIEventHandler Handler(string name, uint answer = 0)
        {
            // Each call builds a new delegate, so a handler can only be removed through the same
            // variable that added it.
            return (uint A_1, object A_2, out uint A_3) =>
            {
                this.received.Add(Tuple.Create(name, A_1, A_2));
                A_3 = answer;
            };
        }

        /// <summary>The events received since the last call, as "handler DispId".</summary>
        private string[] Take()
        {
            // For example, handler "h" receiving DispId 2 gives "h 2".
            string[] taken = this.received.Select(e => e.Item1 + " " + e.Item2).ToArray();
            this.received.Clear();
            return taken;
        }

        private string[] Calls(object component, Action call)
        {
            _ISreAPIEvents_Event events = Provider(component);
            events.API += this.Handler("h");
            // Disposing after the call detaches the handler, so events from one component don't
            // leak into the next Calls.
            call();
            ((IDisposable) events).Dispose();
            return this.Take();
        }

        [Fact]
        public void EachClassIsCreatedAndItsCallReachesTheComponent()
        {
            DriverInfoClass driverInfo = new DriverInfoClass();
            Assert.Equal(new[] { "h 2" }, this.Calls(driverInfo, () => driverInfo.Get(this.data)));
            DriverInfoListClass driverInfoList = new DriverInfoListClass();
            Assert.Equal(new[] { "h 1" }, this.Calls(driverInfoList, () => driverInfoList.Populate(this.data)));
            ErrInfoClass errInfo = new ErrInfoClass();
            Assert.Equal(new[] { "h 1" }, this.Calls(errInfo, () => errInfo.Populate(this.data)));
            HardwareInfoClass hardwareInfo = new HardwareInfoClass();
            Assert.Equal(new[] { "h 2" }, this.Calls(hardwareInfo, () => hardwareInfo.Get(this.data)));
            // Using new on the CoClass interface creates the DriverInfoListClass named by its
            // CoClass attribute.
            DriverInfoList coclass = new DriverInfoList();
            Assert.Equal(new[] { "h 4" }, this.Calls(coclass, () => coclass.Add2(this.data)));
        }

        [Fact]
        public void EachMethodReachesItsDispIdWithItsArguments()
        {
            DriverInfoListClass component = new DriverInfoListClass();
            Provider(component).API += this.Handler("h");
            component.Add2(this.data);
            component.GetActiveDriversMissingFromSrd(@"D:\SRD");
            // MineAndInject is expected to raise DispId 10 twice, once per argument, in argument
            // order.
            component.MineAndInject("x64", @"C:\Windows");
            component.Add("text");
            // The int is boxed; Tuple equality compares with Equals, so the boxed 42 matches the
            // one received.
            component.Add(42);
            component.Get(this.data);
            component.Populate(this.data);
            Assert.Equal(new[]
            {
                Tuple.Create("h", 4u, this.data),
                Tuple.Create("h", 6u, (object) @"D:\SRD"),
                Tuple.Create("h", 10u, (object) "x64"),
                Tuple.Create("h", 10u, (object) @"C:\Windows"),
                Tuple.Create("h", 3u, (object) "text"),
                Tuple.Create("h", 3u, (object) 42),
                Tuple.Create("h", 2u, this.data),
                Tuple.Create("h", 1u, this.data),
            }, this.received);
        }

        [Fact]
        public void HandlersReceiveEventsAndTheirAnswerGoesBack()
        {
            ErrInfoClass component = new ErrInfoClass();
            _ISreAPIEvents_Event events = Provider(component);
            events.API += this.Handler("first");
            events.API += this.Handler("second");
            component.Populate(this.data);
            // Handlers run in the order they were added.
            Assert.Equal(new[] { "first 1", "second 1" }, this.Take());

            // The third handler answers 1, so Populate throws even though the first two handlers
            // answered 0.
            events.API += this.Handler("refusing", 1);
            COMException e = Assert.Throws<COMException>(() => component.Populate(this.data));
            Assert.Equal(unchecked((int) 0x80004004), e.HResult);
        }

        [Fact]
        public void RemovedHandlersReceiveNoMoreEvents()
        {
            HardwareInfoClass component = new HardwareInfoClass();
            _ISreAPIEvents_Event events = Provider(component);
            // Removing a delegate that was never added is ignored and doesn't throw.
            events.API -= this.Handler("never added");
            _ISreAPIEvents_APIEventHandler first = this.Handler("first");
            _ISreAPIEvents_APIEventHandler second = this.Handler("second");
            events.API += first;
            events.API += second;
            events.API -= first;
            events.API -= this.Handler("never added");
            component.Populate(this.data);
            Assert.Equal(new[] { "second 1" }, this.Take());

            // The last handler: the connection point is released, and the next add starts again.
            events.API -= second;
            component.Populate(this.data);
            Assert.Empty(this.Take());

            // Adding the same delegate twice gives two events per call, and each removal below
            // takes away one of them.
            events.API += second;
            events.API += second;
            component.Populate(this.data);
            Assert.Equal(new[] { "second 1", "second 1" }, this.Take());
            events.API -= second;
            component.Populate(this.data);
            Assert.Equal(new[] { "second 1" }, this.Take());
            events.API -= second;
            component.Populate(this.data);
            Assert.Empty(this.Take());
        }

        [Fact]
        public void DisposeDetachesEveryHandler()
        {
            DriverInfoClass component = new DriverInfoClass();
            _ISreAPIEvents_Event events = Provider(component);
            events.API += this.Handler("first");
            events.API += this.Handler("second");
            ((IDisposable) events).Dispose();
            // After Dispose, neither handler receives the event.
            component.Populate(this.data);
            Assert.Empty(this.Take());
        }

        [Fact]
        public void ProviderErrorPaths()
        {
            // A plain object isn't a connection point container, so the cast inside the provider's
            // constructor fails with an InvalidCastException.
            TargetInvocationException e = Assert.Throws<TargetInvocationException>(() => Provider(new object()));
            Assert.IsType<InvalidCastException>(e.InnerException);

            ErrInfoClass component = new ErrInfoClass();
            _ISreAPIEvents_Event events = Provider(new FailingOnceContainer((IConnectionPointContainer) component));
            // The failed first add must leave the provider able to retry: the next add reaches the
            // component and events arrive.
            Assert.Throws<COMException>(() => events.API += this.Handler("h"));
            events.API += this.Handler("h");
            component.Populate(this.data);
            Assert.Equal(new[] { "h 1" }, this.Take());
        }

        /// <summary>Test double: the first FindConnectionPoint fails, later ones reach the component.</summary>
        private sealed class FailingOnceContainer : IConnectionPointContainer
        {
            private readonly IConnectionPointContainer component;
            /// <summary>
            /// Set by the first FindConnectionPoint call, so only that first call fails.
            /// </summary>
            private bool failed;

            public FailingOnceContainer(IConnectionPointContainer component)
            {
                this.component = component;
            }

            public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
            {
                throw new NotImplementedException();
            }

            public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
            {
                if (!this.failed)
                {
                    this.failed = true;
                    throw new COMException("FindConnectionPoint failed", unchecked((int) 0x80040200));
                }
                this.component.FindConnectionPoint(ref riid, out ppCP);
            }
        }
    }
}
