namespace SreAPICom
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Threading;

    /// <summary>
    /// The component's outgoing event interface. Its Guid is the one Init asks the connection
    /// point container for, so the connection point and the sink agree.
    /// </summary>
    [ComImport, Guid("4553E93B-B4C5-47DD-9943-54A891C1673F"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _ISreAPIEvents
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void API(uint A_1, object A_2, ref uint A_3);
    }

    public delegate void _ISreAPIEvents_APIEventHandler(uint A_1, object A_2, out uint A_3);

    /// <summary>
    /// The attribute hands _ISreAPIEvents_EventProvider on to the runtime, which creates it for a
    /// component object when a handler is subscribed through this interface.
    /// </summary>
    [ComEventInterface(typeof(_ISreAPIEvents), typeof(_ISreAPIEvents_EventProvider)), ComVisible(false)]
    public interface _ISreAPIEvents_Event
    {
        event _ISreAPIEvents_APIEventHandler API;
    }

    [ComImport, Guid("E68DFB17-E364-4B09-B36D-186CC2B95331"), CoClass(typeof(DriverInfoClass))]
    public interface DriverInfo : IDriverInfo
    {
    }

    [ComImport, Guid("0D2E674F-FA59-47C1-BEA7-66803661427B"), CoClass(typeof(DriverInfoListClass))]
    public interface DriverInfoList : IDriverInfoList
    {
    }

    [ComImport, Guid("B737D216-D796-41DF-AF78-68429E8B3D79"), CoClass(typeof(ErrInfoClass))]
    public interface ErrInfo : IErrInfo
    {
    }

    [ComImport, Guid("43F91D50-0BD1-4A83-ACA6-17BF56701FC7"), CoClass(typeof(HardwareInfoClass))]
    public interface HardwareInfo : IHardwareInfo
    {
    }

    internal sealed partial class _ISreAPIEvents_EventProvider
    {
        event _ISreAPIEvents_APIEventHandler _ISreAPIEvents_Event.API
        {
            add
            {
                this.add_API(value);
            }
            remove
            {
                this.remove_API(value);
            }
        }

        /// <summary>
        /// Called by Dispose: detaches every sink still attached and releases the connection
        /// point, returning the provider to its uninitialised state.
        /// </summary>
        public void Finalize()
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint != null)
                {
                    foreach (_ISreAPIEvents_SinkHelper helper in this.m_aEventSinkHelpers)
                    {
                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }
}
