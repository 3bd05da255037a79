/*
 * Pairs a file version row with the item-to-file association it was reached through, so one file
 * version can show once per association. Equality and hashing combine the base file-version
 * identity with the association.
 */
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Document;
using Connectivity.Services.Item;
using Connectivity.Application.VaultBase;

namespace Connectivity.Explorer.Item
{
    public class FileAssociationExplorerObject : FileVersionExplorerObject
    {

        public FileAssociationExplorerObject(FileAssociation fileAssoc, FileVersionExplorerObject fileVersion)
            : base(fileVersion.FileVersion)
        {
            this.FileAssociation = fileAssoc;
        }

        public FileAssociation FileAssociation { get; private set; }

        /// <summary>
        /// Equal only when the other object is also an association row, the base file-version
        /// comparison passes and the associations match; two null associations count as equal, one
        /// null against one set does not.
        /// </summary>
        public override bool Equals(object obj)
        {
            FileAssociationExplorerObject other = obj as FileAssociationExplorerObject;
            if (other == null)
                return false;

            bool result = base.Equals(obj);

            if (!result)
                return false;

            if (FileAssociation == null && other.FileAssociation == null)
                return true;

            if (FileAssociation != null && other.FileAssociation == null)
                return false;

            if (FileAssociation == null && other.FileAssociation != null)
                return false;

            return FileAssociation.Equals(other.FileAssociation);
        }

        /// <summary>
        /// Matches Equals: a null association falls back to the base hash, otherwise the base and
        /// association hashes are combined with XOR.
        /// </summary>
        public override int GetHashCode()
        {
            if (FileAssociation == null)
                return base.GetHashCode();

            return base.GetHashCode() ^
                FileAssociation.GetHashCode();
        }

    }

    internal class FileAssociationExplorerObjectType : IExplorerObjectType
    {
        public override System.Type Type
        {
            get { return typeof(FileAssociationExplorerObject); }
        }
    }
}
