#region Using Directives

using System.Windows.Forms;

using Autodesk.Revit.DB;

#endregion

namespace Autodesk.Vault.EdmAddIn.Revit.Views.AddSheets
{
    partial class ProjectInfoControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.DataGridView m_projectInfoDataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn ParameterColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ValueColumn;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectInfoControl));
            this.m_projectInfoDataGridView = new System.Windows.Forms.DataGridView();
            this.ParameterColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ValueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.m_projectInfoDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // m_projectInfoDataGridView
            // 
            this.m_projectInfoDataGridView.AllowUserToAddRows = false;
            this.m_projectInfoDataGridView.AllowUserToDeleteRows = false;
            this.m_projectInfoDataGridView.AllowUserToResizeColumns = false;
            this.m_projectInfoDataGridView.AllowUserToResizeRows = false;
            resources.ApplyResources(this.m_projectInfoDataGridView, "m_projectInfoDataGridView");
            this.m_projectInfoDataGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_projectInfoDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_projectInfoDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ParameterColumn,
            this.ValueColumn});
            this.m_projectInfoDataGridView.Name = "m_projectInfoDataGridView";
            this.m_projectInfoDataGridView.RowHeadersVisible = false;
            // 
            // ParameterColumn
            // 
            this.ParameterColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.ParameterColumn.Frozen = true;
            resources.ApplyResources(this.ParameterColumn, "ParameterColumn");
            this.ParameterColumn.Name = "ParameterColumn";
            this.ParameterColumn.ReadOnly = true;
            this.ParameterColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ParameterColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ValueColumn
            // 
            this.ValueColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.ValueColumn, "ValueColumn");
            this.ValueColumn.Name = "ValueColumn";
            this.ValueColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ValueColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ProjectInfoControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_projectInfoDataGridView);
            this.Name = "ProjectInfoControl";
            ((System.ComponentModel.ISupportInitialize)(this.m_projectInfoDataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
