/*
 * Declares the Document Manager COM interface for reading a table: row and column counts, then
 * cell text, column type and row component by index. Calls follow vtable slots in declaration
 * order.
 */
namespace SolidWorks.Interop.swdocumentmgr
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;

  [ComImport, Guid("6c62e9de-5bbe-473f-93db-77a937db78a2"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [TypeIdentifier]
  public interface ISwDMTable
  {
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    int GetColumnCount();

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    int GetRowCount();

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    SwDmColumnType GetColumnType([In] int ColumnIndex);

    /// <summary>
    /// The text comes back through the out BSTR, while the return value reports whether the read
    /// failed or is unsupported.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    SwDmTableError GetCellText([In] int RowIndex, [In] int ColumnIndex, [MarshalAs(UnmanagedType.BStr)] out string CellTextOut);

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    SwDmTableError GetComponentRep([In] int RowIndex, [MarshalAs(UnmanagedType.BStr)] out string ComponentRep);
  }
}
