namespace Connectivity.Explorer.Item
{
    partial class ItemRevBomControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        // The controls InitializeComponent creates and lays out.
        private System.Windows.Forms.ImageList m_ImageList;
        private System.Windows.Forms.ImageList m_structureImageList;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraEditors.ImageComboBoxEdit m_onOffRowFilterComboBox;
        private DevExpress.XtraEditors.ImageComboBoxEdit m_structureComboBox;
        private DevExpress.XtraEditors.StyleController m_styleController;
        private DevExpress.XtraEditors.DateEdit m_datePicker;
        private ItemRevisionSelectionDropDownControl m_itemRevisionSelectionDropDownControl;
        private DevExpress.XtraGrid.Views.Grid.GridView itemRevisionSelectionDropDownControl1View;
        private System.Windows.Forms.Panel m_statusPanel;
        private System.Windows.Forms.Label m_statusLabel;
        private DevExpress.XtraGrid.GridControl m_ItemRevBomGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView m_ItemRevBomGridView;
        private DevExpress.XtraTreeList.TreeList m_ItemRevBomTreeList;
        private System.Windows.Forms.ImageList m_onOffFilterImageList;
        private DevExpress.Utils.ImageCollection imageCollection1;
    }
}
