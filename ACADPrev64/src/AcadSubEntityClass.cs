/*
 * Declares a COM class wrapper whose only member forwards to the COM object, with no event source.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ACADPrev64
{
    [ComImport]
    [Guid("6396720F-AD15-4142-A3D2-FBDEB88DDE0F")]
    [ClassInterface(ClassInterfaceType.None)]
    public class AcadSubEntityClass : IAcadSubEntity, AcadSubEntity
    {
        /// <summary>
        /// Uses dispatch id 1024 and is hidden from object browsers.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FNonBrowsable)]
        [DispId(1024)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void OnModified();
    }
}
