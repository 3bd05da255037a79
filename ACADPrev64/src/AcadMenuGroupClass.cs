/*
 * Declares a managed proxy for a native menu group whose unload and save calls run in COM; Save
 * takes only an AcMenuFileType value, while SaveAs also sends a file name as a BSTR.
 */
namespace ACADPrev64 {

    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.Guid("8075E929-1FF1-4D5D-BD6B-6FE3B849F906")]
    [System.Runtime.InteropServices.ComImport()]
    public class AcadMenuGroupClass : ACADPrev64.IAcadMenuGroup, ACADPrev64.AcadMenuGroup {
        /// <summary>
        /// These DispIds must match the type library exactly, or late-bound calls reach the wrong
        /// member or none.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743815)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Unload();
        
        /// <summary>
        /// The enum passes by value as its underlying integer.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743816)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Save([System.Runtime.InteropServices.In()] ACADPrev64.AcMenuFileType MenuFileType);
        
        [System.Runtime.InteropServices.DispId(1610743817)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SaveAs([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string MenuFileName, [System.Runtime.InteropServices.In()] ACADPrev64.AcMenuFileType MenuFileType);
    }
}
