/*
 * Exposes a creatable COM viewer object to .NET code as a class in which every method, property
 * accessor and indexer is declared extern with MethodImplOptions.InternalCall, so the runtime
 * forwards each call to the underlying COM object instead of running managed code. The object is
 * created by the CLSID in the Guid attribute, and one instance answers for all seventeen types in
 * its base list. Public virtual members implement same-signature interface members implicitly,
 * while the long runs of explicit implementations give each viewer, private and mediator interface
 * its own entry for largely the same operations. No managed fields exist, so all state, such as
 * the loaded document, sections, colors, flags and command states, lives in the COM object and is
 * shared by every reference to it, whatever its type. Events come from the COM source interfaces
 * named in ComSourceInterfaces.
 */
namespace Interop.ECompositeViewer
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Together these attributes make new ECompositeViewerImplClass() ask COM to create the object
    /// registered under the Guid's CLSID, and TypeLibTypeFlags.FCanCreate records that the type
    /// library marks the class creatable. ClassInterfaceType.None means no extra class interface is
    /// exposed back to COM, so COM clients see only the listed interfaces. ComSourceInterfaces
    /// takes one string of fully qualified event interface names, each ended by a NUL character,
    /// with a second NUL closing the list; the runtime resolves these names to hook .NET handlers
    /// onto the object's outgoing events, so renaming a listed type breaks that lookup.
    /// </summary>
    [ComImport, Guid("E55DC989-FEE1-4A91-B539-5ED6B44F374A"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("Interop.ECompositeViewer.IAdViewerEvents\0Interop.ECompositeViewer.IAdPrivateRelayEvent\0\0")]
    public class ECompositeViewerImplClass : IAdECompositeViewer3, ECompositeViewerImpl, IAdViewerEvents_Event, IAdECompositeViewer2, IAdECompositeViewer, IAdViewer, IAdStreamLength, IAdECompositeViewerPrivate5, IAdECompositeViewerPrivate4, IAdECompositeViewerPrivate3, IAdECompositeViewerPrivate2, IAdECompositeViewerPrivate, IAdUiBandFocusMediator, IAdUiMediator, IAdOptionsTabs, IAdAdvControlGuest, IAdPrivateRelayEvent_Event
    {
        /// <summary>
        /// The public virtual members at the top carry DispId values so late-bound IDispatch
        /// callers and the runtime agree on dispatch slots; 0x65 here is 101. extern with
        /// InternalCall means there is no managed body: the runtime routes the call to the COM
        /// object, and a failing HRESULT comes back as a thrown exception such as COMException
        /// rather than as a return code. A public member also implements every same-signature
        /// member of the listed interfaces that has no explicit implementation further down.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x65)]
        public virtual extern void ShowPrintDialog();

        /// <summary>
        /// Slot 0x67 (103). The URL crosses as a BSTR: a null string arrives on the COM side as a
        /// null BSTR and an empty string as a zero-length one, so the two cases reach the COM
        /// object differently and its handling of each applies.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x67)]
        public virtual extern void NavigateToUrl([In, MarshalAs(UnmanagedType.BStr)] string bstrUrl);

        /// <summary>
        /// Slot 0x68 (104). Takes the command as one BSTR name and returns nothing, so the only
        /// failure signal a caller gets is the exception raised from a failing HRESULT;
        /// ExecuteCommandEx below sends the same kind of name with an extra int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68)]
        public virtual extern void ExecuteCommand([In, MarshalAs(UnmanagedType.BStr)] string bstrCommand);

        /// <summary>
        /// Slot 0x69 (105). Draws into a device context passed as an int handle, inside a rectangle
        /// given as left, top, right and bottom in that order; an area 800 wide and 600 high at the
        /// origin is passed as 0, 0, 800, 600, not as a width and height. All five arguments are
        /// plain ints, so the compiler cannot catch two of them being swapped.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x69)]
        public virtual extern void DrawToDC([In] int nDc, [In] int nLeft, [In] int nTop, [In] int nRight, [In] int nBottom);

        /// <summary>
        /// DispId is written in decimal here while its neighbours use hex: 300 is 0x12c, so this
        /// and the next three members hold the consecutive slots 300 to 303 (0x12c to 0x12f).
        /// Mixing notations changes nothing at run time, but IDs must be converted to one base
        /// before checking them for clashes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(300)]
        public virtual extern void _GoBack();

        /// <summary>
        /// Slot 0x12d (301). Neither this nor _GoBack takes an argument or returns a value, so a
        /// caller cannot learn from the call itself whether anything moved; only a thrown exception
        /// reports failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x12d)]
        public virtual extern void _GoForward();

        /// <summary>
        /// Slot 0x12e (302). _GoBack, _GoForward and _SaveHistory all act on the same COM instance,
        /// so whatever one changes is what the next one sees, whichever interface reference each
        /// call is made through.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x12e)]
        public virtual extern void _SaveHistory();

        /// <summary>
        /// Slot 0x12f (303). The topic is a BSTR, so null, empty and non-empty strings are all
        /// possible inputs and the COM object alone decides what each one does.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x12f)]
        public virtual extern void _ShowHelp([In, MarshalAs(UnmanagedType.BStr)] string bstrTopic);

        /// <summary>
        /// Slot 0x6c is 108, back in the low range used by the first methods (0x65 to 0x69). lVal
        /// is an extra 32-bit integer sent by value with the command name; this class does not
        /// interpret it, so any int, including zero or a negative, reaches the COM object
        /// unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6c)]
        public virtual extern void ExecuteCommandEx([In, MarshalAs(UnmanagedType.BStr)] string bstrCommand, [In] int lVal);

        /// <summary>
        /// 0x1a5 is 421, and the run of ReservedMethod members that follows fills 0x1a6 to 0x1b8
        /// (422 to 440), one slot each, from ReservedMethod02 through ReservedMethod20.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1a5)]
        public virtual extern void _ShowCIPDialog();

        /// <summary>
        /// Every ReservedMethod takes no arguments and returns nothing. The numeric suffix tracks
        /// the DispId as 420 plus the suffix, so ReservedMethod02 is 422 (0x1a6); late-bound
        /// callers go by the ID, so a name and its ID must stay paired.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1a6)]
        public virtual extern void ReservedMethod02();

        /// <summary>
        /// ReservedMethod03 holds slot 0x1a7, 420 plus 3.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1a7)]
        public virtual extern void ReservedMethod03();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1a8)]
        public virtual extern void ReservedMethod04();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1a9)]
        public virtual extern void ReservedMethod05();

        /// <summary>
        /// ReservedMethod06 holds slot 0x1aa, 420 plus 6.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1aa)]
        public virtual extern void ReservedMethod06();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1ab)]
        public virtual extern void ReservedMethod07();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1ac)]
        public virtual extern void ReservedMethod08();

        /// <summary>
        /// ReservedMethod09 holds slot 0x1ad, 420 plus 9.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1ad)]
        public virtual extern void ReservedMethod09();

        /// <summary>
        /// Written as decimal 430, which is 0x1ae, the slot between ReservedMethod09 at 0x1ad and
        /// ReservedMethod11 at 0x1af; 420 plus the suffix 10 gives the same 430.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(430)]
        public virtual extern void ReservedMethod10();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1af)]
        public virtual extern void ReservedMethod11();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1b0)]
        public virtual extern void ReservedMethod12();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1b1)]
        public virtual extern void ReservedMethod13();

        /// <summary>
        /// ReservedMethod14 holds slot 0x1b2, 420 plus 14.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1b2)]
        public virtual extern void ReservedMethod14();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1b3)]
        public virtual extern void ReservedMethod15();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1b4)]
        public virtual extern void ReservedMethod16();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1b5)]
        public virtual extern void ReservedMethod17();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1b6)]
        public virtual extern void ReservedMethod18();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1b7)]
        public virtual extern void ReservedMethod19();

        /// <summary>
        /// Decimal 440 is 0x1b8, closing the run at 420 plus 20.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(440)]
        public virtual extern void ReservedMethod20();

        /// <summary>
        /// 0x407 is 1031, with WaitForSectionLoaded at 0x408 (1032). Both take and return nothing,
        /// and any wait they perform happens inside the COM call, so the calling thread is held
        /// until the COM object returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x407)]
        public virtual extern void WaitForDocumentLoaded();

        /// <summary>
        /// Returns only when the COM call returns, like WaitForDocumentLoaded; calling either from
        /// a UI thread holds that thread for as long as the COM object takes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x408)]
        public virtual extern void WaitForSectionLoaded();

        /// <summary>
        /// Decimal 1060 is 0x424, just before disconnectGPSDevice at 0x425 and the following
        /// members through 0x428. Both arguments are plain ints passed by value; no managed check
        /// applies to their units or ranges, so a zero or negative interval or a wrong port number
        /// only shows up as an exception from the COM object, if it reports one.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1060)]
        public virtual extern void initializeGPSDevice([In] int gpsRefreshInterval, [In] int comPort);

        /// <summary>
        /// Slot 0x425, no arguments. No managed flag records whether initializeGPSDevice ran first,
        /// so calling this out of order is for the COM object to accept or reject.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x425)]
        public virtual extern void disconnectGPSDevice();

        /// <summary>
        /// Slot 0x426. As a COM argument, bool is marshaled by default as a VARIANT_BOOL, where
        /// true travels as -1 and false as 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x426)]
        public virtual extern void setAutoGPSMode([In] bool gpsOnOff);

        /// <summary>
        /// Slot 0x427. coordType is an int code chosen by the caller, and coordX and coordY are
        /// doubles passed by value; this class maps no coordType value to a coordinate system, so
        /// callers must use codes the COM object accepts.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x427)]
        public virtual extern void centerToCoordinates([In] int coordType, [In] double coordX, [In] double coordY);

        /// <summary>
        /// Slot 0x428. pSection and pView are VARIANTs (MarshalAs Struct), so each managed argument
        /// is wrapped by its type: a COM object goes as VT_DISPATCH or VT_UNKNOWN and null as
        /// VT_EMPTY. bWhiteBackground is a VARIANT_BOOL and nDc the same int device context handle
        /// used by DrawToDC.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x428)]
        public virtual extern void PrintSection([In, MarshalAs(UnmanagedType.Struct)] object pSection, [In, MarshalAs(UnmanagedType.Struct)] object pView, [In] bool bWhiteBackground, [In] int nDc);

        /// <summary>
        /// Explicit implementation: reachable only through an IAdECompositeViewer2 reference, never
        /// through a variable typed as this class. ComAliasName records that the uint is a stdole
        /// OLE_COLOR, an RGB value packed as 0x00BBGGRR, so pure red is 0x000000FF and pure blue
        /// 0x00FF0000; writing 0x00FF0000 while expecting red gives blue.
        /// </summary>
        [ComAliasName("stdole.OLE_COLOR")]
        extern uint IAdECompositeViewer2.BackColor { [MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("stdole.OLE_COLOR")] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, ComAliasName("stdole.OLE_COLOR")] set; }

        /// <summary>
        /// Each accessor is its own InternalCall, so a get followed by a set is two separate COM
        /// calls, and another caller holding the same object can change the value between them.
        /// </summary>
        extern bool IAdECompositeViewer2.EmbedSourceDocument { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        /// <summary>
        /// Read and written as BSTR. The getter returns whatever the COM object reports at that
        /// moment rather than a managed copy of the last value set, since this class has no field
        /// to hold one.
        /// </summary>
        extern string IAdECompositeViewer2.SourcePath { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// Returned as IDispatch, so the value arrives as a runtime callable wrapper usable through
        /// late binding or by casting to a COM interface; a null interface pointer arrives as null.
        /// </summary>
        extern object IAdECompositeViewer2.Viewer { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        /// <summary>
        /// The explicit IAdECompositeViewer2 entries repeat the shared viewer members one by one so
        /// this interface has its own implementation of each; they carry no DispId attribute, and
        /// the public ShowPrintDialog does not implement this interface's member because an
        /// explicit one exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer2.ShowPrintDialog();

        /// <summary>
        /// A call through an IAdECompositeViewer2 reference lands here, while a call on a
        /// class-typed variable picks the public NavigateToUrl; both reach the same COM object with
        /// the URL marshaled as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer2.NavigateToUrl([In, MarshalAs(UnmanagedType.BStr)] string bstrUrl);

        /// <summary>
        /// Command name as a BSTR; a name the COM object rejects surfaces only as an exception, if
        /// its HRESULT reports failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer2.ExecuteCommand([In, MarshalAs(UnmanagedType.BStr)] string bstrCommand);

        /// <summary>
        /// Same argument order as the public DrawToDC: the handle, then left, top, right and
        /// bottom.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer2.DrawToDC([In] int nDc, [In] int nLeft, [In] int nTop, [In] int nRight, [In] int nBottom);

        /// <summary>
        /// Returned as a VARIANT, so the managed type of the result follows the VARIANT's type tag:
        /// an integer tag comes back boxed as int, a dispatch pointer as a COM object and VT_EMPTY
        /// as null. Callers should test the runtime type before casting.
        /// </summary>
        extern object IAdECompositeViewer2._ActiveWindow { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        /// <summary>
        /// Read-only and VARIANT-typed like _ActiveWindow, with the same type-tag rules for the
        /// result.
        /// </summary>
        extern object IAdECompositeViewer2._ClientWindow { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        /// <summary>
        /// _DocumentParams, _HistoryParams and _LocalFilePath are get-only BSTRs; each read is a
        /// fresh COM call, and a null BSTR from the COM object arrives as null.
        /// </summary>
        extern string IAdECompositeViewer2._DocumentParams { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        extern string IAdECompositeViewer2._HistoryParams { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        extern string IAdECompositeViewer2._LocalFilePath { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// Set-only property, so C# code cannot read it back. The value goes over as an IUnknown
        /// pointer; for a managed object the runtime hands the COM object a COM callable wrapper.
        /// </summary>
        extern object IAdECompositeViewer2._SourceStream { [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.IUnknown)] set; }

        /// <summary>
        /// Readable and writable BSTR, unlike _DocumentParams, _HistoryParams and _LocalFilePath
        /// above, which only have getters.
        /// </summary>
        extern string IAdECompositeViewer2._ViewerParams { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// _GoBack through _ShowHelp for this interface forward like their public twins in slots
        /// 300 to 303, without DispId attributes of their own.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer2._GoBack();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer2._GoForward();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer2._SaveHistory();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer2._ShowHelp([In, MarshalAs(UnmanagedType.BStr)] string bstrTopic);

        /// <summary>
        /// Read-only IDispatch, fetched from the COM object on each read since nothing is cached
        /// here.
        /// </summary>
        extern object IAdECompositeViewer2.DocumentHandler { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        /// <summary>
        /// Read-only BSTR reported by the COM object; a null BSTR comes back as null, so string
        /// checks should allow for it.
        /// </summary>
        extern string IAdECompositeViewer2.DocumentType { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// Command name as BSTR plus an int passed by value, as in the public ExecuteCommandEx at
        /// slot 0x6c.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer2.ExecuteCommandEx([In, MarshalAs(UnmanagedType.BStr)] string bstrCommand, [In] int lVal);

        /// <summary>
        /// GradientBackgroundColor holds an OLE_COLOR and GradientBackgroundEnabled the on/off
        /// flag; they are separate COM calls, so changing both takes two writes, and how they
        /// combine with BackColor is up to the COM object.
        /// </summary>
        [ComAliasName("stdole.OLE_COLOR")]
        extern uint IAdECompositeViewer2.GradientBackgroundColor { [MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("stdole.OLE_COLOR")] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, ComAliasName("stdole.OLE_COLOR")] set; }

        extern bool IAdECompositeViewer2.GradientBackgroundEnabled { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        /// <summary>
        /// Readable and writable IDispatch: assigning a managed object passes a dispatch pointer
        /// through a COM callable wrapper, and assigning null passes a null pointer.
        /// </summary>
        extern object IAdECompositeViewer2.ContextMenu { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }

        /// <summary>
        /// Bool get and set, marshaled as VARIANT_BOOL like the other bool members in this class.
        /// </summary>
        extern bool IAdECompositeViewer2.CanvasEmpty { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        /// <summary>
        /// ReservedProperty05 through ReservedProperty20 are sixteen VARIANT properties, each
        /// readable and writable; only the number in each name tells them apart, and any value that
        /// converts to a VARIANT can be assigned.
        /// </summary>
        extern object IAdECompositeViewer2.ReservedProperty05 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdECompositeViewer2.ReservedProperty06 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdECompositeViewer2.ReservedProperty07 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdECompositeViewer2.ReservedProperty08 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdECompositeViewer2.ReservedProperty09 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdECompositeViewer2.ReservedProperty10 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdECompositeViewer2.ReservedProperty11 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdECompositeViewer2.ReservedProperty12 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdECompositeViewer2.ReservedProperty13 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdECompositeViewer2.ReservedProperty14 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdECompositeViewer2.ReservedProperty15 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdECompositeViewer2.ReservedProperty16 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdECompositeViewer2.ReservedProperty17 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdECompositeViewer2.ReservedProperty18 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdECompositeViewer2.ReservedProperty19 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdECompositeViewer2.ReservedProperty20 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        /// <summary>
        /// _ShowCIPDialog and the nineteen ReservedMethod02 to ReservedMethod20 entries mirror the
        /// public members of the same names, giving IAdECompositeViewer2 its own implementation of
        /// each.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer2._ShowCIPDialog();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer2.ReservedMethod02();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer2.ReservedMethod03();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer2.ReservedMethod04();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer2.ReservedMethod05();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer2.ReservedMethod06();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer2.ReservedMethod07();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer2.ReservedMethod08();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer2.ReservedMethod09();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer2.ReservedMethod10();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer2.ReservedMethod11();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer2.ReservedMethod12();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer2.ReservedMethod13();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer2.ReservedMethod14();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer2.ReservedMethod15();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer2.ReservedMethod16();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer2.ReservedMethod17();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer2.ReservedMethod18();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer2.ReservedMethod19();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer2.ReservedMethod20();

        /// <summary>
        /// From Bookmarks down to WaitForSectionLoaded, these entries also appear in the
        /// IAdECompositeViewer entries of this class but not in its IAdViewer entries, which end
        /// after ReservedMethod20. Bookmarks and Commands are read-only IDispatch objects.
        /// </summary>
        extern object IAdECompositeViewer2.Bookmarks { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        extern object IAdECompositeViewer2.Commands { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        /// <summary>
        /// Getter only on this interface, while the private interfaces further down declare
        /// DocumentName with a setter only; explicit implementation lets one class carry both
        /// shapes under one name, and which accessor a caller gets depends on the interface type of
        /// the reference used.
        /// </summary>
        extern string IAdECompositeViewer2.DocumentName { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// HyperlinksEnabled and the three Hyperlinks flags after it are independent bools, and
        /// HyperlinksHighlightColor is an OLE_COLOR; each value is kept by the COM object and read
        /// back from it on every access.
        /// </summary>
        extern bool IAdECompositeViewer2.HyperlinksEnabled { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [ComAliasName("stdole.OLE_COLOR")]
        extern uint IAdECompositeViewer2.HyperlinksHighlightColor { [MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("stdole.OLE_COLOR")] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, ComAliasName("stdole.OLE_COLOR")] set; }

        extern bool IAdECompositeViewer2.HyperlinksHighlightingEnabled { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern bool IAdECompositeViewer2.HyperlinksSingleClickEnabled { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern bool IAdECompositeViewer2.HyperlinksTooltipsEnabled { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        /// <summary>
        /// Read-only bool reported by the COM object; this class offers no way to set it.
        /// </summary>
        extern bool IAdECompositeViewer2.IsClassicDWF { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// Indexer of IAdECompositeViewer2 with one VARIANT argument; in C# it is written
        /// viewer2[x] on an IAdECompositeViewer2 reference and returns an IDispatch object, or null
        /// for a null pointer.
        /// </summary>
        extern object IAdECompositeViewer2.this[[In, MarshalAs(UnmanagedType.Struct)] object vReserved] { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        /// <summary>
        /// MarkupsVisible, NavigationBarVisible and NotifyMissingFonts are read-write bools, each
        /// one a separate COM call per access.
        /// </summary>
        extern bool IAdECompositeViewer2.MarkupsVisible { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern bool IAdECompositeViewer2.NavigationBarVisible { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern bool IAdECompositeViewer2.NotifyMissingFonts { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        /// <summary>
        /// Object highlighting and object selection each pair an OLE_COLOR with an enabled flag,
        /// laid out like the hyperlink highlight pair above.
        /// </summary>
        [ComAliasName("stdole.OLE_COLOR")]
        extern uint IAdECompositeViewer2.ObjectHighlightColor { [MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("stdole.OLE_COLOR")] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, ComAliasName("stdole.OLE_COLOR")] set; }

        extern bool IAdECompositeViewer2.ObjectHighlightingEnabled { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [ComAliasName("stdole.OLE_COLOR")]
        extern uint IAdECompositeViewer2.ObjectSelectionColor { [MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("stdole.OLE_COLOR")] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, ComAliasName("stdole.OLE_COLOR")] set; }

        extern bool IAdECompositeViewer2.ObjectSelectionEnabled { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        /// <summary>
        /// VARIANT get and set: the shape of the value is whatever the COM object puts in the
        /// VARIANT, so read it as object and inspect its runtime type before use.
        /// </summary>
        extern object IAdECompositeViewer2.ObjectsSelected { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        /// <summary>
        /// Plain int get and set with no managed range check, so zero or negative values go
        /// straight to the COM object.
        /// </summary>
        extern int IAdECompositeViewer2.PanIncrement { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        /// <summary>
        /// PaperColor is an OLE_COLOR; PaperColorAsPublished, PaperTilesVisible and PaperVisible
        /// below are separate bools kept by the COM object.
        /// </summary>
        [ComAliasName("stdole.OLE_COLOR")]
        extern uint IAdECompositeViewer2.PaperColor { [MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("stdole.OLE_COLOR")] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, ComAliasName("stdole.OLE_COLOR")] set; }

        extern bool IAdECompositeViewer2.PaperColorAsPublished { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern bool IAdECompositeViewer2.PaperTilesVisible { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern bool IAdECompositeViewer2.PaperVisible { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        /// <summary>
        /// Section reads and writes a VARIANT, while Sections and SectionTypes below are read-only
        /// IDispatch objects used late-bound or through a cast to a COM interface.
        /// </summary>
        extern object IAdECompositeViewer2.Section { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdECompositeViewer2.Sections { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        extern object IAdECompositeViewer2.SectionTypes { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        /// <summary>
        /// ToolbarVisible and UserInterfaceEnabled are bools; ZoomIncrement and ColorMode below are
        /// ints passed unchecked like PanIncrement.
        /// </summary>
        extern bool IAdECompositeViewer2.ToolbarVisible { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern bool IAdECompositeViewer2.UserInterfaceEnabled { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern int IAdECompositeViewer2.ZoomIncrement { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern int IAdECompositeViewer2.ColorMode { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        /// <summary>
        /// The same blocking calls as the public WaitForDocumentLoaded and WaitForSectionLoaded,
        /// reached through an IAdECompositeViewer2 reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer2.WaitForDocumentLoaded();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer2.WaitForSectionLoaded();

        /// <summary>
        /// From PublishedCoordinateSystemName to PrintSection are the entries this interface has in
        /// this class and IAdECompositeViewer does not. The name and units are read-only BSTRs
        /// reported by the COM object.
        /// </summary>
        extern string IAdECompositeViewer2.PublishedCoordinateSystemName { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        extern string IAdECompositeViewer2.PublishedCoordinateSystemUnits { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// The GPS methods and PrintSection here repeat the public ones at slots 0x424 to 0x428,
        /// with identical argument marshaling.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer2.initializeGPSDevice([In] int gpsRefreshInterval, [In] int comPort);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer2.disconnectGPSDevice();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer2.setAutoGPSMode([In] bool gpsOnOff);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer2.centerToCoordinates([In] int coordType, [In] double coordX, [In] double coordY);

        /// <summary>
        /// Both section and view go as VARIANTs, the flag as VARIANT_BOOL and the device context as
        /// an int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer2.PrintSection([In, MarshalAs(UnmanagedType.Struct)] object pSection, [In, MarshalAs(UnmanagedType.Struct)] object pView, [In] bool bWhiteBackground, [In] int nDc);

        /// <summary>
        /// The IAdECompositeViewer entries of this class match the IAdECompositeViewer2 entries in
        /// order up to WaitForSectionLoaded and stop there, before the coordinate system, GPS and
        /// PrintSection entries.
        /// </summary>
        [ComAliasName("stdole.OLE_COLOR")]
        extern uint IAdECompositeViewer.BackColor { [MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("stdole.OLE_COLOR")] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, ComAliasName("stdole.OLE_COLOR")] set; }

        extern bool IAdECompositeViewer.EmbedSourceDocument { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        /// <summary>
        /// Read-write BSTR for this interface; reads come from the COM object, not from a managed
        /// copy.
        /// </summary>
        extern string IAdECompositeViewer.SourcePath { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        extern object IAdECompositeViewer.Viewer { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        /// <summary>
        /// ShowPrintDialog through DrawToDC for IAdECompositeViewer; arguments marshal as in the
        /// public members with DispIds 0x65 to 0x69.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer.ShowPrintDialog();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer.NavigateToUrl([In, MarshalAs(UnmanagedType.BStr)] string bstrUrl);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer.ExecuteCommand([In, MarshalAs(UnmanagedType.BStr)] string bstrCommand);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer.DrawToDC([In] int nDc, [In] int nLeft, [In] int nTop, [In] int nRight, [In] int nBottom);

        /// <summary>
        /// _ActiveWindow and _ClientWindow return VARIANTs here too, so the result type again
        /// depends on the VARIANT's tag.
        /// </summary>
        extern object IAdECompositeViewer._ActiveWindow { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        extern object IAdECompositeViewer._ClientWindow { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        extern string IAdECompositeViewer._DocumentParams { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        extern string IAdECompositeViewer._HistoryParams { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        extern string IAdECompositeViewer._LocalFilePath { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// Set-only IUnknown property for this interface; nothing can be read back through it.
        /// </summary>
        extern object IAdECompositeViewer._SourceStream { [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.IUnknown)] set; }

        extern string IAdECompositeViewer._ViewerParams { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// History and help entries for IAdECompositeViewer, forwarding like the public members in
        /// slots 300 to 303.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer._GoBack();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer._GoForward();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer._SaveHistory();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer._ShowHelp([In, MarshalAs(UnmanagedType.BStr)] string bstrTopic);

        extern object IAdECompositeViewer.DocumentHandler { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        extern string IAdECompositeViewer.DocumentType { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// Command name as BSTR plus one int, for an IAdECompositeViewer reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer.ExecuteCommandEx([In, MarshalAs(UnmanagedType.BStr)] string bstrCommand, [In] int lVal);

        /// <summary>
        /// OLE_COLOR gradient color with its bool switch, as separate COM calls.
        /// </summary>
        [ComAliasName("stdole.OLE_COLOR")]
        extern uint IAdECompositeViewer.GradientBackgroundColor { [MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("stdole.OLE_COLOR")] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, ComAliasName("stdole.OLE_COLOR")] set; }

        extern bool IAdECompositeViewer.GradientBackgroundEnabled { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern object IAdECompositeViewer.ContextMenu { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }

        extern bool IAdECompositeViewer.CanvasEmpty { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        /// <summary>
        /// Another run of sixteen VARIANT reserved properties, ReservedProperty05 to
        /// ReservedProperty20, for this interface.
        /// </summary>
        extern object IAdECompositeViewer.ReservedProperty05 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdECompositeViewer.ReservedProperty06 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdECompositeViewer.ReservedProperty07 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdECompositeViewer.ReservedProperty08 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdECompositeViewer.ReservedProperty09 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdECompositeViewer.ReservedProperty10 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdECompositeViewer.ReservedProperty11 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdECompositeViewer.ReservedProperty12 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdECompositeViewer.ReservedProperty13 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdECompositeViewer.ReservedProperty14 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdECompositeViewer.ReservedProperty15 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdECompositeViewer.ReservedProperty16 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdECompositeViewer.ReservedProperty17 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdECompositeViewer.ReservedProperty18 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdECompositeViewer.ReservedProperty19 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdECompositeViewer.ReservedProperty20 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        /// <summary>
        /// _ShowCIPDialog and nineteen reserved methods follow for IAdECompositeViewer, each taking
        /// and returning nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer._ShowCIPDialog();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer.ReservedMethod02();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer.ReservedMethod03();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer.ReservedMethod04();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer.ReservedMethod05();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer.ReservedMethod06();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer.ReservedMethod07();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer.ReservedMethod08();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer.ReservedMethod09();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer.ReservedMethod10();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer.ReservedMethod11();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer.ReservedMethod12();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer.ReservedMethod13();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer.ReservedMethod14();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer.ReservedMethod15();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer.ReservedMethod16();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer.ReservedMethod17();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer.ReservedMethod18();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer.ReservedMethod19();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer.ReservedMethod20();

        /// <summary>
        /// Bookmarks through WaitForSectionLoaded are the entries this interface has here beyond
        /// the IAdViewer entries.
        /// </summary>
        extern object IAdECompositeViewer.Bookmarks { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        extern object IAdECompositeViewer.Commands { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        extern string IAdECompositeViewer.DocumentName { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        extern bool IAdECompositeViewer.HyperlinksEnabled { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [ComAliasName("stdole.OLE_COLOR")]
        extern uint IAdECompositeViewer.HyperlinksHighlightColor { [MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("stdole.OLE_COLOR")] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, ComAliasName("stdole.OLE_COLOR")] set; }

        extern bool IAdECompositeViewer.HyperlinksHighlightingEnabled { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern bool IAdECompositeViewer.HyperlinksSingleClickEnabled { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern bool IAdECompositeViewer.HyperlinksTooltipsEnabled { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern bool IAdECompositeViewer.IsClassicDWF { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// VARIANT-argument indexer of IAdECompositeViewer, usable only through a reference of that
        /// interface type.
        /// </summary>
        extern object IAdECompositeViewer.this[[In, MarshalAs(UnmanagedType.Struct)] object vReserved] { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        extern bool IAdECompositeViewer.MarkupsVisible { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern bool IAdECompositeViewer.NavigationBarVisible { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern bool IAdECompositeViewer.NotifyMissingFonts { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [ComAliasName("stdole.OLE_COLOR")]
        extern uint IAdECompositeViewer.ObjectHighlightColor { [MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("stdole.OLE_COLOR")] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, ComAliasName("stdole.OLE_COLOR")] set; }

        extern bool IAdECompositeViewer.ObjectHighlightingEnabled { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [ComAliasName("stdole.OLE_COLOR")]
        extern uint IAdECompositeViewer.ObjectSelectionColor { [MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("stdole.OLE_COLOR")] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, ComAliasName("stdole.OLE_COLOR")] set; }

        extern bool IAdECompositeViewer.ObjectSelectionEnabled { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        /// <summary>
        /// Selection passed both ways as a VARIANT, so its runtime type must be checked after
        /// reading.
        /// </summary>
        extern object IAdECompositeViewer.ObjectsSelected { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern int IAdECompositeViewer.PanIncrement { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [ComAliasName("stdole.OLE_COLOR")]
        extern uint IAdECompositeViewer.PaperColor { [MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("stdole.OLE_COLOR")] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, ComAliasName("stdole.OLE_COLOR")] set; }

        extern bool IAdECompositeViewer.PaperColorAsPublished { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern bool IAdECompositeViewer.PaperTilesVisible { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern bool IAdECompositeViewer.PaperVisible { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        /// <summary>
        /// Section as a read-write VARIANT; Sections and SectionTypes are read-only IDispatch
        /// objects.
        /// </summary>
        extern object IAdECompositeViewer.Section { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdECompositeViewer.Sections { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        extern object IAdECompositeViewer.SectionTypes { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        extern bool IAdECompositeViewer.ToolbarVisible { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern bool IAdECompositeViewer.UserInterfaceEnabled { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern int IAdECompositeViewer.ZoomIncrement { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern int IAdECompositeViewer.ColorMode { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        /// <summary>
        /// Wait methods for this interface; the calling thread is held until the COM call returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer.WaitForDocumentLoaded();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewer.WaitForSectionLoaded();

        /// <summary>
        /// The IAdViewer entries are the shortest of the three viewer runs: BackColor through
        /// ReservedMethod20, with the same members and order as the start of the other two.
        /// </summary>
        [ComAliasName("stdole.OLE_COLOR")]
        extern uint IAdViewer.BackColor { [MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("stdole.OLE_COLOR")] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, ComAliasName("stdole.OLE_COLOR")] set; }

        extern bool IAdViewer.EmbedSourceDocument { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        /// <summary>
        /// Read-write BSTR for IAdViewer, answered by the COM object on each access.
        /// </summary>
        extern string IAdViewer.SourcePath { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        extern object IAdViewer.Viewer { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        /// <summary>
        /// Print, navigation, command and drawing entries for IAdViewer, marshaled like their
        /// public counterparts.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdViewer.ShowPrintDialog();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdViewer.NavigateToUrl([In, MarshalAs(UnmanagedType.BStr)] string bstrUrl);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdViewer.ExecuteCommand([In, MarshalAs(UnmanagedType.BStr)] string bstrCommand);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdViewer.DrawToDC([In] int nDc, [In] int nLeft, [In] int nTop, [In] int nRight, [In] int nBottom);

        /// <summary>
        /// VARIANT-returning window properties for IAdViewer, with the same type-tag rules for the
        /// result.
        /// </summary>
        extern object IAdViewer._ActiveWindow { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        extern object IAdViewer._ClientWindow { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        extern string IAdViewer._DocumentParams { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        extern string IAdViewer._HistoryParams { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        extern string IAdViewer._LocalFilePath { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// Set-only IUnknown for IAdViewer; managed objects go through a COM callable wrapper.
        /// </summary>
        extern object IAdViewer._SourceStream { [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.IUnknown)] set; }

        extern string IAdViewer._ViewerParams { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// History and help entries for IAdViewer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdViewer._GoBack();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdViewer._GoForward();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdViewer._SaveHistory();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdViewer._ShowHelp([In, MarshalAs(UnmanagedType.BStr)] string bstrTopic);

        extern object IAdViewer.DocumentHandler { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        extern string IAdViewer.DocumentType { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdViewer.ExecuteCommandEx([In, MarshalAs(UnmanagedType.BStr)] string bstrCommand, [In] int lVal);

        /// <summary>
        /// OLE_COLOR value packed as 0x00BBGGRR, paired with the bool below.
        /// </summary>
        [ComAliasName("stdole.OLE_COLOR")]
        extern uint IAdViewer.GradientBackgroundColor { [MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("stdole.OLE_COLOR")] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, ComAliasName("stdole.OLE_COLOR")] set; }

        extern bool IAdViewer.GradientBackgroundEnabled { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern object IAdViewer.ContextMenu { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }

        extern bool IAdViewer.CanvasEmpty { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        /// <summary>
        /// Sixteen VARIANT reserved properties for IAdViewer.
        /// </summary>
        extern object IAdViewer.ReservedProperty05 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdViewer.ReservedProperty06 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdViewer.ReservedProperty07 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdViewer.ReservedProperty08 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdViewer.ReservedProperty09 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdViewer.ReservedProperty10 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdViewer.ReservedProperty11 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdViewer.ReservedProperty12 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdViewer.ReservedProperty13 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdViewer.ReservedProperty14 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdViewer.ReservedProperty15 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdViewer.ReservedProperty16 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdViewer.ReservedProperty17 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdViewer.ReservedProperty18 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdViewer.ReservedProperty19 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdViewer.ReservedProperty20 { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        /// <summary>
        /// Reserved method run for IAdViewer; ReservedMethod20 is its last entry.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdViewer._ShowCIPDialog();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdViewer.ReservedMethod02();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdViewer.ReservedMethod03();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdViewer.ReservedMethod04();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdViewer.ReservedMethod05();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdViewer.ReservedMethod06();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdViewer.ReservedMethod07();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdViewer.ReservedMethod08();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdViewer.ReservedMethod09();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdViewer.ReservedMethod10();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdViewer.ReservedMethod11();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdViewer.ReservedMethod12();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdViewer.ReservedMethod13();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdViewer.ReservedMethod14();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdViewer.ReservedMethod15();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdViewer.ReservedMethod16();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdViewer.ReservedMethod17();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdViewer.ReservedMethod18();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdViewer.ReservedMethod19();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdViewer.ReservedMethod20();

        /// <summary>
        /// The public members from here to the end carry no DispId attribute, unlike those at the
        /// top. SpecialName with a get_ or set_ prefix marks accessor methods of a named indexed
        /// property, which C# cannot declare directly, so they are called as methods:
        /// get_CommandState(name) returns that command's int state. Any member of
        /// IAdECompositeViewer3, IAdECompositeViewerPrivate5 or another listed type without
        /// explicit entries here is implemented, if at all, by a public member with the same
        /// signature.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        public virtual extern int get_CommandState([In, MarshalAs(UnmanagedType.BStr)] string Command);

        /// <summary>
        /// COM property-put order: the command name comes first and the new value pVal last, so
        /// set_CommandState("x", 1) stores 1 for command x. Reads and writes both go to the COM
        /// object with no managed cache in between.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        public virtual extern void set_CommandState([In, MarshalAs(UnmanagedType.BStr)] string Command, [In] int pVal);

        /// <summary>
        /// Bool per-command flag read and written like CommandState, keyed by the same kind of
        /// command name string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        public virtual extern bool get_CommandVisible([In, MarshalAs(UnmanagedType.BStr)] string Command);

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        public virtual extern void set_CommandVisible([In, MarshalAs(UnmanagedType.BStr)] string Command, [In] bool pVal);

        /// <summary>
        /// Getter of an indexed property keyed by an Href string and returning a VARIANT; no set_
        /// partner is declared, so it is read-only from this class.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_AdSection_CObject([In, MarshalAs(UnmanagedType.BStr)] string Href);

        /// <summary>
        /// DoOverURL and DoLeaveURL both take an X, Y point as ints plus an IDispatch object; they
        /// share one signature, so calling the wrong one still compiles.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void DoOverURL([In] int X, [In] int Y, [In, MarshalAs(UnmanagedType.IDispatch)] object pVal);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void DoLeaveURL([In] int X, [In] int Y, [In, MarshalAs(UnmanagedType.IDispatch)] object pVal);

        /// <summary>
        /// index is a ushort, so only 0 to 65535 can be passed; a larger int must be cast by the
        /// caller, which in unchecked code wraps, so 65536 becomes 0 and 65537 becomes 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void DoExecuteURL([In, MarshalAs(UnmanagedType.IDispatch)] object pVal, [In] ushort index);

        /// <summary>
        /// Takes the URL alone as a BSTR, while DoExecuteURL takes an IDispatch object and an index
        /// instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ExecuteURL([In, MarshalAs(UnmanagedType.BStr)] string url);

        /// <summary>
        /// Sets the toggle of the named command; cmd goes as a BSTR and State as a VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetCommandToggle([In, MarshalAs(UnmanagedType.BStr)] string cmd, [In] bool State);

        /// <summary>
        /// SetObjectCommandStates, Invalidate and Update take nothing; each is one COM call, and
        /// whatever work it does happens within that call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetObjectCommandStates();

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Invalidate();

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Update();

        /// <summary>
        /// Both VARIANTs are passed by reference, so the caller must supply assignable variables,
        /// as in LoadSection(ref section, ref loader, false); [In] restricts marshaling to the
        /// inbound direction. bThreadedLoad travels as a VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void LoadSection([In, MarshalAs(UnmanagedType.Struct)] ref object vSection, [In, MarshalAs(UnmanagedType.Struct)] ref object vLoader, [In] bool bThreadedLoad);

        /// <summary>
        /// _SetDirty and _doCheckUiMessages take and return nothing, so the only outcome a caller
        /// can observe is whether an exception is thrown.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void _SetDirty();

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void _doCheckUiMessages();

        /// <summary>
        /// One VARIANT_BOOL handed to the COM object; since no managed copy is kept, its effect
        /// lasts as long as the COM object keeps the flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetSaveHistoryOnLoad([In] bool bSaveHistory);

        /// <summary>
        /// Saves under the name given as a BSTR; a null name reaches the COM object as a null BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SaveDocument([In, MarshalAs(UnmanagedType.BStr)] string doc_name);

        /// <summary>
        /// Read-only indexed getter: given an href string it returns an int index from the COM
        /// object; this class adds no bounds check or not-found value of its own.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        public virtual extern int get_SectionIndex([In, MarshalAs(UnmanagedType.BStr)] string vHref);

        /// <summary>
        /// AddGroupSetData, AddGroupSetUiItem and AddGroupEnableUiItem each pass a command name
        /// with a VARIANT payload or a bool; this class enforces no order between them and
        /// FireEventGroup, which takes one bool vbBlock.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddGroupSetData([In, MarshalAs(UnmanagedType.BStr)] string sName, [In, MarshalAs(UnmanagedType.BStr)] string sCommand, [In, MarshalAs(UnmanagedType.Struct)] object vData);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddGroupSetUiItem([In, MarshalAs(UnmanagedType.BStr)] string sCommand, [In, MarshalAs(UnmanagedType.Struct)] object vData);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddGroupEnableUiItem([In, MarshalAs(UnmanagedType.BStr)] string sCommand, [In] bool bEnabled);

        /// <summary>
        /// Name lookup returning a VARIANT; a VARIANT holding nothing arrives as null, so check the
        /// result before casting.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object FindPresenter_CObject([In, MarshalAs(UnmanagedType.BStr)] string sName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void FireEventGroup([In] bool vbBlock);

        /// <summary>
        /// Takes nothing and returns nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void MeasureCancelled();

        /// <summary>
        /// RegisterDWFAppPackageEncrypted and UnregisterDWFAppPackageEncrypted take the dispatcher
        /// as a VARIANT, so a COM object goes as VT_DISPATCH or VT_UNKNOWN and null as VT_EMPTY.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RegisterDWFAppPackageEncrypted([In, MarshalAs(UnmanagedType.Struct)] object vDispatcher);

        /// <summary>
        /// The three RegisterSections methods share one shape, a single VARIANT dispatcher, and
        /// differ only in name, so the compiler cannot catch a call to the wrong one.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RegisterSectionsAdded([In, MarshalAs(UnmanagedType.Struct)] object vDispatcher);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RegisterSectionsDeleted([In, MarshalAs(UnmanagedType.Struct)] object vDispatcher);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RegisterSectionsReordered([In, MarshalAs(UnmanagedType.Struct)] object vDispatcher);

        /// <summary>
        /// Printer name as a BSTR; StartBatchPrint below takes a configuration file name and an int
        /// index instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ShellPrint([In, MarshalAs(UnmanagedType.BStr)] string bstrPrinter);

        /// <summary>
        /// sConfigFileName is a BSTR and iDwfIndex a plain int with no managed range check.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void StartBatchPrint([In, MarshalAs(UnmanagedType.BStr)] string sConfigFileName, [In] int iDwfIndex);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void UnregisterDWFAppPackageEncrypted([In, MarshalAs(UnmanagedType.Struct)] object vDispatcher);

        /// <summary>
        /// Takes nothing; like Invalidate and Update, its work happens within the single COM call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void UpdateNextPreviousUI();

        /// <summary>
        /// Setter-only indexed property, command name first and value last; no get_CommandLocked is
        /// declared, so the lock state cannot be read back through this class.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        public virtual extern void set_CommandLocked([In, MarshalAs(UnmanagedType.BStr)] string cmd, [In] bool p1);

        /// <summary>
        /// Takes nothing; the GPSStatus and GPSConnection getters in the private entries below are
        /// the GPS values this class can read.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ShowGPSStatusDialog();

        /// <summary>
        /// The search text goes as a BSTR and bStartSearch as a VARIANT_BOOL in one call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SearchDWFFromToolbar([In, MarshalAs(UnmanagedType.BStr)] string strSearchText, [In] bool bStartSearch);

        /// <summary>
        /// The result comes back through an out VARIANT rather than a return value, so callers
        /// write _GetDigitalSignatureInterface(out object sig) and check sig's runtime type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void _GetDigitalSignatureInterface([MarshalAs(UnmanagedType.Struct)] out object vInterface);

        /// <summary>
        /// Reports through an out bool filled by the COM object; its value is meaningful only after
        /// the call returns without throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void IsDocumentDigitallySigned(out bool vSigned);

        /// <summary>
        /// DisplayDigitalSignatureDialog takes nothing and returns nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void DisplayDigitalSignatureDialog();

        /// <summary>
        /// The IAdECompositeViewerPrivate4 entries begin with a bool indexer keyed by a command
        /// string, written p4[name] on an IAdECompositeViewerPrivate4 reference; each read and
        /// write crosses into COM.
        /// </summary>
        extern bool IAdECompositeViewerPrivate4.this[[In, MarshalAs(UnmanagedType.BStr)] string Command] { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        /// <summary>
        /// ViewerState is a read-only int; ViewerState_CObject and Presenter_CObject below are
        /// read-only VARIANTs.
        /// </summary>
        extern int IAdECompositeViewerPrivate4.ViewerState { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        extern object IAdECompositeViewerPrivate4.ViewerState_CObject { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        extern object IAdECompositeViewerPrivate4.Presenter_CObject { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        /// <summary>
        /// ConfigDir is a read-only BSTR; CObject and LocalizedResourceHandle below return VARIANTs
        /// whose content the caller must type-check.
        /// </summary>
        extern string IAdECompositeViewerPrivate4.ConfigDir { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        extern object IAdECompositeViewerPrivate4.CObject { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        /// <summary>
        /// Reads and writes an IDispatch object; assigning null passes a null pointer.
        /// </summary>
        extern object IAdECompositeViewerPrivate4.SelectedInstances { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }

        extern object IAdECompositeViewerPrivate4.LocalizedResourceHandle { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        /// <summary>
        /// SectionLoaded and InsideExecutable are read-only bools, asked of the COM object on every
        /// read.
        /// </summary>
        extern bool IAdECompositeViewerPrivate4.SectionLoaded { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        extern bool IAdECompositeViewerPrivate4.InsideExecutable { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// Set-only here, the reverse of the getter-only DocumentName in the viewer entries.
        /// </summary>
        extern string IAdECompositeViewerPrivate4.DocumentName { [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// These URL, command, refresh, load and save entries repeat the public members of the same
        /// names for this interface; arguments marshal identically.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate4.DoOverURL([In] int X, [In] int Y, [In, MarshalAs(UnmanagedType.IDispatch)] object pVal);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate4.DoLeaveURL([In] int X, [In] int Y, [In, MarshalAs(UnmanagedType.IDispatch)] object pVal);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate4.DoExecuteURL([In, MarshalAs(UnmanagedType.IDispatch)] object pVal, [In] ushort index);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate4.ExecuteURL([In, MarshalAs(UnmanagedType.BStr)] string url);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate4.SetCommandToggle([In, MarshalAs(UnmanagedType.BStr)] string cmd, [In] bool State);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate4.SetObjectCommandStates();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate4.Invalidate();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate4.Update();

        /// <summary>
        /// Same ref VARIANT rules as the public LoadSection: both arguments must be assignable
        /// variables.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate4.LoadSection([In, MarshalAs(UnmanagedType.Struct)] ref object vSection, [In, MarshalAs(UnmanagedType.Struct)] ref object vLoader, [In] bool bThreadedLoad);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate4._SetDirty();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate4._doCheckUiMessages();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate4.SetSaveHistoryOnLoad([In] bool bSaveHistory);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate4.SaveDocument([In, MarshalAs(UnmanagedType.BStr)] string doc_name);

        /// <summary>
        /// DataSectionCount and GraphicSectionCount are read-only ints; no managed code checks them
        /// against Sections or any index.
        /// </summary>
        extern int IAdECompositeViewerPrivate4.DataSectionCount { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// Document_CObject and Editor_CObject return VARIANTs.
        /// </summary>
        extern object IAdECompositeViewerPrivate4.Document_CObject { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        extern object IAdECompositeViewerPrivate4.Editor_CObject { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        /// <summary>
        /// fileName is set-only and lower-case as declared; the spelling must match the interface
        /// member exactly for the explicit implementation to compile.
        /// </summary>
        extern string IAdECompositeViewerPrivate4.fileName { [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        extern int IAdECompositeViewerPrivate4.GraphicSectionCount { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// IsBatchPrinting and IsProcessingHistoryView are read-write bools held by the COM object,
        /// so a change made through one reference is seen by every other user of the same object.
        /// </summary>
        extern bool IAdECompositeViewerPrivate4.IsBatchPrinting { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern bool IAdECompositeViewerPrivate4.IsProcessingHistoryView { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        /// <summary>
        /// SectionAsynchronous is set-only (VARIANT) and SectionsAsynchronous get-only (IDispatch);
        /// the names differ by one letter and in direction.
        /// </summary>
        extern object IAdECompositeViewerPrivate4.SectionAsynchronous { [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdECompositeViewerPrivate4.SectionsAsynchronous { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        /// <summary>
        /// Group, register, print and UI-update entries repeat the public ones for this interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate4.AddGroupSetData([In, MarshalAs(UnmanagedType.BStr)] string sName, [In, MarshalAs(UnmanagedType.BStr)] string sCommand, [In, MarshalAs(UnmanagedType.Struct)] object vData);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate4.AddGroupSetUiItem([In, MarshalAs(UnmanagedType.BStr)] string sCommand, [In, MarshalAs(UnmanagedType.Struct)] object vData);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate4.AddGroupEnableUiItem([In, MarshalAs(UnmanagedType.BStr)] string sCommand, [In] bool bEnabled);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IAdECompositeViewerPrivate4.FindPresenter_CObject([In, MarshalAs(UnmanagedType.BStr)] string sName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate4.FireEventGroup([In] bool vbBlock);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate4.MeasureCancelled();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate4.RegisterDWFAppPackageEncrypted([In, MarshalAs(UnmanagedType.Struct)] object vDispatcher);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate4.RegisterSectionsAdded([In, MarshalAs(UnmanagedType.Struct)] object vDispatcher);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate4.RegisterSectionsDeleted([In, MarshalAs(UnmanagedType.Struct)] object vDispatcher);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate4.RegisterSectionsReordered([In, MarshalAs(UnmanagedType.Struct)] object vDispatcher);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate4.ShellPrint([In, MarshalAs(UnmanagedType.BStr)] string bstrPrinter);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate4.StartBatchPrint([In, MarshalAs(UnmanagedType.BStr)] string sConfigFileName, [In] int iDwfIndex);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate4.UnregisterDWFAppPackageEncrypted([In, MarshalAs(UnmanagedType.Struct)] object vDispatcher);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate4.UpdateNextPreviousUI();

        /// <summary>
        /// GeorefCoordinateSystemFormat through ShowGPSStatusDialog appear in the Private4 and
        /// Private3 entries and not in the Private2 entries. The format is a read-write int;
        /// GPSConnection (int) and GPSStatus (BSTR) are read-only.
        /// </summary>
        extern int IAdECompositeViewerPrivate4.GeorefCoordinateSystemFormat { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern int IAdECompositeViewerPrivate4.GPSConnection { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        extern string IAdECompositeViewerPrivate4.GPSStatus { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// Reads and writes an IDispatch object; assigning null passes a null pointer to the COM
        /// object.
        /// </summary>
        extern object IAdECompositeViewerPrivate4.CompareViewer { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate4.ShowGPSStatusDialog();

        /// <summary>
        /// From BatchPrintMode down, entries appear only among the Private4 ones. BatchPrintMode
        /// and BatchPrintLogFile are set-only, so a value once written cannot be read back through
        /// this class.
        /// </summary>
        extern bool IAdECompositeViewerPrivate4.BatchPrintMode { [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern string IAdECompositeViewerPrivate4.BatchPrintLogFile { [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// Read-write VARIANT.
        /// </summary>
        extern object IAdECompositeViewerPrivate4.ModelRenderingOptions_CObject { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        /// <summary>
        /// Search, digital-signature query and dialog entries repeat the public ones with the same
        /// out-parameter shapes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate4.SearchDWFFromToolbar([In, MarshalAs(UnmanagedType.BStr)] string strSearchText, [In] bool bStartSearch);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate4._GetDigitalSignatureInterface([MarshalAs(UnmanagedType.Struct)] out object vInterface);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate4.IsDocumentDigitallySigned(out bool vSigned);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate4.DisplayDigitalSignatureDialog();

        /// <summary>
        /// The IAdECompositeViewerPrivate3 entries follow the Private4 entries in order up to
        /// ShowGPSStatusDialog and end there.
        /// </summary>
        extern bool IAdECompositeViewerPrivate3.this[[In, MarshalAs(UnmanagedType.BStr)] string Command] { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern int IAdECompositeViewerPrivate3.ViewerState { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        extern object IAdECompositeViewerPrivate3.ViewerState_CObject { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        extern object IAdECompositeViewerPrivate3.Presenter_CObject { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        extern string IAdECompositeViewerPrivate3.ConfigDir { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        extern object IAdECompositeViewerPrivate3.CObject { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        extern object IAdECompositeViewerPrivate3.SelectedInstances { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }

        extern object IAdECompositeViewerPrivate3.LocalizedResourceHandle { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        extern bool IAdECompositeViewerPrivate3.SectionLoaded { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        extern bool IAdECompositeViewerPrivate3.InsideExecutable { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        extern string IAdECompositeViewerPrivate3.DocumentName { [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// URL and command entries for Private3, marshaled like the public ones.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate3.DoOverURL([In] int X, [In] int Y, [In, MarshalAs(UnmanagedType.IDispatch)] object pVal);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate3.DoLeaveURL([In] int X, [In] int Y, [In, MarshalAs(UnmanagedType.IDispatch)] object pVal);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate3.DoExecuteURL([In, MarshalAs(UnmanagedType.IDispatch)] object pVal, [In] ushort index);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate3.ExecuteURL([In, MarshalAs(UnmanagedType.BStr)] string url);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate3.SetCommandToggle([In, MarshalAs(UnmanagedType.BStr)] string cmd, [In] bool State);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate3.SetObjectCommandStates();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate3.Invalidate();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate3.Update();

        /// <summary>
        /// LoadSection again takes both VARIANTs by ref.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate3.LoadSection([In, MarshalAs(UnmanagedType.Struct)] ref object vSection, [In, MarshalAs(UnmanagedType.Struct)] ref object vLoader, [In] bool bThreadedLoad);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate3._SetDirty();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate3._doCheckUiMessages();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate3.SetSaveHistoryOnLoad([In] bool bSaveHistory);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate3.SaveDocument([In, MarshalAs(UnmanagedType.BStr)] string doc_name);

        /// <summary>
        /// Section counts and VARIANT-returning members for Private3.
        /// </summary>
        extern int IAdECompositeViewerPrivate3.DataSectionCount { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        extern object IAdECompositeViewerPrivate3.Document_CObject { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        extern object IAdECompositeViewerPrivate3.Editor_CObject { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        extern string IAdECompositeViewerPrivate3.fileName { [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        extern int IAdECompositeViewerPrivate3.GraphicSectionCount { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        extern bool IAdECompositeViewerPrivate3.IsBatchPrinting { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern bool IAdECompositeViewerPrivate3.IsProcessingHistoryView { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern object IAdECompositeViewerPrivate3.SectionAsynchronous { [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdECompositeViewerPrivate3.SectionsAsynchronous { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate3.AddGroupSetData([In, MarshalAs(UnmanagedType.BStr)] string sName, [In, MarshalAs(UnmanagedType.BStr)] string sCommand, [In, MarshalAs(UnmanagedType.Struct)] object vData);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate3.AddGroupSetUiItem([In, MarshalAs(UnmanagedType.BStr)] string sCommand, [In, MarshalAs(UnmanagedType.Struct)] object vData);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate3.AddGroupEnableUiItem([In, MarshalAs(UnmanagedType.BStr)] string sCommand, [In] bool bEnabled);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IAdECompositeViewerPrivate3.FindPresenter_CObject([In, MarshalAs(UnmanagedType.BStr)] string sName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate3.FireEventGroup([In] bool vbBlock);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate3.MeasureCancelled();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate3.RegisterDWFAppPackageEncrypted([In, MarshalAs(UnmanagedType.Struct)] object vDispatcher);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate3.RegisterSectionsAdded([In, MarshalAs(UnmanagedType.Struct)] object vDispatcher);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate3.RegisterSectionsDeleted([In, MarshalAs(UnmanagedType.Struct)] object vDispatcher);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate3.RegisterSectionsReordered([In, MarshalAs(UnmanagedType.Struct)] object vDispatcher);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate3.ShellPrint([In, MarshalAs(UnmanagedType.BStr)] string bstrPrinter);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate3.StartBatchPrint([In, MarshalAs(UnmanagedType.BStr)] string sConfigFileName, [In] int iDwfIndex);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate3.UnregisterDWFAppPackageEncrypted([In, MarshalAs(UnmanagedType.Struct)] object vDispatcher);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate3.UpdateNextPreviousUI();

        /// <summary>
        /// Georef, GPS and CompareViewer entries for Private3, the last ones it shares with
        /// Private4.
        /// </summary>
        extern int IAdECompositeViewerPrivate3.GeorefCoordinateSystemFormat { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern int IAdECompositeViewerPrivate3.GPSConnection { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        extern string IAdECompositeViewerPrivate3.GPSStatus { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        extern object IAdECompositeViewerPrivate3.CompareViewer { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate3.ShowGPSStatusDialog();

        /// <summary>
        /// The IAdECompositeViewerPrivate2 entries run from the command indexer to
        /// UpdateNextPreviousUI, in the same order as the first part of the Private3 entries.
        /// </summary>
        extern bool IAdECompositeViewerPrivate2.this[[In, MarshalAs(UnmanagedType.BStr)] string Command] { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern int IAdECompositeViewerPrivate2.ViewerState { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        extern object IAdECompositeViewerPrivate2.ViewerState_CObject { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        extern object IAdECompositeViewerPrivate2.Presenter_CObject { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        extern string IAdECompositeViewerPrivate2.ConfigDir { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        extern object IAdECompositeViewerPrivate2.CObject { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        extern object IAdECompositeViewerPrivate2.SelectedInstances { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }

        extern object IAdECompositeViewerPrivate2.LocalizedResourceHandle { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        extern bool IAdECompositeViewerPrivate2.SectionLoaded { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        extern bool IAdECompositeViewerPrivate2.InsideExecutable { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        extern string IAdECompositeViewerPrivate2.DocumentName { [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate2.DoOverURL([In] int X, [In] int Y, [In, MarshalAs(UnmanagedType.IDispatch)] object pVal);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate2.DoLeaveURL([In] int X, [In] int Y, [In, MarshalAs(UnmanagedType.IDispatch)] object pVal);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate2.DoExecuteURL([In, MarshalAs(UnmanagedType.IDispatch)] object pVal, [In] ushort index);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate2.ExecuteURL([In, MarshalAs(UnmanagedType.BStr)] string url);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate2.SetCommandToggle([In, MarshalAs(UnmanagedType.BStr)] string cmd, [In] bool State);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate2.SetObjectCommandStates();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate2.Invalidate();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate2.Update();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate2.LoadSection([In, MarshalAs(UnmanagedType.Struct)] ref object vSection, [In, MarshalAs(UnmanagedType.Struct)] ref object vLoader, [In] bool bThreadedLoad);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate2._SetDirty();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate2._doCheckUiMessages();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate2.SetSaveHistoryOnLoad([In] bool bSaveHistory);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate2.SaveDocument([In, MarshalAs(UnmanagedType.BStr)] string doc_name);

        /// <summary>
        /// DataSectionCount through UpdateNextPreviousUI are the entries Private2 has beyond the
        /// IAdECompositeViewerPrivate entries below.
        /// </summary>
        extern int IAdECompositeViewerPrivate2.DataSectionCount { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        extern object IAdECompositeViewerPrivate2.Document_CObject { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        extern object IAdECompositeViewerPrivate2.Editor_CObject { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        extern string IAdECompositeViewerPrivate2.fileName { [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        extern int IAdECompositeViewerPrivate2.GraphicSectionCount { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        extern bool IAdECompositeViewerPrivate2.IsBatchPrinting { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern bool IAdECompositeViewerPrivate2.IsProcessingHistoryView { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        /// <summary>
        /// Set-only VARIANT and get-only IDispatch for asynchronous sections, as in the other
        /// private entries.
        /// </summary>
        extern object IAdECompositeViewerPrivate2.SectionAsynchronous { [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        extern object IAdECompositeViewerPrivate2.SectionsAsynchronous { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate2.AddGroupSetData([In, MarshalAs(UnmanagedType.BStr)] string sName, [In, MarshalAs(UnmanagedType.BStr)] string sCommand, [In, MarshalAs(UnmanagedType.Struct)] object vData);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate2.AddGroupSetUiItem([In, MarshalAs(UnmanagedType.BStr)] string sCommand, [In, MarshalAs(UnmanagedType.Struct)] object vData);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate2.AddGroupEnableUiItem([In, MarshalAs(UnmanagedType.BStr)] string sCommand, [In] bool bEnabled);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IAdECompositeViewerPrivate2.FindPresenter_CObject([In, MarshalAs(UnmanagedType.BStr)] string sName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate2.FireEventGroup([In] bool vbBlock);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate2.MeasureCancelled();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate2.RegisterDWFAppPackageEncrypted([In, MarshalAs(UnmanagedType.Struct)] object vDispatcher);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate2.RegisterSectionsAdded([In, MarshalAs(UnmanagedType.Struct)] object vDispatcher);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate2.RegisterSectionsDeleted([In, MarshalAs(UnmanagedType.Struct)] object vDispatcher);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate2.RegisterSectionsReordered([In, MarshalAs(UnmanagedType.Struct)] object vDispatcher);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate2.ShellPrint([In, MarshalAs(UnmanagedType.BStr)] string bstrPrinter);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate2.StartBatchPrint([In, MarshalAs(UnmanagedType.BStr)] string sConfigFileName, [In] int iDwfIndex);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate2.UnregisterDWFAppPackageEncrypted([In, MarshalAs(UnmanagedType.Struct)] object vDispatcher);

        /// <summary>
        /// Last of the Private2 entries.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate2.UpdateNextPreviousUI();

        /// <summary>
        /// The IAdECompositeViewerPrivate entries are the shortest private run: the command indexer
        /// through SaveDocument.
        /// </summary>
        extern bool IAdECompositeViewerPrivate.this[[In, MarshalAs(UnmanagedType.BStr)] string Command] { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern int IAdECompositeViewerPrivate.ViewerState { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        extern object IAdECompositeViewerPrivate.ViewerState_CObject { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        extern object IAdECompositeViewerPrivate.Presenter_CObject { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        extern string IAdECompositeViewerPrivate.ConfigDir { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        extern object IAdECompositeViewerPrivate.CObject { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        extern object IAdECompositeViewerPrivate.SelectedInstances { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }

        extern object IAdECompositeViewerPrivate.LocalizedResourceHandle { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        extern bool IAdECompositeViewerPrivate.SectionLoaded { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        extern bool IAdECompositeViewerPrivate.InsideExecutable { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        extern string IAdECompositeViewerPrivate.DocumentName { [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate.DoOverURL([In] int X, [In] int Y, [In, MarshalAs(UnmanagedType.IDispatch)] object pVal);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate.DoLeaveURL([In] int X, [In] int Y, [In, MarshalAs(UnmanagedType.IDispatch)] object pVal);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate.DoExecuteURL([In, MarshalAs(UnmanagedType.IDispatch)] object pVal, [In] ushort index);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate.ExecuteURL([In, MarshalAs(UnmanagedType.BStr)] string url);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate.SetCommandToggle([In, MarshalAs(UnmanagedType.BStr)] string cmd, [In] bool State);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate.SetObjectCommandStates();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate.Invalidate();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate.Update();

        /// <summary>
        /// ref VARIANT LoadSection for this interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate.LoadSection([In, MarshalAs(UnmanagedType.Struct)] ref object vSection, [In, MarshalAs(UnmanagedType.Struct)] ref object vLoader, [In] bool bThreadedLoad);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate._SetDirty();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate._doCheckUiMessages();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate.SetSaveHistoryOnLoad([In] bool bSaveHistory);

        /// <summary>
        /// Ends the IAdECompositeViewerPrivate entries.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdECompositeViewerPrivate.SaveDocument([In, MarshalAs(UnmanagedType.BStr)] string doc_name);

        /// <summary>
        /// The public FocusBand implements every listed interface member with this signature except
        /// IAdUiMediator's, which has the explicit entry below; the band name goes as a BSTR and
        /// the focus flag as a VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void FocusBand([In, MarshalAs(UnmanagedType.BStr)] string bstrFocusBand, [In] bool bFocused);

        /// <summary>
        /// A call through an IAdUiMediator reference lands here rather than on the public
        /// FocusBand; both forward to the same COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAdUiMediator.FocusBand([In, MarshalAs(UnmanagedType.BStr)] string bstrFocusBand, [In] bool bFocused);

        /// <summary>
        /// Takes nothing and returns nothing; like every member above, it has no managed body and
        /// runs entirely in the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void UpdateOptions();
    }
}
