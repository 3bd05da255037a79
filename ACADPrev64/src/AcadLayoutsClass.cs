/*
 * Declares a runtime-callable wrapper for a COM collection object. Every method is extern with
 * InternalCall and has no managed body, so the runtime forwards each call to the underlying COM
 * object by its dispatch ID and converts arguments as each MarshalAs attribute states. Items are
 * reached by Item or by foreach through GetEnumerator.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections;
using System.Reflection;

namespace ACADPrev64
{
  /// <summary>
  /// ClassInterfaceType.None generates no class interface, so callers reach these members only
  /// through the implemented interfaces. ComImport binds the type to the COM class with this Guid.
  /// </summary>
  [ClassInterface(ClassInterfaceType.None)]
  [DefaultMember("Item")]
  [ComSourceInterfaces("ACADPrev64.IAcadObjectEvents\0\0")]
  [Guid("379E15D6-92BA-4434-B643-74B5BF94436B")]
  [ComImport]
  public class AcadLayoutsClass : AcadLayouts, IAcadLayouts, IAcadObjectEvents_Event, IEnumerable
  {
    /// <summary>
    /// Both out parameters come back as VARIANTs boxed in object, so callers must cast or unbox
    /// them before use.
    /// </summary>
    [DispId(1026)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [Out, MarshalAs(UnmanagedType.Struct)] out object XDataType, [Out, MarshalAs(UnmanagedType.Struct)] out object XDataValue);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1027)]
    public virtual extern void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);

    [DispId(1028)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Delete();

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1033)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern AcadDictionary GetExtensionDictionary();

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1141)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    public virtual extern void Erase();

    /// <summary>
    /// DispId 0 is the COM default member and matches DefaultMember("Item"). Index travels as a
    /// VARIANT, so the COM object, not this wrapper, decides which index types it accepts.
    /// </summary>
    [DispId(0)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern AcadLayout Item([In, MarshalAs(UnmanagedType.Struct)] object Index);

    /// <summary>
    /// DispId -4 is the standard new-enum ID. The custom marshaler wraps the returned enumerator as
    /// an IEnumerator, which is what lets foreach walk the collection.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(-4)]
    [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    public virtual extern IEnumerator GetEnumerator();

    /// <summary>
    /// A failing HRESULT from the COM call is thrown as an exception, not returned as null.
    /// </summary>
    [DispId(2)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern AcadLayout Add([In, MarshalAs(UnmanagedType.BStr)] string Name);
  }
}
