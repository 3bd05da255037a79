using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace JALVIREX.AddIns.FileOperationProviders.MSOffice.FileProperty
{
    /// <summary>
    /// Flags enum, but STGM_DIRECT and STGM_READ are both zero, so a value cannot be tested for
    /// them with HasFlag; check the access and share bits by mask instead.
    /// </summary>
    [Flags()]
    enum Modes : int
    {
        STGM_DIRECT = 0x00000000,
        STGM_TRANSACTED = 0x00010000,
        STGM_READ = 0x00000000,
        STGM_WRITE = 0x00000001,
        STGM_READWRITE = 0x00000002,
        STGM_SHARE_DENY_NONE = 0x00000040,
        /// <summary>
        /// Share modes are a field rather than independent bits: DENY_READ (0x30) includes the bits
        /// of DENY_WRITE (0x20) and EXCLUSIVE (0x10).
        /// </summary>
        STGM_SHARE_DENY_READ = 0x00000030,
        STGM_SHARE_DENY_WRITE = 0x00000020,
        STGM_SHARE_EXCLUSIVE = 0x00000010
    }

    /// <summary>
    /// Declared as long, so its size differs from a 32-bit ulKind field; cast before placing it in
    /// a native PROPSPEC.
    /// </summary>
    enum PRPSPEC : long
    {
        PRSPEC_LPWSTR = 0,
        PRSPEC_PROPID = 1,
        /// <summary>
        /// Fits only because the underlying type is long; with int this constant would not compile
        /// without unchecked.
        /// </summary>
        PRSPEC_INVALID = 0xFFFFFFFF
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct StatPropStg
    {
        /// <summary>
        /// Marshalled as a native wide-string pointer, so the struct is not blittable and copies
        /// the name on marshalling.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string lpwstrName;

        public int propid;

        public ushort vt;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct StatPropSetStg
    {
        /// <summary>
        /// FMTID for this property set.
        /// </summary>
        public Guid FmtId;

        /// <summary>
        /// Not used, SHOULD be 0
        /// </summary>
        public Guid ClsID;

        /// <summary>
        /// Property set flags
        /// </summary>
        public Flags Flags;

        /// <summary>
        /// Last modification FILETIME
        /// </summary>
        public Int64 mtime;

        /// <summary>
        /// Creation FILETIME
        /// </summary>
        public Int64 ctime;
        /// <summary>
        /// Last access FILETIME
        /// </summary>
        public Int64 atime;
    }

    enum STGFMT : int
    {
        STGFMT_STORAGE = 0,

        /// <summary>
        /// Indicates that the storage should not be stored in a Compound File format structured storage file.
        /// 
        /// Currently, there are no supported implementations of IPropertyStorage that provide access to property data stored in other file formats.
        /// </summary>
        STGFMT_FILE = 3,
        /// <summary>
        /// Indicates that the storage should not specify the storage format.  IPropertyStorage will use the storage format of the underlying storage.
        /// 
        /// Currently, the only supported format for IPropertyStorage is Compound File format structured storage.
        /// </summary>
        STGFMT_ANY = 4,

        STGFMT_DOCFILE = 5

    }

    /// <summary>
    /// Property IDs of the summary information property set; values start at 2.
    /// </summary>
    enum PIDSI : long
    {
        Title = 2,
        Subject = 3,
        Author = 4,
        Keywords = 5,
        Comments = 6,
        Template = 7,
        LastAuthor = 8,
        RevisionNumber = 9,
        EditTime = 10,
        Lastprinted = 11,
        Created = 12,
        LastSaved = 13,
        PageCount = 14,
        WordCount = 15,
        CharCount = 16,
        Thumbnail = 17,
        AppName = 18,
        DocSecurity = 19
    }
}
