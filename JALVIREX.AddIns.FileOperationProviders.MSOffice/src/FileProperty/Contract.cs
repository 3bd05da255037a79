/*
 * Declares COM interop types for property set storage: bit flags that can be combined, with
 * Default meaning none set, and the IPropertySetStorage interface bound to its interface ID.
 */
using System;
using System.Runtime.InteropServices;

namespace JALVIREX.AddIns.FileOperationProviders.MSOffice.FileProperty
{
    [Flags]
    public enum Flags
    {
        Default = 0x00,
        NonSimple = 0x01,
        ANSI = 0x02,
        UnBuffered = 0x04
    }

    [ComImport, Guid("0000013A-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IPropertySetStorage
    {
        /// <summary>
        /// Method order must follow the native interface's slots, because an IUnknown-based import
        /// calls methods by position; PropertyStorage compares Create's int result with zero.
        /// </summary>
        int Create([In, MarshalAs(UnmanagedType.Struct)] ref Guid rfmtid,
                   [In, MarshalAs(UnmanagedType.Struct)] ref Guid pclsid, [In] uint grfFlags, [In] uint grfMode, [MarshalAs(UnmanagedType.Interface)] out IPropertyStorage propStg);
        int Open([In, MarshalAs(UnmanagedType.Struct)] ref Guid rfmtid,
                   [In] Modes grfMode, [MarshalAs(UnmanagedType.Interface)] out IPropertyStorage ipropSetStg);
        void Delete([In] ref Guid rfmtid);
        int Enum([In,Out,MarshalAs(UnmanagedType.Interface)] ref IEnumSTATPROPSETSTG propEnum);
    }
}
