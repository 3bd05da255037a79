/*
 * Wraps a COM collection of user coordinate systems and forwards every call to the COM server. It
 * carries the same extended-data, dictionary, removal and event members as a single object. It
 * adds the collection trio: Item as the default member for lookup, GetEnumerator for foreach, and
 * Add to create a named entry from three points.
 */
namespace ACADPrev64
{
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System.Reflection;
    using System.Collections;
    
    [System.Runtime.InteropServices.GuidAttribute("F0491DD1-27C5-4A66-A9F7-1EF8340CE311")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("ACADPrev64.IAcadObjectEvents\0\0")]
    [DefaultMember("Item")]
    [ComImport()]
    public partial class AcadUCSsClass : IAcadUCSs, AcadUCSs, IAcadObjectEvents_Event, IEnumerable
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
        /// DispId 0 marks the default member and matches DefaultMember("Item"), so default-member
        /// access resolves to this lookup. Index is passed as a VARIANT.
        /// </summary>
        [DispId(0)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AcadUCS Item([MarshalAs(UnmanagedType.Struct)] [In()] object Index);
        
        /// <summary>
        /// DispId -4 is the enumerator slot. The custom marshaler turns the server's IEnumVARIANT
        /// into an IEnumerator that foreach can use.
        /// </summary>
        [TypeLibFunc(((TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)))]
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler," +
            " CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d5" +
            "0a3a")]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
        
        /// <summary>
        /// The origin and the two axis points are VARIANTs that the COM server interprets. The new
        /// entry is returned as an AcadUCS interface, and a name or geometry the server rejects
        /// surfaces as an exception from the call.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AcadUCS Add([MarshalAs(UnmanagedType.Struct)] [In()] object Origin, [MarshalAs(UnmanagedType.Struct)] [In()] object XAxisPoint, [MarshalAs(UnmanagedType.Struct)] [In()] object YAxisPoint, [MarshalAs(UnmanagedType.BStr)] [In()] string Name);
    }
}
