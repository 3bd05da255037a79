/*
 * Wraps a COM class created from its Guid; it declares no event source, so it has calls only.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ACADPrev64
{
    [ComImport]
    [Guid("A6EAD076-9A07-4D60-B04B-B3F1583D5E08")]
    [ClassInterface(ClassInterfaceType.None)]
    public class AcadSubEntSolidFaceClass : IAcadSubEntSolidFace, AcadSubEntSolidFace
    {
        /// <summary>
        /// The runtime forwards this COM call under dispatch id 1024.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FNonBrowsable)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1024)]
        public virtual extern void OnModified();
    }
}
