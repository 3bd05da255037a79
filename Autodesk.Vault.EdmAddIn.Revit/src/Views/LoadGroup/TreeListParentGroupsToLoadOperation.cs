/*
 * Collects the Group of each checked node whose parent is absent or unchecked, so a checked
 * subtree contributes only its top-most group. It is run through the tree's NodesIterator, and
 * Execute appends to ParentGroupsToLoad. Because the list is only ever appended to, each walk
 * needs a new instance.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Autodesk.Vault.EdmAddIn.Revit.ViewModels.LoadGroup;
using DevExpress.XtraTreeList.Nodes.Operations;

namespace Autodesk.Vault.EdmAddIn.Revit.Views.LoadGroup
{
    public class TreeListParentGroupsToLoadOperation : TreeListOperation
    {
        public List<Group> ParentGroupsToLoad
        {
            get; private set;
        }

        public TreeListParentGroupsToLoadOperation()
        {
            ParentGroupsToLoad = new List<Group>();
        }

        public override void Execute(TreeListNode node)
        {
            // top level checked
            if (node.ParentNode == null || !node.ParentNode.Checked)
            {
                if (node.Checked)
                {
                    ParentGroupsToLoad.Add((node.TreeList.GetDataRecordByNode(node) 
                        as SelectGroupsViewModel.GroupData).Group);
                }
            }
        }
    }
}
