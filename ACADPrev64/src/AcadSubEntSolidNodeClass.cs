/*
 * Exposes a COM class to .NET only through its interfaces, because ClassInterfaceType.None
 * generates no class interface.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ACADPrev64
{
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("496C8F4B-DEB2-40E5-8225-4EED2E236CC2")]
    public class AcadSubEntSolidNodeClass : IAcadSubEntSolidNode, AcadSubEntSolidNode
    {
        /// <summary>
        /// The call goes to the COM object as dispatch id 1024.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FNonBrowsable)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1024)]
        public virtual extern void OnModified();
    }
}
