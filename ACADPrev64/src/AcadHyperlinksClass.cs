/*
 * Wraps a COM collection of hyperlinks that can be indexed through Item, its DispId 0 default
 * member, enumerated with foreach and extended with Add. The runtime forwards each call to the COM
 * object.
 */
namespace ACADPrev64
{
  using System;
  using System.Collections;
  using System.Reflection;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;

  [Guid("457BCF6D-BFD4-400E-932E-890C6D3DD01B"), ClassInterface(ClassInterfaceType.None), DefaultMember("Item"), ComImport]
  public class AcadHyperlinksClass : IAcadHyperlinks, AcadHyperlinks, IEnumerable
  {
    // Methods
    [DispId(0), MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern AcadHyperlink Item([In] int Index);
    /// <summary>
    /// DispId -4 is the standard new-enumerator ID, and the custom marshaler turns the COM
    /// IEnumVARIANT into an IEnumerator for foreach.
    /// </summary>
    [DispId(-4), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted))]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    public virtual extern IEnumerator GetEnumerator();
    /// <summary>
    /// Description and NamedLocation are Optional, so callers may omit them, and a missing-value
    /// VARIANT is sent instead.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern AcadHyperlink Add([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Description, [In, Optional, MarshalAs(UnmanagedType.Struct)] object NamedLocation);
  }
}
