/*
 * Shows the project's groups as a checkable tree and lets the user choose which ones to load. The
 * view model's flat AllGroupData list is bound by GroupId and ParentGroupId, so each record is
 * nested under the record whose GroupId matches its ParentGroupId. When the user checks a node,
 * its whole subtree is checked. When the user unchecks a node, each checked ancestor above it is
 * unchecked too, so a checked node never sits under a checked parent with an unchecked child. OK
 * stays enabled only while something is checked, and TreeListNodeSelectedOperation does that
 * check. After OK, ParentGroupsToLoad walks the tree with TreeListParentGroupsToLoadOperation and
 * returns only the top-most checked groups.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Vault.EdmAddIn.Revit.Resources;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Autodesk.Vault.EdmAddIn.Revit.ViewModels.LoadGroup;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraTreeList.Nodes.Operations;

namespace Autodesk.Vault.EdmAddIn.Revit.Views.LoadGroup
{
    public class SelectGroup : global::Connectivity.Common.CommonDialog
    {
        /// <summary>
        /// nameof ties the tree's key and parent bindings to the GroupData property names, so
        /// renaming those properties keeps the hierarchy intact.
        /// </summary>
        private const string GroupIdFieldName = nameof(SelectGroupsViewModel.GroupData.GroupId);
        private const string ParentGroupIdFieldName = nameof(SelectGroupsViewModel.GroupData.ParentGroupId);

        /// <summary>
        /// Built once in the constructor and handed to the tree on each popup raised over a cell.
        /// </summary>
        private TreeListMenu _contextMenu;

        public SelectGroup(SelectGroupsViewModel viewModel)
        {
            InitializeComponent();

            Text = string.Format(Resources.Resources.SelectGroupDialogTitle, viewModel.ProjectName);

            // The key and parent fields are set before DataSource so the list is bound as a
            // hierarchy rather than as flat rows.
            _treeListGroups.KeyFieldName = GroupIdFieldName;
            _treeListGroups.ParentFieldName = ParentGroupIdFieldName;
            _treeListGroups.DataSource = viewModel.AllGroupData;
            _treeListGroups.ExpandAll();
            _buttonOK.Enabled = false; // validate later, might have gotten a list of 1 item that cannot be checked.
            
            // The context menu for the tree
            _contextMenu = new TreeListMenu(_treeListGroups);
            // Both items act on each root node recursively, so they reach every group in the tree.
            _contextMenu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem(Resources.Resources.CheckAllGroupsMenuOptionText, CheckAllGroups));
            _contextMenu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem(Resources.Resources.UncheckAllGroupsMenuOptionText, UnselectAllGroups));
            _treeListGroups.PopupMenuShowing += new PopupMenuShowingEventHandler(_treeListGroups_PopupMenuShowing);
        }

        // Override the context menu generator so we don't show it over a text box (which is ugly and breaks the tree)
        private void _treeListGroups_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // Right-clicking a column header or empty space is not a cell hit, so no menu appears
            // there.
            if (_treeListGroups.CalcHitInfo(e.Point).HitInfoType == HitInfoType.Cell) // I'm in a cell somewhere
            {
                e.Allow = true;
                e.Menu = _contextMenu;
            }
            else
            {
                e.Allow = false;
            }
        }
        
        private void _buttonCancel_Click(object sender, EventArgs e)
        {
            // The caller reads DialogResult to decide whether to use ParentGroupsToLoad.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void _buttonOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Runs after each check change and keeps the rule that a checked node has all its
        /// descendants checked.
        /// </summary>
        private void _treeListGroups_AfterCheckNode(object sender, NodeEventArgs e)
        {
            if (e.Node == null)
            {
                return;
            }

            if (e.Node.Checked)
            {
                // Select all child nodes
                e.Node.CheckAll();
            }
            else
            {
                // unselect all parent nodes
                TreeListNode parentNode = e.Node.ParentNode;
                // The walk stops at the first unchecked ancestor. Example: with A, B and C checked
                // under one another, unchecking C unchecks B and then A.
                while (parentNode != null && parentNode.Checked)
                {
                    parentNode.Checked = false;
                    parentNode = parentNode.ParentNode;
                }
            }
            // A newly checked node is enough to allow OK; an unchecked one falls through to a full
            // scan, because other nodes may still be checked.
            _buttonOK.Enabled = e.Node.Checked;

            // Still need to check for the possibility of having a 1 item list in the tree, which does not have the associated OK button enabled above.
            if(!_buttonOK.Enabled) // not available by checking node.checked, so now check for anything checked at all, ignoring parent/child intricacies
            {
                // The scan stops at the first checked node it finds, so AtLeastOneNodeSelected
                // reflects the whole tree.
                TreeListNodeSelectedOperation opr = new TreeListNodeSelectedOperation();
                _treeListGroups.NodesIterator.DoOperation(opr);

                _buttonOK.Enabled = opr.AtLeastOneNodeSelected; //_buttonOK.Enabled is already false at this point
            }
        }

        /// <summary>
        /// Computed on each read with a fresh operation. Example: if A and its children B and C are
        /// checked, only A's Group is returned; if A is unchecked and only B is checked, B's Group
        /// is returned.
        /// </summary>
        public List<Group> ParentGroupsToLoad
        {
            get
            {
                TreeListParentGroupsToLoadOperation operation = new TreeListParentGroupsToLoadOperation();
                _treeListGroups.NodesIterator.DoOperation(operation);
                return operation.ParentGroupsToLoad;
            }
        }
        
        private void CheckAllGroups(object sender, EventArgs e)
        {
            CheckUncheckAllRootLevelNodes(true);
            // Set directly instead of scanning, since checking every root's subtree leaves the
            // whole tree checked.
            _buttonOK.Enabled = true;
        }

        private void UnselectAllGroups(object sender, EventArgs e)
        {
            CheckUncheckAllRootLevelNodes(false);
            _buttonOK.Enabled = false;
        }

        /// <summary>
        /// CheckAll and UncheckAll on a root change every node in its subtree, so looping over the
        /// roots covers the whole tree.
        /// </summary>
        private void CheckUncheckAllRootLevelNodes(bool checkAll)
        {
            foreach (TreeListNode node in _treeListGroups.Nodes)
            {
                if (checkAll)
                {
                    node.CheckAll();
                }
                else
                {
                    node.UncheckAll();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectGroup));
            this._tableLayoutPanelAll = new System.Windows.Forms.TableLayoutPanel();
            this._labelInstructions = new System.Windows.Forms.Label();
            this._panelButtons = new System.Windows.Forms.Panel();
            this._buttonCancel = new System.Windows.Forms.Button();
            this._buttonOK = new System.Windows.Forms.Button();
            this._buttonHelp = new System.Windows.Forms.Button();
            this._treeListGroups = new DevExpress.XtraTreeList.TreeList();
            this._treeListColumnGroupName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this._treeListColumnGroupType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this._treeListColumnAttachedTo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this._tableLayoutPanelAll.SuspendLayout();
            this._panelButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._treeListGroups)).BeginInit();
            this.SuspendLayout();
            // 
            // _tableLayoutPanelAll
            // 
            resources.ApplyResources(this._tableLayoutPanelAll, "_tableLayoutPanelAll");
            this._tableLayoutPanelAll.Controls.Add(this._labelInstructions, 0, 0);
            this._tableLayoutPanelAll.Controls.Add(this._panelButtons, 0, 2);
            this._tableLayoutPanelAll.Controls.Add(this._treeListGroups, 0, 1);
            this._tableLayoutPanelAll.Name = "_tableLayoutPanelAll";
            // 
            // _labelInstructions
            // 
            resources.ApplyResources(this._labelInstructions, "_labelInstructions");
            this._labelInstructions.Name = "_labelInstructions";
            // 
            // _panelButtons
            // 
            this._panelButtons.Controls.Add(this._buttonCancel);
            this._panelButtons.Controls.Add(this._buttonOK);
            this._panelButtons.Controls.Add(this._buttonHelp);
            resources.ApplyResources(this._panelButtons, "_panelButtons");
            this._panelButtons.Name = "_panelButtons";
            // 
            // _buttonCancel
            // 
            resources.ApplyResources(this._buttonCancel, "_buttonCancel");
            this._buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._buttonCancel.Name = "_buttonCancel";
            this.m_helpProviderDialog.SetShowHelp(this._buttonCancel, ((bool)(resources.GetObject("_buttonCancel.ShowHelp"))));
            this._buttonCancel.UseVisualStyleBackColor = true;
            this._buttonCancel.Click += new System.EventHandler(this._buttonCancel_Click);
            // 
            // _buttonOK
            // 
            resources.ApplyResources(this._buttonOK, "_buttonOK");
            this._buttonOK.Name = "_buttonOK";
            this.m_helpProviderDialog.SetShowHelp(this._buttonOK, ((bool)(resources.GetObject("_buttonOK.ShowHelp"))));
            this._buttonOK.UseVisualStyleBackColor = true;
            this._buttonOK.Click += new System.EventHandler(this._buttonOK_Click);
            // 
            // _buttonHelp
            // 
            resources.ApplyResources(this._buttonHelp, "_buttonHelp");
            this._buttonHelp.Name = "_buttonHelp";
            this._buttonHelp.UseVisualStyleBackColor = true;
            // 
            // _treeListGroups
            // 
            this._treeListGroups.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this._treeListColumnGroupName,
            this._treeListColumnGroupType,
            this._treeListColumnAttachedTo});
            resources.ApplyResources(this._treeListGroups, "_treeListGroups");
            this._treeListGroups.Name = "_treeListGroups";
            this._treeListGroups.OptionsPrint.UsePrintStyles = true;
            this._treeListGroups.OptionsSelection.EnableAppearanceFocusedCell = false;
            this._treeListGroups.OptionsSelection.EnableAppearanceFocusedRow = false;
            this._treeListGroups.OptionsView.ShowCheckBoxes = true;
            this._treeListGroups.OptionsView.ShowFocusedFrame = false;
            this._treeListGroups.OptionsView.ShowIndicator = false;
            this._treeListGroups.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this._treeListGroups_AfterCheckNode);
            // 
            // _treeListColumnGroupName
            // 
            resources.ApplyResources(this._treeListColumnGroupName, "_treeListColumnGroupName");
            this._treeListColumnGroupName.FieldName = "GroupName";
            this._treeListColumnGroupName.Name = "_treeListColumnGroupName";
            this._treeListColumnGroupName.OptionsColumn.AllowEdit = false;
            // 
            // _treeListColumnGroupType
            // 
            resources.ApplyResources(this._treeListColumnGroupType, "_treeListColumnGroupType");
            this._treeListColumnGroupType.FieldName = "GroupType";
            this._treeListColumnGroupType.Name = "_treeListColumnGroupType";
            this._treeListColumnGroupType.OptionsColumn.AllowEdit = false;
            // 
            // _treeListColumnAttachedTo
            // 
            resources.ApplyResources(this._treeListColumnAttachedTo, "_treeListColumnAttachedTo");
            this._treeListColumnAttachedTo.FieldName = "AttachedTo";
            this._treeListColumnAttachedTo.Name = "_treeListColumnAttachedTo";
            this._treeListColumnAttachedTo.OptionsColumn.AllowEdit = false;
            // 
            // SelectGroup
            // 
            this.AcceptButton = this._buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._buttonCancel;
            this.Controls.Add(this._tableLayoutPanelAll);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.HelpKeyword = "ID_REVIT_SELECTGROUPS_REVIT";
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "SelectGroup";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this._tableLayoutPanelAll.ResumeLayout(false);
            this._tableLayoutPanelAll.PerformLayout();
            this._panelButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._treeListGroups)).EndInit();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel _tableLayoutPanelAll;
        private System.Windows.Forms.Label _labelInstructions;
        private System.Windows.Forms.Panel _panelButtons;
        private System.Windows.Forms.Button _buttonCancel;
        private System.Windows.Forms.Button _buttonOK;
        private DevExpress.XtraTreeList.TreeList _treeListGroups;
        private DevExpress.XtraTreeList.Columns.TreeListColumn _treeListColumnGroupName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn _treeListColumnGroupType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn _treeListColumnAttachedTo;
        private System.Windows.Forms.Button _buttonHelp;
        #endregion
    }
}
