/*
 * Gives .NET a COM class whose instances come from the Guid and raise events through
 * IAcadObjectEvents_Event.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ACADPrev64
{
    [ComImport]
    [Guid("F1DA93A7-C0FC-4350-9EF0-06B30CC4A8E0")]
    [ComSourceInterfaces("ACADPrev64.IAcadObjectEvents\0\0")]
    [ClassInterface(ClassInterfaceType.None)]
    public class AcadSubDMeshVertexClass : IAcadSubDMeshVertex, AcadSubDMeshVertex, IAcadObjectEvents_Event
    {
        /// <summary>
        /// There is no managed body, so the runtime routes the call to COM as dispatch id 1024.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FNonBrowsable)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1024)]
        public virtual extern void OnModified();
    }
}
