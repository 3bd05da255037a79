using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;

namespace Autodesk.Vault.EdmAddIn.Revit.Views.LoadGroup
{
    // This operation checks a tree to see if at least one node is selected/checked.  Not for validating hierarchy of selections, just whether something is on or not.
    public class TreeListNodeSelectedOperation : TreeListOperation
    {
        public TreeListNodeSelectedOperation()
        {
            AtLeastOneNodeSelected = false;
        }

        public bool AtLeastOneNodeSelected
        {
            get; private set;
        }

        /// <summary>
        /// All the work happens in CanContinueIteration, so this stays empty.
        /// </summary>
        public override void Execute(TreeListNode node)
        {
            // do nothing
        }

        public override bool CanContinueIteration(TreeListNode node)
        {
            if(node.Checked)
            {
                AtLeastOneNodeSelected = true;
            }
            // Returning false after the first checked node stops the iterator, so the rest of the
            // tree is not walked.
            return !AtLeastOneNodeSelected;
        }
    }
}
