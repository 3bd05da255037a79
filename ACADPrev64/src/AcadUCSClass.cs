/*
 * Wraps a COM user coordinate system object and forwards each call to the COM server. It shares
 * the extended-data, dictionary and removal members of the trace wrapper and adds GetUCSMatrix.
 * Its events are exposed through IAcadObjectEvents_Event.
 */
namespace ACADPrev64
{
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    [System.Runtime.InteropServices.GuidAttribute("5B85EBF4-7548-40D3-84F5-8A63830F1689")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("ACADPrev64.IAcadObjectEvents\0\0")]
    [ComImport()]
    public partial class AcadUCSClass : IAcadUCS, AcadUCS, IAcadObjectEvents_Event
    {
        [DispId(1026)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetXData([MarshalAs(UnmanagedType.BStr)] [In()] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        
        [DispId(1027)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetXData([MarshalAs(UnmanagedType.Struct)] [In()] object XDataType, [MarshalAs(UnmanagedType.Struct)] [In()] object XDataValue);
        
        [DispId(1028)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Delete();
        
        [DispId(1033)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AcadDictionary GetExtensionDictionary();
        
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(1141)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Erase();
        
        /// <summary>
        /// The matrix arrives as a single VARIANT that the caller must unpack. DispId 5 lies
        /// outside the 1026–1141 range used by the shared members.
        /// </summary>
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetUCSMatrix();
    }
}
