/*
 * Sets the check state of rows in an add-related-items window shown through a BOM control. One
 * command works on selected tree nodes and all their descendants; the other works only on the
 * selected explorer objects. Checking maps to kAddedToCO and unchecking to kReleasedToCO. Both
 * commands parse a string as a boolean, enable themselves when some affected object is in the
 * opposite state, and ask the window to refresh its data source afterwards. BomViewCommandHelper
 * walks the tree recursively through delegates supplied by the window.
 */
using System;
using System.Collections.Generic;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Item;
using static Connectivity.Explorer.Item.AddRelatedItemsUtils;

namespace Connectivity.Explorer.Item
{
    public class TreeViewCheckUncheckAllCommand : ExplorerCommand
    {
        /// <summary>
        /// Parsed by Convert.ToBoolean, which throws FormatException for strings other than true or
        /// false. The parameterless constructor leaves it false, so that instance unchecks.
        /// </summary>
        bool m_check;

        public TreeViewCheckUncheckAllCommand()
        {
        }

        public TreeViewCheckUncheckAllCommand(string checkParam)
        {
            m_check = Convert.ToBoolean(checkParam);

        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            // Acts only when the BOM control sits inside a window that provides the
            // add-related-items operations.
            if (context.ActiveControl is ItemRevBomControl &&
                context.ActiveControl.Control.TopLevelControl is IAddRelatedItemsActiveControl)
            {
                IAddRelatedItemsActiveControl ctrl = (IAddRelatedItemsActiveControl)context.ActiveControl.Control.TopLevelControl;

                if (ctrl.GetSelectedTreeListNodes() == null)
                    return;

                ItemRevision.AddToCOTypes addToCoType = m_check ? ItemRevision.AddToCOTypes.kAddedToCO : ItemRevision.AddToCOTypes.kReleasedToCO;

                foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in ctrl.GetSelectedTreeListNodes())
                {
                    // Each selected node is changed together with every descendant.
                    BomViewCommandHelper.ChangeNodeCheckState(ctrl.ChangeExplorerObjectCheckState, node, true, addToCoType);
                }

                // Passes null rather than a list of changed objects.
                ctrl.UpdateDataSourceAfterChangeCheckType(null);
            }
        }

        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            commandState.Visible = false;
            commandState.Enabled = false;

            if (context.ActiveControl is ItemRevBomControl &&
                context.ActiveControl.Control.TopLevelControl is IAddRelatedItemsActiveControl)
            {
                IAddRelatedItemsActiveControl ctrl = (IAddRelatedItemsActiveControl)context.ActiveControl.Control.TopLevelControl;

                if (ctrl.GetSelectedTreeListNodes() == null)
                    return;

                foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in ctrl.GetSelectedTreeListNodes())
                {
                    // Shown only when at least one selected node has children.
                    if (node.Nodes != null && node.Nodes.Count > 0)
                        commandState.Visible = true;

                    bool hasChecked = false;
                    bool hasUnchecked = false;

                    BomViewCommandHelper.QueryTreeNodeCheckStates(ctrl.QueryExplorerObjectCheckState, node, ref hasChecked, ref hasUnchecked);

                    // When checking, the command enables on the first selected subtree containing
                    // an unchecked object. When unchecking, it enables on the first containing a
                    // checked one. Example: if only the second of two subtrees has an unchecked
                    // row, the first is skipped and the loop stops enabled at the second.
                    if (m_check)
                    {
                        if (!hasUnchecked)
                            continue;
                        else
                        {
                            commandState.Enabled = hasUnchecked;
                            break;
                        }
                    }
                    else if (hasChecked)
                    {
                        commandState.Enabled = hasChecked;
                        break;
                    }
                }
            }
        }
    }

    public class BomViewCheckUncheckCommand : ExplorerCommand
    {
        /// <summary>
        /// Same parsing and default as in the tree command.
        /// </summary>
        bool m_check;

        public BomViewCheckUncheckCommand()
        {
        }

        public BomViewCheckUncheckCommand(string checkParam)
        {
            m_check = Convert.ToBoolean(checkParam);

        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            // if the control type and the top level control type is correct
            if (context.ActiveControl is ItemRevBomControl &&
                context.ActiveControl.Control.TopLevelControl is IAddRelatedItemsActiveControl)
            {
                // cast to IAddRelatedItemsActiveControl
                IAddRelatedItemsActiveControl ctrl = (IAddRelatedItemsActiveControl)context.ActiveControl.Control.TopLevelControl;

                // if the selection set doesn't exist just return (don't change check type)
                if (ctrl.SelectionSet == null)
                    return;

                ItemRevision.AddToCOTypes addToCoType = m_check ? ItemRevision.AddToCOTypes.kAddedToCO : ItemRevision.AddToCOTypes.kReleasedToCO;

                IList<IExplorerObject> changedItems = new List<IExplorerObject>();

                // Only objects whose state the window reports as changed are passed on for the
                // data source update.
                foreach (IExplorerObject explorerObject in ctrl.SelectionSet.Objects)
                {
                    // change the check state of each selected node and if it worked record the explorer object
                    if (ctrl.ChangeExplorerObjectCheckState(explorerObject, addToCoType))
                        changedItems.Add(explorerObject);
                }

                // update data source with changed explorer objects
                ctrl.UpdateDataSourceAfterChangeCheckType(changedItems);
            }
        }

        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            commandState.Visible = false;
            commandState.Enabled = false;

            if (context.ActiveControl is ItemRevBomControl &&
                context.ActiveControl.Control.TopLevelControl is IAddRelatedItemsActiveControl)
            {
                IAddRelatedItemsActiveControl ctrl = (IAddRelatedItemsActiveControl)context.ActiveControl.Control.TopLevelControl;

                if (ctrl.SelectionSet == null)
                    return;

                // Unlike the tree command, this is visible whenever a selection set exists.
                commandState.Visible = true;

                foreach (IExplorerObject explorerObject in ctrl.SelectionSet.Objects)
                {
                    bool hasChecked = false;
                    bool hasUnchecked = false;

                    ctrl.QueryExplorerObjectCheckState(explorerObject, ref hasChecked, ref hasUnchecked);

                    if (m_check)
                    {
                        if (!hasUnchecked)
                            continue;
                        else
                        {
                            commandState.Enabled = hasUnchecked;
                            break;
                        }
                    }
                    else if (hasChecked)
                    {
                        commandState.Enabled = hasChecked;
                        break;
                    }
                }
            }
        }
    }

    // Util class
    static class BomViewCommandHelper
    {
        /// <summary>
        /// Flags are only ever set to true, so across calls they act as an OR over the whole
        /// subtree. The walk stops once both are true. A node whose Tag is not an IExplorerObject
        /// passes null to the delegate.
        /// </summary>
        public static void QueryTreeNodeCheckStates(QueryExplorerObjectCheckStateDelegate queryCheckStateDel, DevExpress.XtraTreeList.Nodes.TreeListNode node, ref bool hasChecked, ref bool hasUnchecked)
        {
            if (node == null)
                return;

            IExplorerObject explorerObject = node.Tag as IExplorerObject;
            queryCheckStateDel(explorerObject, ref hasChecked, ref hasUnchecked);

            if (hasChecked & hasUnchecked)
                return;

            if (node.Nodes != null && node.Nodes.Count > 0)
            {
                foreach (DevExpress.XtraTreeList.Nodes.TreeListNode childNode in node.Nodes)
                {
                    QueryTreeNodeCheckStates(queryCheckStateDel, childNode, ref hasChecked, ref hasUnchecked);
                }
            }
        }

        /// <summary>
        /// Changes the node before its children, depth first. The delegate's result is not used
        /// here.
        /// </summary>
        public static void ChangeNodeCheckState(ChangeExplorerObjectCheckStateDelegate changeCheckStateDel, DevExpress.XtraTreeList.Nodes.TreeListNode node, bool recursive, ItemRevision.AddToCOTypes addToCOType)
        {
            if (node == null)
                return;

            IExplorerObject explorerObject = node.Tag as IExplorerObject;
            changeCheckStateDel(explorerObject, addToCOType);

            if (recursive && node.Nodes != null && node.Nodes.Count > 0)
            {
                foreach (DevExpress.XtraTreeList.Nodes.TreeListNode childNode in node.Nodes)
                {
                    ChangeNodeCheckState(changeCheckStateDel, childNode, recursive, addToCOType);
                }
            }
        }
    }
}
