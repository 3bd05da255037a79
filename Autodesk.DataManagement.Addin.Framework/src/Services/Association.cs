/*
 * Pairs a parent file with a child file and an AssociationData record whose properties are set
 * only in the constructor; that record is built from the given type, which defaults to Dependency,
 * and holds the reference id and the optional source.
 */
using Autodesk.DataManagement.Addin.Framework.Currency;
namespace Autodesk.DataManagement.Addin.Framework.Services
{
    public class Association : IAssociation
    {
        public Association(IFile parent, IFile child, string refId, string source = null, AssociationType type = AssociationType.Dependency)
        {
            Parent = parent;
            Child = child;
            Data = new AssociationData(type);
            Data.RefId = refId;
            Data.Source = source;
        }
        public IFile Parent { get; private set; }
        public IFile Child { get; private set; }
        public AssociationData Data { get; private set; }
    }
}
