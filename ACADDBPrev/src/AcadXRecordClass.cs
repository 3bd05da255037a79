/*
 * Binds a COM record class to .NET. Besides the shared XData, Delete, extension dictionary and
 * Erase members, it reads and writes its own record data through GetXRecordData and
 * SetXRecordData. In both calls the data crosses as a type VARIANT paired with a value VARIANT.
 */
namespace ACADDBPrev
{
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// IAcadObjectEvents_Event handlers bind at run time to the event interface named in
    /// ComSourceInterfaces.
    /// </summary>
    [ComImport, Guid("d405f96f-c9db-46fd-9900-d9d1bb0d1f03"), ComSourceInterfaces("ACADDBPrev.IAcadObjectEvents\0\0"), ClassInterface(ClassInterfaceType.None)]
    public class AcadXRecordClass : IAcadXRecord, AcadXRecord, IAcadObjectEvents_Event
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x402)]
        public virtual extern void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [Out, MarshalAs(UnmanagedType.Struct)] out object XDataType, [Out, MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x403)]
        public virtual extern void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x404)]
        public virtual extern void Delete();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x409)] [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AcadDictionary GetExtensionDictionary();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x475), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void Erase();
        /// <summary>
        /// Both arguments are out VARIANTs that the COM call fills. SetXRecordData takes the same
        /// type and value pair as input.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        public virtual extern void GetXRecordData([Out, MarshalAs(UnmanagedType.Struct)] out object XRecordDataType, [Out, MarshalAs(UnmanagedType.Struct)] out object XRecordDataValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        public virtual extern void SetXRecordData([In, MarshalAs(UnmanagedType.Struct)] object XRecordDataType, [In, MarshalAs(UnmanagedType.Struct)] object XRecordDataValue);
    }
}
