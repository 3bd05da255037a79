/*
 * Wraps a COM linetype object with only the shared object-level members: extended data, deletion,
 * extension dictionary and a hidden Erase. Each is an extern call forwarded by dispatch ID. Unlike
 * the line and leader wrappers, it declares none of the entity members such as Move or Copy.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ACADPrev64
{
  [Guid("3B284FB8-D186-4180-894E-F0476932C326")]
  [ComSourceInterfaces("ACADPrev64.IAcadObjectEvents\0\0")]
  [ClassInterface(ClassInterfaceType.None)]
  [ComImport]
  public class AcadLineTypeClass : AcadLineType, IAcadLineType, IAcadObjectEvents_Event
  {
    [DispId(1026)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [Out, MarshalAs(UnmanagedType.Struct)] out object XDataType, [Out, MarshalAs(UnmanagedType.Struct)] out object XDataValue);

    [DispId(1027)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);

    /// <summary>
    /// A failing HRESULT from the COM object is thrown as a COMException, so callers get an
    /// exception rather than a status value.
    /// </summary>
    [DispId(1028)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Delete();

    [DispId(1033)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern AcadDictionary GetExtensionDictionary();

    [DispId(1141)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    public virtual extern void Erase();
  }
}
