/*
 * Wraps a COM class created from its Guid; calls pass straight through and no event source is
 * declared.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ACADPrev64
{
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("B64CFC7C-4AE0-4ECD-B530-15F5FF681E99")]
    public class AcadSubEntSolidVertexClass : IAcadSubEntSolidVertex, AcadSubEntSolidVertex
    {
        /// <summary>
        /// There is no managed body; the COM object handles the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FNonBrowsable)]
        [DispId(1024)]
        public virtual extern void OnModified();
    }
}
