/*
 * Declares a COM interface that managed code uses to drive a native plot document object; every
 * call goes to that native object by the listed DispIds, and nothing here runs managed logic.
 * Marshaling attributes turn .NET strings and streams into BSTRs and COM interfaces and back.
 */
namespace Interop.ECompositeViewer {
    /// <summary>
    /// With no InterfaceType attribute the interface defaults to dual, so the order of the
    /// declarations below must match the native vtable; reordering or inserting members would call
    /// the wrong native methods.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("53BE6CEA-C401-48BE-891A-C294A38D37F5")]
    [System.Runtime.InteropServices.TypeLibType(((short)(4160)))]
    public interface IAdEPlotDocument {
        
        /// <summary>
        /// The runtime turns a failing HRESULT into a managed exception here, because PreserveSig
        /// is not set.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(100)]
        void LoadFile([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrFilename, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrPassword);
        
        /// <summary>
        /// The length is a signed int, so a document longer than int.MaxValue bytes cannot be
        /// described.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(101)]
        void LoadStream([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] System.Runtime.InteropServices.ComTypes.IStream pStream, [System.Runtime.InteropServices.In()] int ulDocumentLength, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrPassword);
        
        /// <summary>
        /// The runtime converts the returned BSTR into a managed string and frees the native copy.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(102)]
        void MaterializeFile([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrZipFilePath, [System.Runtime.InteropServices.Out(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string pbstrLocalFile);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(103)]
        void Stop([System.Runtime.InteropServices.In()] uint nDwfResultCode);
        
        /// <summary>
        /// The stream comes back as a plain IUnknown object, so the caller must cast it to whatever
        /// interface it needs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(104)]
        void StreamFile([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrZipFilePath, [System.Runtime.InteropServices.Out(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] out object ppStream);
    }
}
