/*
 * Declares a managed proxy for a native material object. Its extern methods have no managed bodies
 * and run in COM through the runtime's interop layer, with extended data passed as VARIANTs and
 * the extension dictionary returned as an interface pointer, and its events reach .NET through
 * IAcadObjectEvents_Event.
 */
namespace ACADPrev64 {

    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfaces("ACADPrev64.IAcadObjectEvents\0\0")]
    [System.Runtime.InteropServices.Guid("EBCA2EF7-59D6-4E5D-B6FE-0F8AC60435F8")]
    [System.Runtime.InteropServices.ComImport()]
    public class AcadMaterialClass : ACADPrev64.IAcadMaterial, ACADPrev64.AcadMaterial, ACADPrev64.IAcadObjectEvents_Event {
        /// <summary>
        /// The DispIds from 1026 to 1141 match those on the text entity class, so late-bound code
        /// calls these members by the same numbers on either object.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1026)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetXData([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string AppName, [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object XDataType, [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object XDataValue);
        
        [System.Runtime.InteropServices.DispId(1027)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetXData([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object XDataType, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object XDataValue);
        
        [System.Runtime.InteropServices.DispId(1028)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Delete();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispId(1033)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern ACADPrev64.AcadDictionary GetExtensionDictionary();
        
        /// <summary>
        /// Erase is hidden from browsers by FHidden but remains callable here.
        /// </summary>
        [System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.InteropServices.DispId(1141)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Erase();
    }
}
