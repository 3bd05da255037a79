using System.Collections.Generic;

namespace Autodesk.DataManagement.Addin.Framework.Currency
{
    public enum AssociationType
    {
        Dependency,
        Attachment
    }

    /// <summary> What a parent-to-child link carries: its kind, reference id and source tag. </summary>
    public class AssociationData
    {
        public AssociationData(AssociationType type)
        {
            Type = type;
        }

        public AssociationType Type { get; private set; }
        public string RefId { get; set; }
        public string Source { get; set; }
    }

    /// <summary> A reference from one file to another (Services.Association). </summary>
    public interface IAssociation
    {
        IFile Parent { get; }
        IFile Child { get; }
        AssociationData Data { get; }
    }

    /// <summary> A root file with the files below it (Services.FileAssociationGraph). </summary>
    public interface IFileAssociationGraph
    {
        IFile Root { get; }
        IEnumerable<IFile> Files { get; }
        IEnumerable<IAssociation> Associations { get; }
        bool Add(IAssociation ass);
        bool Remove(IAssociation ass);
        IEnumerable<IAssociation> GetChildren(IFile file);
        IEnumerable<IFile> GetParents(IFile file);
    }
}
