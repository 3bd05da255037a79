using DevExpress.XtraTreeList;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// Drives the BOM tree of the BOM view: its layout is a BomTreeCustomizer, and edited cells are
    /// passed on with this driver as their sender.
    /// </summary>
    public class BomTreeDriver : TreeListDriver
    {
        private ComponentMode m_mode;

        public BomTreeDriver(TreeList treeList, string contextName, ComponentMode mode)
            : base(treeList, contextName)
        {
            m_mode = mode;
            m_treeList.CellValueChanged += m_treeList_CellValueChanged;
        }

        public delegate void CellValueChangedHandler(BomTreeDriver sender, CellValueChangedEventArgs e);

        public event CellValueChangedHandler CellValueChanged;

        public ComponentMode Mode
        {
            get { return m_mode; }
            set { m_mode = value; }
        }

        protected override DevExpressCustomizer CreateCustomizer(TreeList treeList, string contextName)
        {
            return new BomTreeCustomizer(treeList, contextName);
        }

        /// <summary> Cells can be edited only in edit or new mode. </summary>
        protected override void OnShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!m_mode.IsEditOrNewMode())
                e.Cancel = true;
        }

        private void m_treeList_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (CellValueChanged != null)
                CellValueChanged(this, e);
        }
    }
}
