/*
 * Declares opaque value types for native C++ classes, Win32 handle tags, COM and CLR hosting
 * interfaces, Windows version records and C++ runtime exception and RTTI descriptors, plus one
 * parameterless delegate. Each struct fixes its byte size through StructLayout Size and names just
 * one private field, at offset 0. Managed code can therefore embed, allocate or point at a block
 * of the right size without knowing its layout. No struct here has methods or reads its field, so
 * the contents are reachable only through pointers handed to native code.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using Autodesk.Internal.Windows;
using Autodesk.Windows;

/// <summary>
/// Size pins the instance at 32 bytes, although the declared long covers only the first 8; the
/// other 24 bytes have no managed name. In each NativeBlockN type, up to NativeBlock76, the number
/// in the name matches the declared Size.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 32)]
[NativeCppClass]
[UnsafeValueType]
internal struct NativeBlock32
{
	private long _data;
}

/// <summary>
/// Its field name also appears in NativeBlock46, AdImpMenuBar and AdToolTipContentProvider, but
/// each of these has its own Size. A pointer to the smaller block read as one of the larger types
/// would run past its end.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 35)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlock35
{
	private long _cc_adimptooltip;
}

[StructLayout(LayoutKind.Sequential, Size = 36)]
[NativeCppClass]
[UnsafeValueType]
internal struct NativeBlock36
{
	private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 37)]
[NativeCppClass]
[UnsafeValueType]
internal struct NativeBlock37
{
	private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 39)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlock39
{
	private long m_pStreeHost;
}

[StructLayout(LayoutKind.Sequential, Size = 40)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlock40
{
	private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 41)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlock41
{
	private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 42)]
[NativeCppClass]
[UnsafeValueType]
internal struct NativeBlock42
{
	private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 43)]
[NativeCppClass]
[UnsafeValueType]
internal struct NativeBlock43
{
	private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 44)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlock44
{
	private long m_pM;
}

[StructLayout(LayoutKind.Sequential, Size = 45)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlock45
{
	private long m_pM;
}

[StructLayout(LayoutKind.Sequential, Size = 46)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlock46
{
	private long _cc_adimptooltip;
}

[StructLayout(LayoutKind.Sequential, Size = 47)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlock47
{
	private long m_pM;
}

[StructLayout(LayoutKind.Sequential, Size = 49)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlock49
{
	private long _bobj;
}

[StructLayout(LayoutKind.Sequential, Size = 50)]
[NativeCppClass]
[UnsafeValueType]
internal struct NativeBlock50
{
	private long _data;
}

[StructLayout(LayoutKind.Sequential, Size = 76)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlock76
{
	private long _data;
}

/// <summary>
/// A 4-byte int at offset 0 of a 20-byte block. NativeIntBlock28 and the two NativeCounterBlock
/// types repeat this shape at 20 and 28 bytes, and none of the int-backed blocks carries
/// UnsafeValueType.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 20)]
[NativeCppClass]
internal struct NativeIntBlock20
{
	private int m_dllHandle;
}

[StructLayout(LayoutKind.Sequential, Size = 28)]
[NativeCppClass]
internal struct NativeIntBlock28
{
	private int m_dllHandle;
}

[StructLayout(LayoutKind.Sequential, Size = 20)]
[NativeCppClass]
internal struct NativeCounterBlock20
{
	private int _data;
}

[StructLayout(LayoutKind.Sequential, Size = 28)]
[NativeCppClass]
internal struct NativeCounterBlock28
{
	private int _data;
}

/// <summary>
/// The smallest int-backed block: 12 bytes, of which the field fills 4.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 12)]
[NativeCppClass]
internal struct NativeIntBlock12
{
	private int _data;
}

/// <summary>
/// A 208-byte native object; as with the rest, only its first 8 bytes carry a managed name.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 208)]
[UnsafeValueType]
[NativeCppClass]
internal struct AdApplicationButton
{
	private long _ApplicationMenuImp;
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct AdApplicationButtonTooltipTimer
{
	private long _pButtonImp;
}

[StructLayout(LayoutKind.Sequential, Size = 48)]
[NativeCppClass]
internal struct AdApplicationButtonWnd
{
	private long m_pMenuImp;
}

[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct AdApplicationFrame
{
	private long mpApplicationFrame;
}

/// <summary>
/// At Size 8 the long fills the block exactly, so this type, like AdApplicationFrameReactor and
/// AdApplicationMenu, has no unnamed space.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct AdApplicationFrameHost
{
	private long m_hAdApplicationFrameHostHook;
}

[StructLayout(LayoutKind.Sequential, Size = 64)]
[NativeCppClass]
internal struct AdApplicationFrameHostImp
{
	private long m_hApplicationFrameHost;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct AdApplicationFrameReactor
{
	private long m_pModelessControl;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct AdApplicationMenu
{
	private long m_pApplicationFrameHost;
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct AdApplicationMenuImp
{
	private long addAppMenu;
}

[StructLayout(LayoutKind.Sequential, Size = 216)]
[UnsafeValueType]
[NativeCppClass]
internal struct AdColorTheme
{
	private long _ColorTheme;
}

[StructLayout(LayoutKind.Sequential, Size = 136)]
[UnsafeValueType]
[NativeCppClass]
internal struct AdDocumentControl
{
	private long mpAppFrame;
}

[StructLayout(LayoutKind.Sequential, Size = 192)]
[NativeCppClass]
[UnsafeValueType]
internal struct AdDocumentName
{
	private long m_pName;
}

[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct AdImpActiveTaskDialog
{
	private long m_pThis;
}

/// <summary>
/// At 656 bytes this is the largest block in the file, and any block that embeds it has to reserve
/// that full size.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 656)]
[UnsafeValueType]
[NativeCppClass]
internal struct AdImpApplicationFrame
{
	private long m_pApplicationFrame;

	/// <summary>
	/// Nesting only scopes the name. This 48-byte type is not a field of AdImpApplicationFrame and
	/// adds nothing to its 656 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 48)]
	[NativeCppClass]
	internal struct ApplicationButtonContext
	{
		private long _data;
	}
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct AdImpHideableDialogSettingsDictionary
{
	private long config;
}

[StructLayout(LayoutKind.Sequential, Size = 216)]
[UnsafeValueType]
[NativeCppClass]
internal struct AdImpMenuBar
{
	private long _cc_adimptooltip;
}

[StructLayout(LayoutKind.Sequential, Size = 88)]
[NativeCppClass]
[UnsafeValueType]
internal struct AdImpQuickAccessToolbar
{
	private long _frame;
}

[StructLayout(LayoutKind.Sequential, Size = 472)]
[UnsafeValueType]
[NativeCppClass]
internal struct AdImpTaskDialog
{
	private long m_pThis;
}

[StructLayout(LayoutKind.Sequential, Size = 120)]
[NativeCppClass]
internal struct AdImpToolTip
{
	private long _unused;
}

[StructLayout(LayoutKind.Sequential, Size = 96)]
[NativeCppClass]
[UnsafeValueType]
internal struct AdInfoCenterHost
{
	private long _ADInfoCenterHost;
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct AdMenuBar
{
	private long m_pMenuBarImp;
}

/// <summary>
/// A 16-byte block whose only named member is a 4-byte int at offset 0; the other 12 bytes are
/// unnamed.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
[UnsafeValueType]
[NativeCppClass]
internal struct AdRect
{
	private int unused;
}

[StructLayout(LayoutKind.Sequential, Size = 104)]
[UnsafeValueType]
[NativeCppClass]
internal struct AdSystemButtonGroup
{
	private long m_pAdAppFrameHostImp;
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct AdToolTip
{
	private long unused;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct AdToolTipContentProvider
{
	private long _cc_adimptooltip;
}

[StructLayout(LayoutKind.Sequential, Size = 72)]
[NativeCppClass]
[UnsafeValueType]
internal struct AdVisualElementBase
{
	private long m_pElementImp;
}

[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct AdWthToolTip
{
	private long m_pContentProvider;
}

[StructLayout(LayoutKind.Sequential, Size = 104)]
[NativeCppClass]
[UnsafeValueType]
internal struct AdWthToolTipContentProvider
{
	private long _cc_adimpWthtooltip;
}

/// <summary>
/// This type, together with _EXCEPTION_POINTERS, __std_exception_data and the _s__ descriptors
/// further down, mirrors structures of the C++ exception and RTTI machinery, at fixed sizes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 64)]
[NativeCppClass]
internal struct EHExceptionRecord
{
	private long pThrowInfo;
}

/// <summary>
/// Win32 handle tag types. Each 4-byte struct exists so that pointers such as HWND__* and HDC__*
/// are distinct types, and the int inside is never read here.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HBITMAP__
{
	private int unused;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HDC__
{
	private int unused;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HHOOK__
{
	private int unused;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HICON__
{
	private int unused;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HINSTANCE__
{
	private int unused;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HPALETTE__
{
	private int unused;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HWND__
{
	private int unused;
}

/// <summary>
/// Only the vtable pointer of a native interface is laid out, so all of its behaviour lives in
/// native code reached through that table. It is public because the public InfoCenterEventHandler
/// constructor takes a pointer to it, and C# rejects a public member whose parameter type is less
/// accessible.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
public struct IAdApplicationFrameService
{
	private long __vfptr;
}

/// <summary>
/// CLR hosting and COM interface types; each one, like IUnknown below, is just its 8-byte vtable
/// pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct ICLRRuntimeHost
{
	private long __vfptr;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct ICorRuntimeHost
{
	private long __vfptr;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IUnknown
{
	private long __vfptr;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IWebServicesLoader
{
	private long m_pThis;
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct StringToWchar
{
	private long m_pWChar;
}

/// <summary>
/// It takes and returns nothing, so anything a target needs in order to update the title must be
/// held by the target itself.
/// </summary>
internal delegate void UpdateApplicationTitleDelegate();

[StructLayout(LayoutKind.Sequential, Size = 88)]
[NativeCppClass]
internal struct WebServicesWrapper
{
	private long m_groupPolicies;
}

[StructLayout(LayoutKind.Sequential, Size = 64)]
[NativeCppClass]
[UnsafeValueType]
internal struct _ADVE_CREATESTRUCT
{
	private long param;
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct _EXCEPTION_POINTERS
{
	private long ExceptionRecord;
}

/// <summary>
/// A GUID occupies 16 bytes. Only the leading 32-bit part is named here, and __s_GUID below repeats
/// the same shape.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
[UnsafeValueType]
[NativeCppClass]
internal struct _GUID
{
	private int data1;
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct _MENUCONTEXTDATA
{
	private long hSubMenu;
}

/// <summary>
/// Win32 version-information records; the EX form is 8 bytes longer than _OSVERSIONINFOW below. The
/// leading dwOSVersionInfoSize is the field Windows reads to tell which form was passed, so it must
/// hold the matching size before use.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 284)]
[NativeCppClass]
[UnsafeValueType]
internal struct _OSVERSIONINFOEXW
{
	private int dwOSVersionInfoSize;
}

[StructLayout(LayoutKind.Sequential, Size = 276)]
[NativeCppClass]
[UnsafeValueType]
internal struct _OSVERSIONINFOW
{
	private int dwOSVersionInfoSize;
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[UnsafeValueType]
[NativeCppClass]
internal struct __s_GUID
{
	private int data1;
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct __std_exception_data
{
	private long _what;
}

/// <summary>
/// The _s__ descriptors use 32-bit int fields, where most other types here use 64-bit long ones.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 36)]
[UnsafeValueType]
[NativeCppClass]
internal struct _s__CatchableType
{
	private int size;
}

[StructLayout(LayoutKind.Sequential, Size = 36)]
[NativeCppClass]
[UnsafeValueType]
internal struct _s__RTTIBaseClassDescriptor
{
	private int pTypeDescriptor;
}

[StructLayout(LayoutKind.Sequential, Size = 20)]
[NativeCppClass]
internal struct _s__RTTIClassHierarchyDescriptor
{
	private int pBaseClassArray;
}

[StructLayout(LayoutKind.Sequential, Size = 36)]
[NativeCppClass]
internal struct _s__RTTICompleteObjectLocator2
{
	private int cdOffset;
}

[StructLayout(LayoutKind.Sequential, Size = 28)]
[NativeCppClass]
internal struct _s__ThrowInfo
{
	private int pThrowInfo;
}

/// <summary>
/// The first of seven 8-byte types that run through NativeChainBlock8. Each is exactly one long,
/// with no unnamed space.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct NativeRefBlock8
{
	private long raOffset;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct NativeTokenBlock8
{
	private long eaOffset;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct NativeCellBlock8
{
	private long raOffset;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct NativeSlotBlock8
{
	private long aOffset;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct NativeLinkBlock8
{
	private long daOffset;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct NativeGroupBlock8
{
	private long eaOffset;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct NativeChainBlock8
{
	private long _data;
}
