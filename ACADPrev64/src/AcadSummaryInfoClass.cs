/*
 * Reads and edits a COM object's list of custom key/value entries. NumCustomInfo gives the count,
 * so callers can walk the entries by index; an entry can also be reached by its key, overwritten,
 * appended with AddCustomInfo or removed. Every call goes straight to the COM object, and strings
 * cross as BSTRs.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ACADPrev64
{
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("5DDC42FB-DDDB-4BEE-8839-9B4189877829")]
    public class AcadSummaryInfoClass : IAcadSummaryInfo, AcadSummaryInfo
    {
        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int NumCustomInfo();

        /// <summary>
        /// Both halves of an entry come back as out BSTRs, which the marshaller copies into managed
        /// strings; Index passes through without any range check in managed code.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        public virtual extern void GetCustomByIndex([In] int Index, [MarshalAs(UnmanagedType.BStr)] out string pKey, [MarshalAs(UnmanagedType.BStr)] out string pValue);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        public virtual extern void GetCustomByKey([MarshalAs(UnmanagedType.BStr)] [In] string key, [MarshalAs(UnmanagedType.BStr)] out string pValue);

        /// <summary>
        /// Unlike SetCustomByKey, this carries a key as well as a value for the entry chosen by
        /// Index.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(12)]
        public virtual extern void SetCustomByIndex([In] int Index, [MarshalAs(UnmanagedType.BStr)] [In] string key, [MarshalAs(UnmanagedType.BStr)] [In] string Value);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(13)]
        public virtual extern void SetCustomByKey([In] [MarshalAs(UnmanagedType.BStr)] string key, [In] [MarshalAs(UnmanagedType.BStr)] string Value);

        [DispId(14)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddCustomInfo([In] [MarshalAs(UnmanagedType.BStr)] string key, [In] [MarshalAs(UnmanagedType.BStr)] string Value);

        [DispId(15)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RemoveCustomByIndex([In] int Index);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(16)]
        public virtual extern void RemoveCustomByKey([In] [MarshalAs(UnmanagedType.BStr)] string key);
    }
}
