/*
 * Declares the managed side of a COM component: import interfaces, creatable classes whose extern
 * methods the runtime forwards to the native object, and a connection-point event bridge. A caller
 * subscribes through _ISreAPIEvents_EventProvider.add_API, which looks up the component's
 * connection point once, advises a new _ISreAPIEvents_SinkHelper and keeps it in a list. The
 * component then calls the helper's API method, which passes the call on to the stored delegate.
 * remove_API unadvises the matching helper, and when the last one goes it releases the connection
 * point so that a later add starts over through Init. Add and remove lock on the same provider
 * instance.
 */
namespace SreAPICom
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Threading;

    /// <summary>
    /// Object handed to the component's connection point as the event sink. ClassInterfaceType.None
    /// exposes only its _ISreAPIEvents implementation to COM, and FHidden keeps it out of
    /// type-library browsers.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _ISreAPIEvents_SinkHelper : _ISreAPIEvents
    {
        /// <summary>
        /// Managed handler that API forwards to. add_API sets it only after Advise returns, and
        /// remove_API compares it with Equals to find the helper to drop.
        /// </summary>
        public _ISreAPIEvents_APIEventHandler m_APIDelegate;
        /// <summary>
        /// Cookie that IConnectionPoint.Advise writes for this sink. remove_API hands it back to
        /// Unadvise, so it must not change while the sink is advised.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Called by the component for each event. The delegate's out result is written into A_3.
        /// With no delegate, A_3 keeps the value the caller passed, so an event that arrives
        /// between Advise and the delegate assignment in add_API is ignored.
        /// </summary>
        public void API(uint A_1, object A_2, ref uint A_3)
        {
            if (this.m_APIDelegate != null)
            {
                this.m_APIDelegate(A_1, A_2, out A_3);
            }
        }

        /// <summary>
        /// Internal, so only the provider creates helpers. It starts with a zero cookie and no
        /// delegate, and add_API fills in both.
        /// </summary>
        internal _ISreAPIEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_APIDelegate = null;
        }
    }

    internal sealed partial class _ISreAPIEvents_EventProvider : _ISreAPIEvents_Event, IDisposable
    {
        /// <summary>
        /// Holds one helper per successful add_API call, in subscription order. It is null before
        /// Init and again after the last helper is removed; a null list means no connection is
        /// active.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// The component seen as a connection-point container. It is set once in the constructor
        /// and reused by every later Init.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Connection point for _ISreAPIEvents, looked up lazily. It is null whenever no
        /// subscription is active.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// The cast happens at once, so an object that is not a connection-point container fails
        /// here with InvalidCastException rather than at the first subscription. No COM call is
        /// made until add_API.
        /// </summary>
        public _ISreAPIEvents_EventProvider(object component)
        {
            this.m_ConnectionPointContainer = (IConnectionPointContainer) component;
        }

        /// <summary>
        /// Each call advises its own helper, even for a handler that is already subscribed. Adding
        /// the same delegate twice gives two sinks, and that handler then runs twice per event.
        /// </summary>
        public void add_API(_ISreAPIEvents_APIEventHandler handler)
        {
            // Locks on the provider itself, so add_API and remove_API never interleave and Init
            // runs at most once per active connection.
            Monitor.Enter(this);
            try
            {
                // This is the first subscription, or the first one after the list was emptied, so
                // the connection point and the list have to be created again.
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ISreAPIEvents_SinkHelper helper = new _ISreAPIEvents_SinkHelper();
                // If Advise throws, the helper is never added to the list and nothing is left to
                // unadvise. The cookie goes straight into the helper's field.
                this.m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_APIDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                // Released in finally, so a failing Init or Advise does not leave the provider
                // locked.
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Runs the finalization cleanup now, then tells the garbage collector not to run the
        /// finalizer a second time.
        /// </summary>
        public void Dispose()
        {
            this.Finalize();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Called only from add_API under the lock. If FindConnectionPoint throws, the list is
        /// never created, so the provider stays in its empty state and the next add_API tries
        /// again.
        /// </summary>
        private void Init()
        {
            // The Guid comes from the attributes on the _ISreAPIEvents type, so it must match the
            // event interface the component fires.
            Guid guid = typeof(_ISreAPIEvents).GUID;
            this.m_ConnectionPointContainer.FindConnectionPoint(ref guid, out this.m_ConnectionPoint);
            this.m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Unsubscribes the first helper whose delegate equals handler. A handler added several
        /// times needs as many removals. It does nothing when no subscription is active or no
        /// helper matches.
        /// </summary>
        public void remove_API(_ISreAPIEvents_APIEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    // count is read before any removal. This is sound only because the loop breaks
                    // right after RemoveAt.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _ISreAPIEvents_SinkHelper helper = (_ISreAPIEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        // Delegate equality compares target and method, so a new delegate built
                        // for the same method on the same object also matches.
                        if ((helper.m_APIDelegate != null) && helper.m_APIDelegate.Equals(handler))
                        {
                            // Example: with helpers [a, b] and a handler equal to b's delegate, i
                            // is 1, b is removed and unadvised, and count was 2, so the connection
                            // point stays open for a.
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // count is the size before removal, so count <= 1 means the list is
                            // now empty. The connection point is released and both fields are
                            // nulled, which makes the next add_API call Init again.
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }

    /// <summary>
    /// Creatable class for the component's CLSID. new DriverInfoClass() makes the runtime create
    /// the COM object, and the runtime implements each extern method as a call on that object.
    /// </summary>
    [ComImport, Guid("23CD35FF-6438-41CD-BA2E-BB803003E9EA"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class DriverInfoClass : IDriverInfo, DriverInfo
    {
        /// <summary>
        /// These DispIds must stay equal to the ones in IDriverInfo and in the component's type
        /// information, because calls made through IDispatch are routed by number, not by name.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Populate([In, MarshalAs(UnmanagedType.IDispatch)] object pIData);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        public virtual extern void Get([In, MarshalAs(UnmanagedType.IDispatch)] object pIData);
    }

    [ComImport, ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("E58CD894-8650-409A-A974-C173C15414E4")]
    public class DriverInfoListClass : IDriverInfoList, DriverInfoList
    {
        /// <summary>
        /// Strings cross as BSTRs, and a null string is passed as a null BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(10)]
        public virtual extern void MineAndInject([In, MarshalAs(UnmanagedType.BStr)] string sSymPlat, [In, MarshalAs(UnmanagedType.BStr)] string sWindowsRootPath);
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Get([In, MarshalAs(UnmanagedType.IDispatch)] object pIData);
        /// <summary>
        /// UnmanagedType.Struct on an object parameter marshals it as a VARIANT. Add2, by contrast,
        /// requires an object that can be passed as IDispatch.
        /// </summary>
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Add([In, MarshalAs(UnmanagedType.Struct)] object oData);
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Add2([In, MarshalAs(UnmanagedType.IDispatch)] object pIData);
        /// <summary>
        /// This parameter has no [In], but a string passed by value is marshaled in only either
        /// way.
        /// </summary>
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetActiveDriversMissingFromSrd([MarshalAs(UnmanagedType.BStr)] string sSrdRootPath);
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Populate([In, MarshalAs(UnmanagedType.IDispatch)] object pIData);
    }

    /// <summary>
    /// Creatable class with a single method, Populate, which passes the component an object as
    /// IDispatch.
    /// </summary>
    [ComImport, Guid("5DCB1292-FCD9-48F5-9C2E-DCA20206311B"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class ErrInfoClass : IErrInfo, ErrInfo
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Populate([In, MarshalAs(UnmanagedType.IDispatch)] object pIData);
    }

    /// <summary>
    /// Same pattern as DriverInfoClass: Populate has DispId 1 and Get has DispId 2, each taking an
    /// IDispatch argument.
    /// </summary>
    [Guid("4037FE7C-98D4-4B7F-8135-21B445F595ED"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), ComImport]
    public class HardwareInfoClass : IHardwareInfo, HardwareInfo
    {
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Get([In, MarshalAs(UnmanagedType.IDispatch)] object pIData);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        public virtual extern void Populate([In, MarshalAs(UnmanagedType.IDispatch)] object pIData);
    }

    /// <summary>
    /// Casting a COM object to this interface makes the runtime query it for this Guid. If the
    /// object lacks the interface, the cast throws InvalidCastException.
    /// </summary>
    [Guid("E68DFB17-E364-4B09-B36D-186CC2B95331"), TypeLibType(0x10c0), ComImport]
    public interface IDriverInfo
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        void Get([In, MarshalAs(UnmanagedType.IDispatch)] object pIData);
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Populate([In, MarshalAs(UnmanagedType.IDispatch)] object pIData);
    }

    /// <summary>
    /// These DispIds skip 5 and 7 to 9. They are the component's own numbers and must not be
    /// renumbered to close the gaps.
    /// </summary>
    [TypeLibType(0x10c0), Guid("0D2E674F-FA59-47C1-BEA7-66803661427B"), ComImport]
    public interface IDriverInfoList
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        void Add2([In, MarshalAs(UnmanagedType.IDispatch)] object pIData);
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetActiveDriversMissingFromSrd([MarshalAs(UnmanagedType.BStr)] string sSrdRootPath);
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void MineAndInject([In, MarshalAs(UnmanagedType.BStr)] string sSymPlat, [In, MarshalAs(UnmanagedType.BStr)] string sWindowsRootPath);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
        void Add([In, MarshalAs(UnmanagedType.Struct)] object oData);
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Get([In, MarshalAs(UnmanagedType.IDispatch)] object pIData);
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Populate([In, MarshalAs(UnmanagedType.IDispatch)] object pIData);
    }

    /// <summary>
    /// Only Populate is exposed. ErrInfoClass implements this same interface.
    /// </summary>
    [Guid("B737D216-D796-41DF-AF78-68429E8B3D79"), TypeLibType(0x10c0), ComImport]
    public interface IErrInfo
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Populate([In, MarshalAs(UnmanagedType.IDispatch)] object pIData);
    }

    /// <summary>
    /// Matches the members of HardwareInfoClass: Populate has DispId 1 and Get has DispId 2.
    /// </summary>
    [TypeLibType(0x10c0), Guid("43F91D50-0BD1-4A83-ACA6-17BF56701FC7"), ComImport]
    public interface IHardwareInfo
    {
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Get([In, MarshalAs(UnmanagedType.IDispatch)] object pIData);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        void Populate([In, MarshalAs(UnmanagedType.IDispatch)] object pIData);
    }

    /// <summary>
    /// Populate-only interface with no creatable class defined alongside it.
    /// </summary>
    [TypeLibType(0x10c0), ComImport, Guid("565E2426-1FAE-408F-AAEE-901C2A7A78E6")]
    public interface IIdValuePair
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Populate([In, MarshalAs(UnmanagedType.IDispatch)] object pIData);
    }

    /// <summary>
    /// Unlike the other interfaces, this one carries operations that take paths and flags, not just
    /// an IDispatch argument.
    /// </summary>
    [TypeLibType(0x10c0), ComImport, Guid("F0FA0ABD-AB6C-44E8-B15E-F812C1D48E3B")]
    public interface ILORConfigInfo
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)]
        void DeleteFolder([In, MarshalAs(UnmanagedType.BStr)] string sPath);
        /// <summary>
        /// bCopySrdOnly is a 32-bit int rather than bool, so it crosses as a plain integer flag
        /// with no boolean marshaling.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        void Install([In, MarshalAs(UnmanagedType.BStr)] string sSrdSrcPath, [In] int bCopySrdOnly);
        /// <summary>
        /// pVer is out only, and the runtime copies its value back after the call returns.
        /// </summary>
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetLORVersion(out uint pVer);
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Populate([In, MarshalAs(UnmanagedType.IDispatch)] object pIData);
        /// <summary>
        /// Takes no arguments and returns nothing.
        /// </summary>
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void UnInstall();
    }

    [ComImport, Guid("7BFCFBA4-5D96-4CD1-8924-993B5E36C0D6"), TypeLibType(0x10c0)]
    public interface INicInfo
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        void Get([In, MarshalAs(UnmanagedType.IDispatch)] object pIData);
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Populate([In, MarshalAs(UnmanagedType.IDispatch)] object pIData);
    }

    /// <summary>
    /// Pairs with INicInfo in the same way IDriverInfoList pairs with IDriverInfo, sharing DispIds
    /// 1 and 2 for Populate and Get.
    /// </summary>
    [Guid("4AD30052-4388-4D9E-8CDC-317BD0070394"), TypeLibType(0x10c0), ComImport]
    public interface INicInfoList
    {
        /// <summary>
        /// Takes no arguments and returns nothing, so a failure can reach the caller only as an
        /// exception.
        /// </summary>
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SreGetLocalHostNICList();
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Get([In, MarshalAs(UnmanagedType.IDispatch)] object pIData);
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Populate([In, MarshalAs(UnmanagedType.IDispatch)] object pIData);
    }

    /// <summary>
    /// Has the same Populate, Get, Add and Add2 DispIds as IDriverInfoList, but a different Guid,
    /// so the two cannot stand in for each other.
    /// </summary>
    [TypeLibType(0x10c0), Guid("B334C794-D8BD-4C09-8EF6-17E8BDD883EC"), ComImport]
    public interface IOpenStoragePluginList
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Populate([In, MarshalAs(UnmanagedType.IDispatch)] object pIData);
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Add2([In, MarshalAs(UnmanagedType.IDispatch)] object pIData);
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Add([In, MarshalAs(UnmanagedType.Struct)] object oData);
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Get([In, MarshalAs(UnmanagedType.IDispatch)] object pIData);
        /// <summary>
        /// This parameter has no [In], like its counterpart in IDriverInfoList, but it is still
        /// marshaled in only.
        /// </summary>
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetPluginListFromSrd([MarshalAs(UnmanagedType.BStr)] string sSrdRootPath);
    }

    [TypeLibType(0x10c0), Guid("7E2AEB8B-EFA1-4590-A4F5-4ABDF31113F0"), ComImport]
    public interface ISrdDriverFileInfo
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Populate([In, MarshalAs(UnmanagedType.IDispatch)] object pIData);
    }

    [Guid("62C23464-EBD7-4C96-AA32-F5B0582874B7"), TypeLibType(0x10c0), ComImport]
    public interface ISrdFileCopyProgress
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Populate([In, MarshalAs(UnmanagedType.IDispatch)] object pIData);
    }

    /// <summary>
    /// GetInfo takes a single BSTR argument and returns nothing.
    /// </summary>
    [TypeLibType(0x10c0), Guid("6052A141-9E24-406E-BFEA-7507BC22A058"), ComImport]
    public interface ISrdInfo
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        void Populate([In, MarshalAs(UnmanagedType.IDispatch)] object pIData);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        void GetInfo([In, MarshalAs(UnmanagedType.BStr)] string sSymLangId);
    }

    [Guid("41D8A7A3-2721-4425-AA9D-F3DB6E8E257D"), TypeLibType(0x10c0), ComImport]
    public interface ISrdKeyboardInfo
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Populate([In, MarshalAs(UnmanagedType.IDispatch)] object pIData);
    }

    [TypeLibType(0x10c0), Guid("44111350-37E4-4A17-AA2D-5AB2EC3A51E5"), ComImport]
    public interface ISrdLanguageInfo
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        void Populate([In, MarshalAs(UnmanagedType.IDispatch)] object pIData);
    }

    [ComImport, Guid("9F55EB6E-02AD-459E-84DA-1F14D61363B3"), TypeLibType(0x10c0)]
    public interface ISrdStagingInfo
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Populate([In, MarshalAs(UnmanagedType.IDispatch)] object pIData);
    }

    /// <summary>
    /// Uses the same GetInfo and Populate DispIds as ISrdInfo, but is a separate interface with its
    /// own Guid.
    /// </summary>
    [Guid("D6664BDF-EC4D-4985-ADE7-6E25867926E5"), ComImport, TypeLibType(0x10c0)]
    public interface ISrdTimeZoneInfo
    {
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetInfo([In, MarshalAs(UnmanagedType.BStr)] string sSymLangId);
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Populate([In, MarshalAs(UnmanagedType.IDispatch)] object pIData);
    }

    /// <summary>
    /// Populate-only interface identified solely by its Guid.
    /// </summary>
    [TypeLibType(0x10c0), ComImport, Guid("18C7A9F7-FB91-4B5E-A14D-CDADB215B103")]
    public interface ISrdWimInfo
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Populate([In, MarshalAs(UnmanagedType.IDispatch)] object pIData);
    }

    [Guid("EF542643-B040-43B8-AE30-E32CEA640513"), TypeLibType(0x10c0), ComImport]
    public interface ISrdWritableDevInfo
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Populate([In, MarshalAs(UnmanagedType.IDispatch)] object pIData);
    }

    /// <summary>
    /// Populate-only interface, like the others that have only DispId 1.
    /// </summary>
    [ComImport, Guid("ADC55AA2-D7CD-4571-9C06-8CDC7F8FD7B5"), TypeLibType(0x10c0)]
    public interface ISrdWriteToMediaInfo
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Populate([In, MarshalAs(UnmanagedType.IDispatch)] object pIData);
    }
}
