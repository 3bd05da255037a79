/*
 * Exposes a COM collection of toolbars, with each call forwarded to the COM server. Item, the
 * default member at DispId 0, looks up a toolbar by a VARIANT index. GetEnumerator walks the
 * collection, and Add creates a named toolbar.
 */
namespace ACADPrev64
{
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System.Reflection;
    using System.Collections;
    
    [System.Runtime.InteropServices.GuidAttribute("196DBEDE-B2D9-466C-86BF-AB955F3DEFB3")]
    [ClassInterface(ClassInterfaceType.None)]
    [DefaultMember("Item")]
    [ComImport()]
    public class AcadToolbarsClass : IAcadToolbars, AcadToolbars, IEnumerable
    {
        /// <summary>
        /// Index is marshaled as a VARIANT, so any key type the COM side accepts can be passed. A
        /// lookup the server rejects comes back as an exception from the call.
        /// </summary>
        [DispId(0)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AcadToolbar Item([MarshalAs(UnmanagedType.Struct)] [In()] object Index);
        
        [TypeLibFunc(((TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)))]
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler," +
            " CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d5" +
            "0a3a")]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
        
        [DispId(1610743815)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AcadToolbar Add([MarshalAs(UnmanagedType.BStr)] [In()] string ToolbarName);
    }
}
