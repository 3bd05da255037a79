using System.Collections.Generic;

namespace Connectivity.Explorer.Document
{
    /// <summary>The extra columns of a file relationship grid, for each of its three views.</summary>
    public class RelationshipGridColumns
    {
        public RelationshipGridColumns()
        {
            DesignViewColumns = new List<RelationshipGridColumn>();
            FolderViewColumns = new List<RelationshipGridColumn>();
            ListViewColumns = new List<RelationshipGridColumn>();
        }

        public List<RelationshipGridColumn> DesignViewColumns { get; private set; }
        public List<RelationshipGridColumn> FolderViewColumns { get; private set; }
        public List<RelationshipGridColumn> ListViewColumns { get; private set; }
    }

    /// <summary>Adds an application's columns to the relationship grids the explorer shows.</summary>
    public interface IRelationshipGridProvider
    {
        void CustomizeGridColumns(RelationshipGridColumns gridColumns);
    }
}
