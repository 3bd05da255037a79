/*
 * Wraps a COM collection coclass so that managed code can index it, enumerate it and add to it,
 * next to the same extended-data, deletion and dictionary members the entity wrappers carry. Item
 * has DispId 0 and is named by DefaultMember, so it acts as the default member. GetEnumerator has
 * DispId -4 and a custom marshaler that turns the COM enumerator into a .NET IEnumerator, and this
 * lets foreach run through the IEnumerable implementation.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ACADPrev64
{
  [ComImport]
  [ComSourceInterfaces("ACADPrev64.IAcadObjectEvents\0\0")]
  [DefaultMember("Item")]
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("08B1F0C3-7649-4EA6-A026-641D1AA48DB7")]
  public class AcadBlocksClass : IAcadBlocks, AcadBlocks, IAcadObjectEvents_Event, IEnumerable
  {

    [DispId(1026)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void GetXData([In][MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);

    [DispId(1027)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void SetXData([In][MarshalAs(UnmanagedType.Struct)] object XDataType, [In][MarshalAs(UnmanagedType.Struct)] object XDataValue);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1028)]
    public virtual extern void Delete();

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1033)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern AcadDictionary GetExtensionDictionary();

    [DispId(1141)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    public virtual extern void Erase();

    /// <summary>
    /// Index crosses as a VARIANT, so the COM side decides which kinds of key it accepts and what
    /// happens on one it does not recognize.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern AcadBlock Item([In][MarshalAs(UnmanagedType.Struct)] object Index);

    /// <summary>
    /// The custom marshaler wraps the returned IEnumVARIANT, so each element arrives as object;
    /// FRestricted keeps the member out of scripting views.
    /// </summary>
    [DispId(-4)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
    public virtual extern IEnumerator GetEnumerator();

    [DispId(2)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern AcadBlock Add([In][MarshalAs(UnmanagedType.Struct)] object InsertionPoint, [In][MarshalAs(UnmanagedType.BStr)] string Name);
  }
}
