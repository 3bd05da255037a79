// Stand-in for more of DevExpress.XtraTreeList: appending a node with its images, and walking the
// list's appearances (to set their fonts).
using System.Collections;
using System.Collections.Generic;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public partial class TreeList
    {
        /// <summary> Appends a node under the node with parentNodeId (-1: a root node) with its image indexes. </summary>
        public TreeListNode AppendNode(object nodeData, int parentNodeId, int imageIndex, int selectImageIndex, int stateImageIndex)
        {
            TreeListNode node = AppendNode(nodeData, parentNodeId);
            node.ImageIndex = imageIndex;
            node.SelectImageIndex = selectImageIndex;
            node.StateImageIndex = stateImageIndex;
            return node;
        }
    }

    public partial class TreeListAppearanceCollection : IEnumerable<AppearanceObject>
    {
        public IEnumerator<AppearanceObject> GetEnumerator()
        {
            yield return Row;
            yield return SelectedRow;
            yield return FocusedRow;
            yield return FocusedCell;
            yield return HideSelectionRow;
            yield return HeaderPanel;
            yield return Empty;
            yield return EvenRow;
            yield return TreeLine;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
