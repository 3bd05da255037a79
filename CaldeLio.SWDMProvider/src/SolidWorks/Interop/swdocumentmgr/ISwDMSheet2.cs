/*
 * Declares the Document Manager COM interface for a drawing sheet, exposing its name and a preview
 * image. Calls go through vtable slots in declaration order, so members must not be reordered.
 */
namespace SolidWorks.Interop.swdocumentmgr
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;

  [ComImport, Guid("9ab963c8-0b38-4559-9dac-6d6040f12be8"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [TypeIdentifier]
  public interface ISwDMSheet2 : ISwDMSheet
  {
    [DispId(1)]
    string Name { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

    /// <summary>
    /// The image bytes come back as a VARIANT object, while success or failure arrives separately
    /// through the SwDmPreviewError out value.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Struct)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    object GetPreviewPNGBitmapBytes(out SwDmPreviewError result);
  }
}
