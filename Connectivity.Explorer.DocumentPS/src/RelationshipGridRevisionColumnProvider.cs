/*
 * Puts a read-only revision column first in the folder, list and design views of the relationship
 * grid by inserting it at index 0.
 */
using Connectivity.Explorer.Document;

namespace Connectivity.Explorer.DocumentPS
{
    public class RelationshipGridRevisionColumnProvider : IRelationshipGridProvider
    {
        #region IRelationshipGridProvider implementation

        public void CustomizeGridColumns(RelationshipGridColumns gridColumns)
        {
            ReadonlyRevisionColumn revcol = new ReadonlyRevisionColumn();
            gridColumns.FolderViewColumns.Insert(0, revcol);
            gridColumns.ListViewColumns.Insert(0, revcol);
            gridColumns.DesignViewColumns.Insert(0, revcol);
        }

        #endregion
    }
}
