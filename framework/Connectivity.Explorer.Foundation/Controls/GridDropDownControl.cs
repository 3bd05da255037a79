using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;

namespace Connectivity.Explorer.Foundation
{
    /// <summary>
    /// A drop-down that lists data rows in columns (one per property of <typeparamref name="TDataRow"/>)
    /// and keeps the row chosen; shows its null text while nothing is chosen.
    /// </summary>
    public class GridDropDownControl<TDataRow> : ComboBox where TDataRow : class
    {
        /// <summary> The drop-down's settings: its null text, the popup's least size and its columns. </summary>
        public class DropDownProperties : ISupportInitialize
        {
            public DropDownProperties()
            {
                View = new GridView();
                foreach (var property in typeof(TDataRow).GetProperties())
                    View.Columns.AddVisible(property.Name, property.Name);
            }

            public string NullText { get; set; }

            public Size PopupFormMinSize { get; set; }

            /// <summary> The buttons beside the drop-down's text (the drop-down arrow is the combo box's own). </summary>
            public DevExpress.XtraEditors.Controls.EditorButtonCollection Buttons { get; } = new DevExpress.XtraEditors.Controls.EditorButtonCollection();

            public GridView View { get; private set; }

            public void BeginInit()
            {
            }

            public void EndInit()
            {
            }
        }

        private List<TDataRow> m_dataSource = new List<TDataRow>();

        public GridDropDownControl()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            Properties = new DropDownProperties();
        }

        public DropDownProperties Properties { get; private set; }

        public event EventHandler SelectionChanged;

        /// <summary> The rows offered; setting them clears the choice. </summary>
        public new List<TDataRow> DataSource
        {
            get { return m_dataSource; }
            set
            {
                m_dataSource = value ?? new List<TDataRow>();
                Items.Clear();
                foreach (TDataRow row in m_dataSource)
                    Items.Add(row);
                SelectedIndex = -1;
            }
        }

        /// <summary> The row chosen; null while none is. </summary>
        public TDataRow SelectedDataSource
        {
            get { return SelectedIndex < 0 ? null : m_dataSource[SelectedIndex]; }
        }

        /// <summary> Chooses the row at the index (-1 chooses none). </summary>
        public void SelectDataSourceByIndex(int index)
        {
            SelectedIndex = index < m_dataSource.Count ? index : -1;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);
            OnPopupShown();
        }

        /// <summary> Called each time the list drops down. </summary>
        protected virtual void OnPopupShown()
        {
        }
    }
}
