/*
 * Wraps a COM class without ComSourceInterfaces, so this type offers no events to subscribe to.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ACADPrev64
{
    [ComImport]
    [Guid("1D600DF1-C0D4-44F1-914B-CDFAC06AC82B")]
    [ClassInterface(ClassInterfaceType.None)]
    public class AcadSubEntSolidEdgeClass : IAcadSubEntSolidEdge, AcadSubEntSolidEdge
    {
        /// <summary>
        /// The call goes to COM as id 1024 and is hidden from browsers.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FNonBrowsable)]
        [DispId(1024)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void OnModified();
    }
}
