using System;
using System.Runtime.InteropServices;

namespace JALVIREX.AddIns.FileOperationProviders.MSOffice.FileProperty
{
    // For manipulate storage object, Storage need to be release or open in single thread mode.

    public static class PropertyStorageUtils
    {
        /// <summary>
        /// Same value as the ComImport Guid on IPropertySetStorage. It is a static field so it can
        /// be passed by ref to StgOpenStorageEx.
        /// </summary>
        public static Guid IID_IPropertySetStorage = new Guid(0x0000013A, 0x0000, 0x0000, 0xC0, 0x00, 0x00, 0x00,
                                                               0x00, 0x00, 0x00, 0x46);

        // Method to retrieve an IPropertySetStorage interface, given a full filename path.
        internal static IPropertySetStorage GetPropertySetStorage(string fullFilePath)
        {
            object result;
            // Opens read-write and exclusive. The call fails while any other handle has the file
            // open, and the file stays locked until the caller releases the storage.
            int hr = NativeMethods.StgOpenStorageEx(fullFilePath,
                                         (Modes.STGM_READWRITE | Modes.STGM_SHARE_EXCLUSIVE),
                                         STGFMT.STGFMT_ANY,
                                         0,
                                         System.IntPtr.Zero,
                                         System.IntPtr.Zero,
                                         ref IID_IPropertySetStorage,
                                         out result);
            // Failure HRESULTs become exceptions here; GetPropertySetStorage's caller turns them
            // into a Cancel result.
            if (hr != 0)
            {
                Marshal.ThrowExceptionForHR(hr);
            }
            return result as IPropertySetStorage;
        }

        /// <summary>
        /// Accepts null so callers can release without checking.
        /// </summary>
        internal static void ReleasePropertySetStorage(IPropertySetStorage iPropSetStg)
        {
            if (iPropSetStg != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(iPropSetStg);
            }
        }

        internal static bool IsCompoundFile(string fullFilePath)
        {
            // Zero means the file is structured storage. Every other result, including errors such
            // as a missing file, counts as not compound.
            return (NativeMethods.StgIsStorageFile(fullFilePath) == 0);
        }

        static class NativeMethods
        {
            // The following method is used to retrieve a pointer to an IPropertySetStorage interface.
            // Use this method on Windows Compound File structured storage type files.
            [DllImport("ole32.dll")]
            internal static extern int StgOpenStorageEx(
                [MarshalAs(UnmanagedType.LPWStr)] string pwcsName,
                Modes grfMode,
                STGFMT stgfmt,
                int grfAttrs,
                System.IntPtr stgOptions,
                System.IntPtr reserved2,
                [MarshalAs(UnmanagedType.Struct)] ref Guid riid,
                [MarshalAs(UnmanagedType.Interface)] out object iPropSetStg);

            [DllImport("ole32.dll")]
            internal static extern int StgIsStorageFile(
                [MarshalAs(UnmanagedType.LPWStr)] string fileName
                );
        }
    }
}
