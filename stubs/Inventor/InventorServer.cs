// Stand-in for the host's COM API interop (namespace Inventor): the Inventor server (the host without
// a window, which job handlers drive), closing its documents, and a part's mass properties and bodies,
// declared for the duplicate-search feature extractor (044); the plain host's parts have no bodies
// (see Host/HostPartDocument.cs).
using System.Collections;

namespace Inventor
{
    public partial interface InventorServer
    {
        Documents Documents { get; }
    }

    public partial interface Documents
    {
        /// <summary>Closes the open documents without saving; UnreferencedOnly keeps those others reference.</summary>
        void CloseAll(bool UnreferencedOnly = false);
    }

    public partial interface PartComponentDefinition
    {
        MassProperties MassProperties { get; }
        SurfaceBodies SurfaceBodies { get; }
    }

    public interface MassProperties
    {
        double Area { get; }
        double Volume { get; }
        void PrincipalMomentsOfInertia(out double I1, out double I2, out double I3);
    }

    public interface SurfaceBodies : IEnumerable
    {
    }

    public interface SurfaceBody
    {
        bool IsSolid { get; }
        bool Visible { get; }
    }
}
