/*
 * Wraps a creatable COM coclass with three members: one copies a set of objects, and two return an
 * object as IDispatch, from a string or from a 64-bit id.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ACADPrev64
{

  [TypeLibType(TypeLibTypeFlags.FCanCreate)]
  [ComImport]
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("4AFF1852-A87E-44D7-8AD6-9E26553F921D")]
  public class AcadDatabaseClass : IAcadDatabase, AcadDatabase
  {
    /// <summary>
    /// Omitted optional arguments are sent as Missing; IdPairs is in/out, so the COM side can write
    /// back into the caller's variable.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Struct)]
    [DispId(4)]
    public virtual extern object CopyObjects([In][MarshalAs(UnmanagedType.Struct)] object Objects, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Owner, [Optional][In][Out][MarshalAs(UnmanagedType.Struct)] ref object IdPairs);


    [DispId(18)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    public virtual extern object HandleToObject([In][MarshalAs(UnmanagedType.BStr)] string Handle);

    /// <summary>
    /// The LONG_PTR alias crosses as a 64-bit long.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    [DispId(19)]
    public virtual extern object ObjectIdToObject([In][ComAliasName("ACADPrev64.LONG_PTR")] long ObjectID);
  }
}
