/*
 * Edits a list of custom job type names in a one-column grid with Add and Remove buttons. The
 * names live in a List<string> that Populate copies into a DataTable bound to the grid, in list
 * order, so a row handle equals the list index. Add and Remove change the list first and then
 * rebuild the table through RefreshGrid. The Enable flag greys out the grid and label, turns the
 * buttons off and detaches the selection handler that keeps Remove's state current. Callers set
 * CustomJobTypeList, then call Populate, and read the edited list back from the same property.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

using Autodesk.DataManagement.Client.Framework;

using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Common.Utils;
using Connectivity.Services.Job;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Document.PS.Customization;

namespace Connectivity.Explorer.DocumentPS.Admin
{
    public partial class CustomJobTypesTabControl : UserControl
    {
        private const string CUSTOM_JOB_TYPE_COLUMN = "CustomJobType";

        private bool m_enable = true;

        /// <summary>
        /// The getter hands out the live list that Add and Remove change. The setter stores a copy
        /// of the given list and ignores null, keeping the previous list.
        /// </summary>
        public List<string> CustomJobTypeList
        {
            get
            {
                return m_customJobTypeList;
            }
            set
            {
                if (value != null)
                {
                    m_customJobTypeList = new List<string>(value);
                }
            }
        }
        private List<string> m_customJobTypeList;
        private DataTable m_dataSource;

        /// <summary>
        /// Setting this applies the new state immediately through SetEnable. OnSelectionChanged is
        /// wired only when Enable is assigned true, through SetViewState.
        /// </summary>
        public bool Enable
        {
            get
            {
                return m_enable;
            }
            set
            {
                m_enable = value;
                SetEnable();
            }
        }

        public CustomJobTypesTabControl()
        {
            InitializeComponent();
            // DesignMode is not yet set inside a constructor, so LicenseManager.UsageMode is what
            // detects the designer here.
            if(!DesignMode && LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                Initialize();
            }
        }

        /// <summary>
        /// Needs CustomJobTypeList set beforehand; it rebuilds the rows and selects the first one
        /// only when the control is enabled.
        /// </summary>
        public void Populate()
        {
            using (new CurrentCursorChanger(Cursors.WaitCursor))
            {
                m_customJobTypeGridView.BeginUpdate();
                GenerateDataSource();
                if(m_enable)
                {
                    m_customJobTypeGridView.SelectRow(0);
                }
                else
                {
                    m_customJobTypeGridView.UnselectRow(0);
                }
                SetButtonState();
                m_customJobTypeGridView.EndUpdate();
                m_customJobTypeGridView.RefreshData();
            }
        }

        private void Initialize()
        {
            m_customJobTypeList = new List<string>();
            // The table must exist before CreateDataTable, which adds its column to this field.
            m_dataSource = new DataTable();

            m_customJobTypeGridControl.DataSource = CreateDataTable();

            m_customJobTypeGridView.OptionsSelection.MultiSelect = true;
            // These lookups rely on the grid having built a column from the DataTable just
            // assigned as its data source.
            m_customJobTypeGridView.Columns[CUSTOM_JOB_TYPE_COLUMN].OptionsColumn.AllowFocus = false;
            m_customJobTypeGridView.Columns[CUSTOM_JOB_TYPE_COLUMN].OptionsColumn.ReadOnly = true;

            m_btnAdd.Image = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.Add);
            m_btnRemove.Image = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.Remove);
            m_imageList.Images.Add(FrameworkImages.GetImage(FrameworkImages.ImageIds16.Quickstart));
            m_imageList.Images.Add(FrameworkImages.GetImage(FrameworkImages.ImageIds16.EditText));

            m_btnAdd.Click += new EventHandler(OnAdd);
            m_btnRemove.Click += new EventHandler(OnRemove);

            SetButtonState();
            m_toolStrip.Renderer = new CustomToolStripSystemRenderer();
        }

        /// <summary>
        /// Runs once, from Initialize; a second call would throw because the table already has a
        /// column with this name.
        /// </summary>
        private DataTable CreateDataTable()
        {
            DataColumn column = new DataColumn(CUSTOM_JOB_TYPE_COLUMN, typeof(string));
            m_dataSource.Columns.Add(column);
            return m_dataSource;
        }

        private void GenerateDataSource()
        {
            // With a null list the table keeps its current rows.
            if (m_customJobTypeList == null )
                return;

            // Rows are rebuilt from scratch in list order, so list index i becomes row handle i
            // while the grid is neither sorted nor filtered.
            m_dataSource.Clear();
            
            DataRow row = null;
            foreach (string customJobType in m_customJobTypeList)
            {
                row = m_dataSource.NewRow();
                row[CUSTOM_JOB_TYPE_COLUMN] = customJobType;

                m_dataSource.Rows.Add(row);
            }
        }
        /// <summary>
        /// The handle is selected after the table is rebuilt, so it refers to the new rows; OnAdd
        /// passes Count - 1, which is handle 2 when the list grows to three names.
        /// </summary>
        private void RefreshGrid(int selectedRowHandler)
        {
            m_customJobTypeGridView.BeginUpdate();

            GenerateDataSource();
            m_customJobTypeGridControl.RefreshDataSource();

            m_customJobTypeGridView.RefreshData();
            m_customJobTypeGridView.SelectRow(selectedRowHandler);

            m_customJobTypeGridView.EndUpdate();
        }

        private void SetViewState()
        {
            if(m_enable)
            {
                m_customJobTypeGridView.Appearance.Row.ForeColor = SystemColors.WindowText;
                m_customJobTypeGridView.SelectionChanged += new SelectionChangedEventHandler(OnSelectionChanged);
                m_label.ForeColor = SystemColors.WindowText;
            }
            else
            {
                m_customJobTypeGridView.Appearance.Row.ForeColor = SystemColors.GrayText;
                m_customJobTypeGridView.SelectionChanged -= new SelectionChangedEventHandler(OnSelectionChanged);
                m_label.ForeColor = SystemColors.GrayText;
            }

            // The row fore colour is applied only while disabled; enabled rows keep the grid's
            // default colour.
            m_customJobTypeGridView.Appearance.Row.Options.UseForeColor = !m_enable;
            m_customJobTypeGridView.OptionsSelection.EnableAppearanceFocusedRow = m_enable;

            m_customJobTypeGridView.OptionsHint.ShowCellHints = m_enable;
        }
        private void SetButtonState()
        {
            m_btnAdd.Enabled = m_enable;
            // Remove needs at least one selected row as well as the enabled state.
            m_btnRemove.Enabled = m_enable && m_customJobTypeGridView.SelectedRowsCount > 0;
        }

        private void SetEnable()
        {
            SetViewState();
            SetButtonState();

            if(m_enable)
            {
                m_customJobTypeGridView.Appearance.Reset();
            } 
            else
            {
                // A single grey appearance, using the grid's font, is copied into every appearance
                // object of the view. Enabling resets them all to their defaults.
                AppearanceObject appearance = new AppearanceObject();
                appearance.ForeColor = Color.Gray;
                appearance.Font = m_customJobTypeGridControl.Font;
                foreach(AppearanceObject obj in m_customJobTypeGridView.Appearance)
                {
                    obj.Assign(appearance);
                }
            }
        }
        
        private void OnAdd(object sender, EventArgs e)
        {
            try
            {
                using (AddCustomJobTypeDialog dialog = new AddCustomJobTypeDialog())
                {
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        // The name is stored trimmed and appended at the end of the list, which
                        // makes Count - 1 its row handle after the rebuild.
                        CustomJobTypeList.Add(dialog.CustomJobTypeName.Trim());
                        RefreshGrid(CustomJobTypeList.Count - 1);
                    }
                }
            }
            catch (Exception ex)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex, null);
            }
        }

        private void OnRemove(object sender, EventArgs e)
        {
            try
            {
                if(m_customJobTypeGridView.SelectedRowsCount == 0)
                {
                    return;
                }

                // All handles are read before anything changes. The table is rebuilt only after
                // the loop, so each handle still points at its original row.
                int[] nHandles = m_customJobTypeGridView.GetSelectedRows();
                foreach (int handle in nHandles)
                {
                    DataRow row = m_customJobTypeGridView.GetDataRow(handle);
                    // List.Remove deletes the first matching name, so removal goes by value and
                    // not by position.
                    CustomJobTypeList.Remove(row[CUSTOM_JOB_TYPE_COLUMN].ToString());
                }

                // Selection returns to the first row because the removed rows' handles no longer
                // exist.
                RefreshGrid(0);
            }
            catch (Exception ex)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex, null);
            }
        }

        /// <summary>
        /// Keeps the Remove button in step with the selection; it is attached only while the
        /// control is enabled.
        /// </summary>
        private void OnSelectionChanged(Object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            SetButtonState();
        }
     }
}
