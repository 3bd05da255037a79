/*
 * Declares fixed-size value types for native objects. Most carry one private long, int, double or
 * short field, but StructLayout Size sets the full byte count, so each type's size comes from that
 * attribute rather than from its fields. None of the fields is read or written here. Code handles
 * these types through pointers, where sizeof and pointer arithmetic use the declared size.
 * UnsafeValueType flags some records for buffer-overrun checks, and the two UnionHolder types only
 * scope a nested explicit-layout Overlay.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Size 116 reserves 116 bytes although the long field covers only the first 8; the other 108 exist
/// only through the declared size, so changing Size changes the step of every pointer increment
/// over these records.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 116)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeRecord116
{
	private long _value;
}

/// <summary>
/// Attribute order differs from NativeRecord116 but has no effect; only the Size of 118 separates
/// the two types in layout.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 118)]
[UnsafeValueType]
internal struct NativeRecord118
{
	private long _value;
}

/// <summary>
/// NativeRecord28A, NativeRecord28B and NativeRecord28C all span 28 bytes yet are distinct types,
/// so a pointer to one cannot stand for another without a cast; only 28A uses a long field and
/// UnsafeValueType.
/// </summary>
[UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size = 28)]
[NativeCppClass]
internal struct NativeRecord28A
{
	private long _value;
}

/// <summary>
/// Sizes such as 30, 33 and 37 are not multiples of the 8-byte field; the declared Size alone
/// decides how many bytes the record claims, with no second field marking its end.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 30)]
[NativeCppClass]
[UnsafeValueType]
internal struct NativeRecord30
{
	private long _value;
}

[UnsafeValueType]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 33)]
internal struct NativeRecord33
{
	private long _value;
}

[StructLayout(LayoutKind.Sequential, Size = 36)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeRecord36A
{
	private long _value;
}

[UnsafeValueType]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 37)]
internal struct NativeRecord37
{
	private long _value;
}

[NativeCppClass]
[UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size = 38)]
internal struct NativeRecord38
{
	private long _value;
}

[NativeCppClass]
[UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size = 39)]
internal struct NativeRecord39
{
	private long _value;
}

[UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size = 41)]
[NativeCppClass]
internal struct NativeRecord41
{
	private long _value;
}

[NativeCppClass]
[UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size = 43)]
internal struct NativeRecord43
{
	private long _value;
}

[StructLayout(LayoutKind.Sequential, Size = 44)]
[NativeCppClass]
[UnsafeValueType]
internal struct NativeRecord44
{
	private long _value;
}

[UnsafeValueType]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 46)]
internal struct NativeRecord46
{
	private long _value;
}

[NativeCppClass]
[UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size = 47)]
internal struct NativeRecord47
{
	private long _value;
}

[StructLayout(LayoutKind.Sequential, Size = 48)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeRecord48
{
	private long _value;
}

[UnsafeValueType]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 51)]
internal struct NativeRecord51
{
	private long _value;
}

[UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size = 61)]
[NativeCppClass]
internal struct NativeRecord61
{
	private long _value;
}

[StructLayout(LayoutKind.Sequential, Size = 63)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeRecord63
{
	private long _value;
}

[UnsafeValueType]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 65)]
internal struct NativeRecord65
{
	private long _value;
}

[StructLayout(LayoutKind.Sequential, Size = 76)]
[NativeCppClass]
[UnsafeValueType]
internal struct NativeRecord76
{
	private long _value;
}

[UnsafeValueType]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 77)]
internal struct NativeRecord77
{
	private long _value;
}

[UnsafeValueType]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 79)]
internal struct NativeRecord79
{
	private long _value;
}

[UnsafeValueType]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 80)]
internal struct NativeRecord80
{
	private long _value;
}

[NativeCppClass]
[UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size = 85)]
internal struct NativeRecord85
{
	private long _value;
}

[UnsafeValueType]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 87)]
internal struct NativeRecord87
{
	private long _value;
}

[UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size = 89)]
[NativeCppClass]
internal struct NativeRecord89
{
	private long _value;
}

/// <summary>
/// From 104 bytes upward the long field names only a small fraction of the record; here 96 of the
/// 104 bytes are reachable only by pointer offset.
/// </summary>
[UnsafeValueType]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 104)]
internal struct NativeRecord104
{
	private long _value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 105)]
[UnsafeValueType]
internal struct NativeRecord105
{
	private long _value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 114)]
[UnsafeValueType]
internal struct NativeRecord114
{
	private long _value;
}

/// <summary>
/// With an int field the type aligns to 4 instead of 8, and 28 is a multiple of 4, so the size and
/// the field's alignment agree.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct NativeRecord28B
{
	private int _value;
}

[StructLayout(LayoutKind.Sequential, Size = 20)]
[NativeCppClass]
internal struct NativeRecord20
{
	private int _value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct NativeRecord28C
{
	private int _value;
}

[StructLayout(LayoutKind.Sequential, Size = 52)]
[NativeCppClass]
internal struct NativeRecord52
{
	private int _value;
}

[StructLayout(LayoutKind.Sequential, Size = 12)]
[NativeCppClass]
internal struct NativeRecord12
{
	private int _value;
}

/// <summary>
/// AcApDocManager, AcApDocument and AcApStatusBar are each exactly one long wide, so the field and
/// the declared size coincide and no bytes lie beyond the field.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct AcApDocManager
{
	private long _value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct AcApDocManagerReactor
{
	private long _value;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct AcApDocument
{
	private long _value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct AcApStatusBar
{
	private long _value;
}

/// <summary>
/// The four NativeRecord24 variants share size, field and attributes but remain separate types, so
/// their pointers are not interchangeable without an explicit cast.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct NativeRecord24A
{
	private long _value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct NativeRecord24B
{
	private long _value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct NativeRecord24C
{
	private long _value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct NativeRecord24D
{
	private long _value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct AcDbDatabase
{
	private long _value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct AcDbDate
{
	private long _value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct AcDbObjectId
{
	private long _value;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct AcEdXrefData
{
	private long _value;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct AcEdXrefTrayItemManager
{
	private long _value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct AcEdXrefTrayItemReactor
{
	private long _value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct AcEdXrefTrayItemState
{
	private long _value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct AcEditor
{
	private long _value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct AcEditorReactor
{
	private long _value;
}

/// <summary>
/// AcGeMatrix3d is the only double-based record marked UnsafeValueType; Size 128 reserves sixteen
/// doubles' width while the field names only the first.
/// </summary>
[NativeCppClass]
[UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size = 128)]
internal struct AcGeMatrix3d
{
	private double _value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct AcGePoint3d
{
	private double _value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct AcRxClass
{
	private long _value;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct AcRxDictionary
{
	private long _value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct AcRxEventReactor
{
	private long _value;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct AcRxObject
{
	private long _value;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct AcString
{
	private long _value;
}

/// <summary>
/// AcTrayItem is the largest record at 216 bytes, 208 of them beyond its field.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 216)]
internal struct AcTrayItem
{
	private long _value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 48)]
internal struct CAdUiPathname
{
	private long _value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 112)]
internal struct CArchive
{
	private long _value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct CDumpContext
{
	private long _value;
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct CMenu
{
	private long _value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CObject
{
	private long _value;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct CPoint
{
	private int _value;
}

[StructLayout(LayoutKind.Sequential, Size = 64)]
[NativeCppClass]
internal struct EHExceptionRecord
{
	private long _value;
}

/// <summary>
/// HICON__, HINSTANCE__, HMENU__ and HWND__ are 4 bytes each over an int field, so field and size
/// coincide; a pointer to any of them still has full pointer width.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HICON__
{
	private int _value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HINSTANCE__
{
	private int _value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HMENU__
{
	private int _value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HWND__
{
	private int _value;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct ICLRRuntimeHost
{
	private long _value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct ICorRuntimeHost
{
	private long _value;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IUnknown
{
	private long _value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct _ADSSYMBOL_ENTRY
{
	private long _value;
}

[StructLayout(LayoutKind.Sequential, Size = 56)]
[NativeCppClass]
internal struct _ARXCOMMAND_ENTRY
{
	private long _value;
}

[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct _DBX_REGISTER_OBJECT_ENTRY
{
	private long _value;
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct _EXCEPTION_POINTERS
{
	private long _value;
}

/// <summary>
/// _GUID and __s_GUID both span 16 bytes over an int field and carry UnsafeValueType, yet stay
/// distinct types.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
[UnsafeValueType]
[NativeCppClass]
internal struct _GUID
{
	private int _value;
}

/// <summary>
/// _IMAGE_DOS_HEADER alone uses a short field, so it aligns to 2; its 64 bytes are thirty-two
/// shorts' width.
/// </summary>
[UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size = 64)]
[NativeCppClass]
internal struct _IMAGE_DOS_HEADER
{
	private short _value;
}

[StructLayout(LayoutKind.Sequential, Size = 40)]
[NativeCppClass]
internal struct _RTL_CRITICAL_SECTION
{
	private long _value;
}

/// <summary>
/// UnionHolderA declares no fields and no layout attribute; it only scopes its nested Overlay,
/// which callers name as UnionHolderA.Overlay.
/// </summary>
[NativeCppClass]
internal struct UnionHolderA
{
	/// <summary>
	/// Explicit layout with Size 8 fixes Overlay at exactly one long; CLSCompliant(false) marks the
	/// public nested type as outside CLS rules.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 8)]
	[CLSCompliant(false)]
	[NativeCppClass]
	public struct Overlay
	{
		/// <summary>
		/// Explicit layout requires a FieldOffset on every instance field; any further field placed
		/// at offset 0 would share these same 8 bytes.
		/// </summary>
		[FieldOffset(0)]
		private long _value;
	}
}

/// <summary>
/// UnionHolderB repeats UnionHolderA's shape; the two Overlay types share a name but are distinct
/// because each is scoped by its holder.
/// </summary>
[NativeCppClass]
internal struct UnionHolderB
{
	[StructLayout(LayoutKind.Explicit, Size = 8)]
	[CLSCompliant(false)]
	[NativeCppClass]
	public struct Overlay
	{
		[FieldOffset(0)]
		private long _value;
	}
}

[NativeCppClass]
[UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct __s_GUID
{
	private int _value;
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct __std_exception_data
{
	private long _value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct _com_error
{
	private long _value;
}

/// <summary>
/// The _s__ records use int fields and align to 4; their sizes of 36, 20, 36 and 28 are all
/// multiples of 4.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 36)]
[UnsafeValueType]
[NativeCppClass]
internal struct _s__RTTIBaseClassDescriptor
{
	private int _value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct _s__RTTIClassHierarchyDescriptor
{
	private int _value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 36)]
internal struct _s__RTTICompleteObjectLocator2
{
	private int _value;
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct _s__ThrowInfo
{
	private int _value;
}

/// <summary>
/// NativeRecord8 matches its long field exactly at 8 bytes, so it reserves nothing beyond the
/// field.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct NativeRecord8
{
	private long _value;
}
