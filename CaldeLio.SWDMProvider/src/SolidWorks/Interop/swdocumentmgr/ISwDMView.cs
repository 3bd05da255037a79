/*
 * Declares the Document Manager COM interface for a drawing view, exposing its name and the
 * document and configuration it references as read-write strings. As an IUnknown interface, calls
 * go through vtable slots in declaration order, so reordering the properties would call the wrong
 * accessor.
 */
namespace SolidWorks.Interop.swdocumentmgr
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;

  [ComImport, Guid("a24b4c87-4f8a-430f-8539-e0eadfe15bfa"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [TypeIdentifier]
  public interface ISwDMView
  {
    /// <summary>
    /// Both accessors marshal the string as a COM BSTR, and the setter's value is passed inward
    /// only.
    /// </summary>
    [DispId(1)]
    string Name { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

    [DispId(2)]
    string ReferencedDocument { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

    [DispId(3)]
    string ReferencedConfiguration { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

  }
}
