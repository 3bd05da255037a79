using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Autodesk.Vault.EdmAddIn.Revit.Resources;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;

namespace Autodesk.Vault.EdmAddIn.Revit.Views.Options
{
    public class SelectRevitServerFolder : global::Connectivity.Common.CommonDialog
    {
        private IRevitDoc _revitDoc;
        private IRevitServerManager _revitServerManager;
        private const string RSNPREFIX = "RSN://";
        /// <summary>
        /// Set only after the server list is appended, so a failed root load leaves it false.
        /// </summary>
        private bool _rootNodesLoaded = false;
        /// <summary>
        /// Holds the tags of nodes whose subfolders were already fetched.
        /// </summary>
        private SortedSet<string> _loadedFolders = new SortedSet<string>(); // Cache of folders we've loaded so we don't reload the same stuff again and again

        public SelectRevitServerFolder()
        {
            InitializeComponent();
            _revitDoc = ClassFactory.Resolve<IRevitDoc>();
            _revitServerManager = ClassFactory.Resolve<IRevitServerManager>();

            _buttonOK.Enabled = false;
            // A null parent means the root level, so the server list is loaded once here.
            LoadFolders(null); // Go ahead and init the root level folders
        }

        public string SelectedFolder
        {
            get
            {
                return _treeListRSFolders.FocusedNode.Tag.ToString();
            }
        }

        private void _treeListRSFolders_BeforeExpand(object sender, DevExpress.XtraTreeList.BeforeExpandEventArgs e)
        {
            LoadFolders(e.Node);
        }

        private void _treeListRSFolders_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            _buttonOK.Enabled = (_treeListRSFolders.FocusedNode != null) && ((_treeListRSFolders.FocusedNode.Tag).ToString().StartsWith(RSNPREFIX));
        }

        private void _buttonOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void _buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void LoadFolders(DevExpress.XtraTreeList.Nodes.TreeListNode parentNode)
        {
            // The matching EndUnboundLoad sits in finally, so the early returns and swallowed
            // exceptions below still end the batch update.
            _treeListRSFolders.BeginUnboundLoad();

            try
            {
                if (parentNode == null)
                {
                    if (_rootNodesLoaded)
                    {
                        return;
                    }

                    var revitServers = _revitDoc.GetAllRevitServers();

                    // Load the root node RSN servers
                    foreach (var server in revitServers)
                    {
                        var newNode = _treeListRSFolders.AppendNode(new object[] { server }, null, server);
                        // Marking servers as having children shows the expand arrow, so
                        // BeforeExpand fires and loads them on demand.
                        newNode.HasChildren = true; // known as a fact
                    }

                    _rootNodesLoaded = true;
                }
                else
                {
                    string tag = parentNode.Tag.ToString();
                    if (_loadedFolders.Contains(tag))
                    {
                        // already loaded, break out
                        return;
                    }

                    string parentPath = tag.StartsWith(RSNPREFIX) ? tag : RSNPREFIX + tag;

                    List<RevitServerFolder> revitServerFolders = _revitServerManager.GetDirectSubFolders(parentPath);
                    // A null result adds no nodes, but the tag is still recorded below, so a node
                    // without subfolders is not queried again.
                    if (revitServerFolders != null)
                    {
                        foreach (RevitServerFolder folder in revitServerFolders)
                        {
                            var newNode = _treeListRSFolders.AppendNode(new object[] { folder.Name }, parentNode, folder.RevitServerPath);
                            // The folder's own HasChildren decides whether this node shows an
                            // expand arrow.
                            newNode.HasChildren = folder.HasChildren;
                        }
                    }
                    // Reached only when the fetch did not throw; after an exception the tag stays
                    // unrecorded and the next expand queries again.
                    _loadedFolders.Add(tag);
                }
            }
            catch
            {
                // We don't matter
            }
            finally
            {
                _treeListRSFolders.EndUnboundLoad();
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
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectRevitServerFolder));
            this._tableLayoutPanelAll = new System.Windows.Forms.TableLayoutPanel();
            this._treeListRSFolders = new DevExpress.XtraTreeList.TreeList();
            this._treeListColumnFolderName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this._labelInstructions = new System.Windows.Forms.Label();
            this._panelButtons = new System.Windows.Forms.Panel();
            this._buttonCancel = new System.Windows.Forms.Button();
            this._buttonOK = new System.Windows.Forms.Button();
            this._tableLayoutPanelAll.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._treeListRSFolders)).BeginInit();
            this._panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tableLayoutPanelAll
            // 
            resources.ApplyResources(this._tableLayoutPanelAll, "_tableLayoutPanelAll");
            this._tableLayoutPanelAll.Controls.Add(this._treeListRSFolders, 0, 1);
            this._tableLayoutPanelAll.Controls.Add(this._labelInstructions, 0, 0);
            this._tableLayoutPanelAll.Controls.Add(this._panelButtons, 0, 2);
            this._tableLayoutPanelAll.Name = "_tableLayoutPanelAll";
            // 
            // _treeListRSFolders
            // 
            this._treeListRSFolders.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this._treeListColumnFolderName});
            resources.ApplyResources(this._treeListRSFolders, "_treeListRSFolders");
            this._treeListRSFolders.Name = "_treeListRSFolders";
            this._treeListRSFolders.OptionsMenu.EnableColumnMenu = false;
            this._treeListRSFolders.OptionsMenu.EnableFooterMenu = false;
            this._treeListRSFolders.OptionsPrint.UsePrintStyles = true;
            this._treeListRSFolders.OptionsSelection.EnableAppearanceFocusedCell = false;
            this._treeListRSFolders.OptionsView.ShowIndicator = false;
            this._treeListRSFolders.BeforeExpand += new DevExpress.XtraTreeList.BeforeExpandEventHandler(this._treeListRSFolders_BeforeExpand);
            this._treeListRSFolders.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this._treeListRSFolders_FocusedNodeChanged);
            // 
            // _treeListColumnFolderName
            // 
            resources.ApplyResources(this._treeListColumnFolderName, "_treeListColumnFolderName");
            this._treeListColumnFolderName.FieldName = "FolderName";
            this._treeListColumnFolderName.Name = "_treeListColumnFolderName";
            this._treeListColumnFolderName.OptionsColumn.AllowEdit = false;
            this._treeListColumnFolderName.OptionsColumn.AllowMove = false;
            this._treeListColumnFolderName.OptionsColumn.AllowSort = false;
            this._treeListColumnFolderName.OptionsColumn.ReadOnly = true;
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
            // SelectRevitServerFolder
            // 
            this.AcceptButton = this._buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._buttonCancel;
            this.Controls.Add(this._tableLayoutPanelAll);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "SelectRevitServerFolder";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this._tableLayoutPanelAll.ResumeLayout(false);
            this._tableLayoutPanelAll.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._treeListRSFolders)).EndInit();
            this._panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel _tableLayoutPanelAll;
        private DevExpress.XtraTreeList.TreeList _treeListRSFolders;
        private System.Windows.Forms.Label _labelInstructions;
        private System.Windows.Forms.Panel _panelButtons;
        private System.Windows.Forms.Button _buttonCancel;
        private System.Windows.Forms.Button _buttonOK;
        private DevExpress.XtraTreeList.Columns.TreeListColumn _treeListColumnFolderName;
        #endregion
    }
}
