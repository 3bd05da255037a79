// Stand-in for the DevExpress members the portal administration screens use: the time editor, the
// grid view's sort batching, column fitting and row click, and the combo box's text limit.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary> A text box holding a time of day (EditValue, a DateTime). </summary>
    public partial class TimeEdit : ButtonEdit
    {
        protected override RepositoryItemButtonEdit CreateProperties()
        {
            return new RepositoryItemTimeEdit();
        }

        public new RepositoryItemTimeEdit Properties
        {
            get { return (RepositoryItemTimeEdit)base.Properties; }
        }

        private object m_time;

        /// <summary> The time shown; the text follows it, and a time typed sets its time of day. </summary>
        public new object EditValue
        {
            get { return m_time; }
            set
            {
                m_time = value;
                Text = value is DateTime ? ((DateTime)value).ToLongTimeString() : string.Empty;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            DateTime typed;
            if (DateTime.TryParse(Text, out typed))
                m_time = (m_time is DateTime ? ((DateTime)m_time).Date : DateTime.Today) + typed.TimeOfDay;
            base.OnTextChanged(e);
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemComboBox
    {
        /// <summary> The longest text the editor takes; 0 for no limit. </summary>
        public int MaxLength { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class RowClickEventArgs : MouseEventArgs
    {
        public RowClickEventArgs(MouseEventArgs e, int rowHandle)
            : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
            RowHandle = rowHandle;
        }

        public int RowHandle { get; private set; }

        public bool Handled { get; set; }
    }

    public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);

    public partial class GridView
    {
        /// <summary> Raised when a row is clicked (the stand-in grid does not raise it). </summary>
        public event RowClickEventHandler RowClick;

        /// <summary> Starts a batch of sort changes (the stand-in grid keeps its rows in list order, so there is nothing to defer). </summary>
        public void BeginSort()
        {
        }

        public void EndSort()
        {
        }

        /// <summary> Sizes the columns to their contents (the stand-in's columns keep their widths). </summary>
        public void BestFitColumns(bool fitOnlyVisibleRows)
        {
        }
    }
}
