/*
 * Shows the mappings of one portal in a grid and lets the user add or remove them.
 * Populate(portal) copies the portal's Mappings into m_shownMappings, which is the list bound to
 * the grid. Every row change after the first, and every add or remove, asks the parent control to
 * validate the combo box first. An add or remove updates the view model, the portal's Mappings and
 * the shown list, then raises OnMappingEdited. SetViewModel, ParentControl and Populate must all
 * be called before the buttons are used or the focus moves a second time.
 */
using System;
using System.Windows.Forms;
using Connectivity.Explorer.Portal.Admin.ViewModel;
using Autodesk.DataManagement.Client.Framework.Forms.Controls.Utils;

using DevExpress.XtraGrid.Views.Base;
using Connectivity.Explorer.Portal.Utils;
using Connectivity.Common.Utils;
using System.Collections.Generic;
using System.ComponentModel;


namespace Connectivity.Explorer.Portal.Admin
{
    public partial class MappingInfoControl : UserControl
    {
        private AdminPortalViewModel m_adminViewModel;

        private PortalDefinition m_selectedPortal;
        private List<MappingDefinition> m_shownMappings;

        private MappingsDetailControl m_parentControl;
        private DevExpress.XtraEditors.ComboBoxEdit m_parentValidatedCmbBoxControl;
        /// <summary>
        /// Handle of the last focused row that passed validation, restored when validation fails.
        /// </summary>
        private int m_prevRowPos;

        public delegate void MappingSelectedEventHandler(object sender, MappingSelectedEventArgs args);
        public event MappingSelectedEventHandler OnMappingFocusedRowChanged;

        public event EventHandler OnMappingEdited;

        public List<MappingDefinition> ShownMappings
        {
            get { return m_shownMappings; }
        }


        public DevExpress.XtraEditors.ComboBoxEdit ValidatedCmbBoxControl
        {
            get { return m_parentValidatedCmbBoxControl; }
            internal set { m_parentValidatedCmbBoxControl = value; }
        }

        public MappingsDetailControl ParentControl
        {
            get { return m_parentControl; }
            internal set { m_parentControl = value; }
        }

        public MappingInfoControl()
        {
            InitializeComponent();
            Initialize();
            
            m_addToolStripButton.Image = PortalImages.GetImage(PortalImages.ImageIds16.Create);
            m_removeToolStripButton.Image = PortalImages.GetImage(PortalImages.ImageIds16.Delete);
            m_stateInfoToolStrip.Renderer = new ThemedToolStripRendererWithoutBorder();
        }

        private void Initialize()
        {
            m_addToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_addToolStripButton.Visible = true;
            m_removeToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_removeToolStripButton.Visible = true;

            m_mappingsGridView.FocusedRowChanged +=new FocusedRowChangedEventHandler(OnStateInfoGridView_FocusedRowChanged);
            // Field names must match property names on the bound MappingDefinition objects, or the
            // column shows nothing.
            m_vaultPathColumn.FieldName = "VaultPath";            
            m_scheduledColumn.FieldName = "ScheduledString";
            m_actionColumn.FieldName = "ActionString";

            // Only visible columns lose filtering and become read-only.
            for (int i = 0; i < m_mappingsGridView.Columns.Count; i++)
            {
                if (m_mappingsGridView.Columns[i].Visible)
                {
                    m_mappingsGridView.Columns[i].OptionsFilter.AllowFilter = false;
                    m_mappingsGridView.Columns[i].OptionsColumn.ReadOnly = true;
                }
            }

            // The ascending VaultPath sort is set before any data is bound and stays in force each
            // time the grid is rebound.
            SortGridData();
        }

        /// <summary>
        /// While true, the first focus change skips validation, so ParentControl need not be set
        /// for it.
        /// </summary>
        private bool m_firstTimeFocused = true;
        private void OnStateInfoGridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            if (!m_firstTimeFocused && !ValidateControls())
            {
                // Focus goes back to the last accepted row, so the user stays on the row whose
                // edits failed.
                m_mappingsGridView.FocusedRowHandle = m_prevRowPos;
                return;
            }

            m_prevRowPos = e.FocusedRowHandle;
            // GetRow returns null for a handle with no data row, such as when the grid is empty.
            // An empty MappingDefinition is used instead, so subscribers never receive null.
            MappingDefinition mappingProc = m_mappingsGridView.GetRow(m_prevRowPos) as MappingDefinition;
            if (mappingProc == null)
            {
                mappingProc = new MappingDefinition();
            }
            if (OnMappingFocusedRowChanged != null)
            {
                MappingSelectedEventArgs args = new MappingSelectedEventArgs(mappingProc);
                OnMappingFocusedRowChanged(this, args);
            }
            this.m_firstTimeFocused = false;
        }

        private void m_addToolStripButton_Click(object sender, EventArgs e)
        {
            // Validation runs only when a row is selected. With an empty grid there is nothing to
            // validate.
            if (m_mappingsGridView.SelectedRowsCount != 0 && !ValidateControls())
            {
                return;
            }  

            NewMappingPathDialog dialog = new NewMappingPathDialog(m_selectedPortal);
            dialog.ShowDialog();
            if (dialog.DialogResult == DialogResult.OK)
            {
                var procedure = dialog.NewMapping;                
                // The new mapping goes into the view model, the portal and the shown list. Removal
                // undoes all three, so they stay in step.
                m_adminViewModel.AddMapping(procedure, m_selectedPortal);

                m_selectedPortal.Mappings.Add(procedure);
                m_shownMappings.Add(procedure);

                // The bound list is the same instance, so a refresh picks up the appended item
                // without rebinding.
                m_stateInfoGridControl.RefreshDataSource();

                if (m_mappingsGridView.RowCount > 0)
                {
                    // The new item's list index, Count-1, is turned into a row handle, because
                    // sorting by VaultPath may place it elsewhere. With four mappings, index 3
                    // maps to wherever its path sorts. Focusing it raises FocusedRowChanged, which
                    // notifies listeners.
                    m_mappingsGridView.FocusedRowHandle = m_mappingsGridView.GetRowHandle(m_shownMappings.Count-1);
                }

                // The button's sender and arguments are passed on, not this control.
                if (this.OnMappingEdited != null)
                    OnMappingEdited(sender, e);
            }
        }

        private bool ValidateControls()
        {
            // A fresh CancelEventArgs is built on each call, and only the returned bool is used.
            return m_parentControl.ValidateControl(this.ValidatedCmbBoxControl, new CancelEventArgs());
        }

        private void m_removeToolStripButton_Click(object sender, EventArgs e)
        {
            // The button acts only when exactly one row is selected and validation passes. The
            // mapping removed is the focused row.
            if (m_mappingsGridView.SelectedRowsCount == 1 && ValidateControls())
            {
                MappingDefinition procedure = m_mappingsGridView.GetFocusedRow() as MappingDefinition;
    
                if (procedure == null)
                {
                    return;
                }

                m_adminViewModel.DeleteMapping(procedure);
                                
                m_selectedPortal.Mappings.Remove(procedure);
                m_shownMappings.Remove(procedure);

                // Unlike add, removal rebinds the grid fully and then moves the selection to the
                // first row.
                Populate();
                SelectFirstMapping();

                if (this.OnMappingEdited != null)
                    OnMappingEdited(sender, e);
            }
        }

        public void HideMappingEditButtons()
        {
            // The buttons stay visible but are disabled.
            m_addToolStripButton.Enabled = false;
            m_removeToolStripButton.Enabled = false;
            
        }

        public void SetViewModel(AdminPortalViewModel viewModel)
        {
            m_adminViewModel = viewModel;
        }

        public void SelectFirstMapping()
        {
            // Row 0 is selected whenever the grid has at least one row.
            if (m_mappingsGridView.RowCount > 0)
            {
                m_mappingsGridView.SelectRow(0);
            }
        }

        public void Populate(PortalDefinition portal)
        {            
            // A new list is built each time, so removals from the grid list are separate from the
            // portal's list. A null portal gives an empty grid.
            m_shownMappings = new List<MappingDefinition>();
           
            this.m_selectedPortal = portal;

            this.m_selectedPortal?.Mappings.ForEach(m => {               
                m_shownMappings.Add(m);
             });

            Populate();
        }

        internal void RefreshGridData()
        {
            m_mappingsGridView.RefreshData();
        }

        internal void SortGridData()
        {
            m_mappingsGridView.BeginSort();
            m_vaultPathColumn.SortOrder = (SortOrder)DevExpress.Data.ColumnSortOrder.Ascending;
            // Setting the sort between BeginSort and EndSort makes the grid re-sort once.
            m_mappingsGridView.EndSort();
        }

        private void Populate()
        {            
            using (new CurrentCursorChanger(Cursors.WaitCursor))
            {
                m_mappingsGridView.BeginUpdate();
                // Clearing DataSource first forces the grid to rebind even when the list instance
                // is unchanged.
                m_stateInfoGridControl.DataSource = null;
                m_stateInfoGridControl.DataSource = m_shownMappings;                
                m_mappingsGridView.EndUpdate();
            }
            // Column widths are fitted after binding so they match the new content.
            m_mappingsGridView.BestFitColumns(true);
        }
    }

    /// <summary>
    /// Carries the focused mapping. This control never passes null; an empty mapping stands in when
    /// no row is focused.
    /// </summary>
    public class MappingSelectedEventArgs : EventArgs
    {
        private MappingDefinition m_selectedMapping;

        public MappingDefinition SelectedMapping
        {
            get { return m_selectedMapping; }
        }

        public MappingSelectedEventArgs(MappingDefinition currentMapping)
        {
            m_selectedMapping = currentMapping;
        }

    }
}
