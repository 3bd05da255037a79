using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Connectivity.Explorer.Framework;
using CellValueChangedEventArgs = DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// Drives the BOM list of the BOM view (single level and parts list): its layout is a
    /// BomGridCustomizer, and edited cells are passed on with this driver as their sender.
    /// </summary>
    public class BomGridDriver : GridDriver
    {
        private ComponentMode m_mode;

        public BomGridDriver(GridControl gridControl, string contextName, ComponentMode mode)
            : base(gridControl, contextName)
        {
            m_mode = mode;
            if (View != null)
                View.CellValueChanged += View_CellValueChanged;
        }

        public delegate void CellValueChangedHandler(BomGridDriver sender, CellValueChangedEventArgs e);

        public event CellValueChangedHandler CellValueChanged;

        public ComponentMode Mode
        {
            get { return m_mode; }
            set { m_mode = value; }
        }

        protected override DevExpressCustomizer CreateCustomizer(GridControl gridControl, string contextName)
        {
            return new BomGridCustomizer(gridControl, contextName);
        }

        private void View_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (CellValueChanged != null)
                CellValueChanged(this, e);
        }
    }
}
