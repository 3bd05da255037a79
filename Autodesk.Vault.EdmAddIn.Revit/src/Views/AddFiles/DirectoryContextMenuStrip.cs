/*
 * Builds the right-click menu for a directory in the add-files tree: Check All and Uncheck All, a
 * separator, then Expand All and Collapse All. Which items are enabled is decided once in the
 * constructor from the tree node. The check items come from a recursive scan of the nodes' checked
 * states, and expand/collapse come from TreeContextMenuUtils. Check and uncheck clicks change
 * selection through the view model's SetSelectedState for the directory, while expand and collapse
 * act on the TreeNode directly. Because enabled states are never refreshed, a new strip is needed
 * to reflect later changes.
 */
using System;
using System.Windows.Forms;
using Connectivity.Explorer.Framework;
using Autodesk.Vault.EdmAddIn.Revit.ViewModels.AddFiles;
using Autodesk.Vault.EdmAddInSDK.Resources;
using Autodesk.Vault.EdmAddIn.Revit.ViewModels;

namespace Autodesk.Vault.EdmAddIn.Revit.Views.AddFiles
{
    internal class DirectoryContextMenuStrip : ContextMenuStrip
    {
        #region Member variables

        ViewModel m_addFilesViewModel;
        /// <summary>
        /// The model object that check and uncheck act on; if null, those clicks do nothing.
        /// </summary>
        Directory m_directory;
        /// <summary>
        /// The tree node that is scanned for check states and expanded or collapsed; if null, both
        /// menu groups stay disabled and the expand/collapse clicks do nothing.
        /// </summary>
        TreeNode m_treeNode;

        ToolStripMenuItem m_checkAllMenuItem;
        ToolStripMenuItem m_uncheckAllMenuItem;
        ToolStripMenuItem m_expandAllMenuItem;
        ToolStripMenuItem m_collapseAllMenuItem;

        #endregion

        #region Constructors

        public DirectoryContextMenuStrip(
            ViewModel addFilesViewModel,
            Directory directory,
            TreeNode treeNode)
        {
            m_addFilesViewModel = addFilesViewModel;
            m_directory = directory;
            m_treeNode = treeNode;
            // Instantiate the menu items.
            m_checkAllMenuItem = new ToolStripMenuItem(Autodesk.Vault.EdmAddInSDK.Resources.Resources.CheckAll);
            m_uncheckAllMenuItem = new ToolStripMenuItem(Autodesk.Vault.EdmAddInSDK.Resources.Resources.UncheckAll);
            m_expandAllMenuItem = new ToolStripMenuItem(Autodesk.Vault.EdmAddInSDK.Resources.Resources.ExpandAll);
            m_collapseAllMenuItem = new ToolStripMenuItem(Autodesk.Vault.EdmAddInSDK.Resources.Resources.CollapseAll);

            // Hook-up handlers
            {
                // C# Events
                m_checkAllMenuItem.Click += new EventHandler(m_checkAllMenuItem_Click);
                m_uncheckAllMenuItem.Click += new EventHandler(m_uncheckAllMenuItem_Click);
                m_expandAllMenuItem.Click += new EventHandler(m_expandAllMenuItem_Click);
                m_collapseAllMenuItem.Click += new EventHandler(m_collapseAllMenuItem_Click);
            }

            // Add the list of items to the tool strip
            this.Items.AddRange(new ToolStripItem[] {
                m_checkAllMenuItem,
                m_uncheckAllMenuItem,
                new ToolStripSeparator(),
                m_expandAllMenuItem,
                m_collapseAllMenuItem
            });

            // Enabled states are fixed here at construction.
            UpdateCheckAllUncheckAllMenuItemState(m_treeNode);
            UpdateExpandAllCollapseAllMenuItemState(m_treeNode);
        }
        #endregion

        #region Method

        private void UpdateExpandAllCollapseAllMenuItemState(TreeNode node)
        {
            m_expandAllMenuItem.Enabled = TreeContextMenuUtils.ExpandAllEnable(node);
            m_collapseAllMenuItem.Enabled = TreeContextMenuUtils.CollapseAllEnable(node);
        }

        private void UpdateCheckAllUncheckAllMenuItemState(TreeNode node)
        {
            // Both flags start false, and the scan only ever sets them to true.
            bool hasChecked = false;
            bool hasUnchecked = false;

            // Find out if we have any checked, unchecked
            QueryFileCheckStates(
                node,
                ref hasChecked,
                ref hasUnchecked);

            // Enable the correct menu item
            m_checkAllMenuItem.Enabled = hasUnchecked;
            // Check All needs something unchecked and Uncheck All needs something checked. A fully
            // checked subtree enables only Uncheck All, and a null node leaves both disabled.
            m_uncheckAllMenuItem.Enabled = hasChecked;
        }

        /// <summary>
        /// Depth-first scan that includes the node itself. The flags are passed by ref so the whole
        /// recursion shares them. Example: a checked root whose first child is unchecked sets
        /// hasChecked at the root and hasUnchecked at that child. Each later sibling's call then
        /// only records its own state and returns at the both-found test, so descent stops but the
        /// loop over siblings still runs.
        /// </summary>
        private void QueryFileCheckStates(
            TreeNode node,
            ref bool hasChecked,
            ref bool hasUnchecked)
        {
            // A null node leaves the flags as they are.
            if (node == null)
                return;

            if (node.Checked)
                hasChecked = true;
            else
                hasUnchecked = true;

            // If we found both no need to enumerate either
            if (hasChecked && hasUnchecked)
                return;

            // Go through all child nodes
            if (node.Nodes != null && node.Nodes.Count > 0)
            {
                foreach (TreeNode childNode in node.Nodes)
                {
                    // Recurse down
                    QueryFileCheckStates(
                        childNode,
                        ref hasChecked,
                        ref hasUnchecked);
                }
            }
        }
        #endregion

        #region Event Handlers
        void m_collapseAllMenuItem_Click(object sender, EventArgs e)
        {
            if (m_treeNode == null)
                return;

            TreeContextMenuUtils.CollapseAll(m_treeNode);
        }

        void m_expandAllMenuItem_Click(object sender, EventArgs e)
        {
            if (m_treeNode == null)
                return;

            TreeContextMenuUtils.ExpandAll(m_treeNode);
        }

        void m_uncheckAllMenuItem_Click(object sender, EventArgs e)
        {
            if (m_directory == null)
                return;

            // Selection goes through the view model, not the TreeNode's Checked property. This
            // uses the same third argument as Check All and differs only in the selected flag.
            m_addFilesViewModel.SetSelectedState(m_directory, false, true);
        }

        void m_checkAllMenuItem_Click(object sender, EventArgs e)
        {
            if (m_directory == null)
                return;

            m_addFilesViewModel.SetSelectedState(m_directory, true, true);
        }

        #endregion
    }
}
