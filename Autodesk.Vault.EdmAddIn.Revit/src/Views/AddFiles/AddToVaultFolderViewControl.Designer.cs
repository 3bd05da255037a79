#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;

using Connectivity.Explorer;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Framework.Util;
using Connectivity.Request.Foundation.Currency;

using Autodesk.Vault.EdmAddIn.Revit.ViewModels.AddFiles;

#endregion

namespace Autodesk.Vault.EdmAddIn.Revit.Views.AddFiles
{
    partial class AddToVaultFolderViewControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        // Controls
        private System.Windows.Forms.TreeView m_treeView;

        // Image list for the tree control and associated quick lookup tables.
        private ImageInfoList m_imageInfoList = new ImageInfoList(false);
        private Dictionary<File, TreeNode> m_fileDictionary = new Dictionary<File, TreeNode>();

        // Workaround for the fact that TreeView controls only have at most one root node.
        private Dictionary<Directory, TreeNode> m_directoryDictionary = new Dictionary<Directory, TreeNode>();

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddToVaultFolderViewControl));
            this.m_treeView = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // m_treeView
            // 
            this.m_treeView.CheckBoxes = true;
            resources.ApplyResources(this.m_treeView, "m_treeView");
            this.m_treeView.Name = "m_treeView";
            this.m_treeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.m_treeView_AfterCheck);
            this.m_treeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_treeView_MouseUp);
            // 
            // AddToVaultFolderViewControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_treeView);
            this.Name = "AddToVaultFolderViewControl";
            this.Load += new System.EventHandler(this.AddToVaultFolderViewControl_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
