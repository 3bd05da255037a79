/*
 * Appends a read-only revision column and then a read-only lifecycle state column to the end of
 * the folder, list and design views of the relationship grid.
 */
using Connectivity.Explorer.Document;

namespace Connectivity.Explorer.DocumentPS
{
    public class RelationshipGridRevisionAndLifecycleColumnProvider : IRelationshipGridProvider
    {
        #region IRelationshipGridProvider implementation

        public void CustomizeGridColumns(RelationshipGridColumns gridColumns)
        {
            // Revision
            ReadonlyRevisionColumn revcol = new ReadonlyRevisionColumn();
            // One column instance is shared by all three views rather than a separate one per
            // view.
            gridColumns.FolderViewColumns.Add(revcol);
            gridColumns.ListViewColumns.Add(revcol);
            gridColumns.DesignViewColumns.Add(revcol);

            // Release
            ReadonlyLifecycleStateColumn lifeStateCol = new ReadonlyLifecycleStateColumn();
            gridColumns.FolderViewColumns.Add(lifeStateCol);
            gridColumns.ListViewColumns.Add(lifeStateCol);
            gridColumns.DesignViewColumns.Add(lifeStateCol);
        }

        #endregion
    }
}
