/*
 * Lists all units of measure from a MetricMgr, sorted by name, and lets the user add a unit or a
 * family through child dialogs or delete the selected unit. Every change is followed by FillUnits,
 * which reads the list again. Because MetricMgr clears its caches after a create or delete, that
 * read goes back to the server. Each ListView row carries its UnitOfMeasure in Tag, which
 * SelectedUnit reads back. UpdateButtons reruns on every fill and every selection change.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.Item.Admin
{
    /// <summary>
    /// The item admin dialog that lists the vault's units of measure (name, symbol, base unit and
    /// conversion factor) and adds units and families (through AddUnitDialog and AddFamilyDialog,
    /// which read and create units through metricMgr) or deletes a unit.
    /// </summary>
    public class ManageUnitsDialog : XtraExplorerDialog
    {
        /// <summary> The units as this dialog's add dialogs read and create them. </summary>
        public MetricMgr metricMgr = new MetricMgr();

        private readonly ListView m_unitsList = new ListView();
        private readonly Button m_addUnitButton = new Button();
        private readonly Button m_addFamilyButton = new Button();
        private readonly Button m_deleteButton = new Button();
        private readonly Button m_okButton = new Button();

        public ManageUnitsDialog()
        {
            Text = "Units of Measure";
            Width = 560;
            Height = 400;

            m_unitsList.View = View.Details;
            m_unitsList.FullRowSelect = true;
            m_unitsList.MultiSelect = false;
            m_unitsList.SetBounds(10, 10, 420, 340);
            m_unitsList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_unitsList.Columns.Add("Name", 150);
            m_unitsList.Columns.Add("Symbol", 70);
            m_unitsList.Columns.Add("Base unit", 110);
            m_unitsList.Columns.Add("Conversion", 80);
            m_unitsList.SelectedIndexChanged += (s, e) => UpdateButtons();

            AddButton(m_addUnitButton, "Add unit...", 10, OnAddUnit);
            AddButton(m_addFamilyButton, "Add family...", 40, OnAddFamily);
            AddButton(m_deleteButton, "Delete", 70, OnDelete);
            // The OK button closes the dialog in its click handler and also carries
            // DialogResult.OK, so the caller sees OK.
            AddButton(m_okButton, "OK", 320, (s, e) => Close());
            m_okButton.DialogResult = DialogResult.OK;
            AcceptButton = m_okButton;

            Controls.Add(m_unitsList);
            // The list is filled on Load rather than in the constructor, so the units are fetched
            // only when the dialog is shown.
            Load += (s, e) => FillUnits();
        }

        private void AddButton(Button button, string text, int top, EventHandler click)
        {
            button.Text = text;
            button.SetBounds(440, top, 95, 25);
            button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button.Click += click;
            Controls.Add(button);
        }

        private UnitOfMeasure SelectedUnit
        {
            // With MultiSelect off, this yields the one selected unit, or null when nothing is
            // selected.
            get { return m_unitsList.SelectedItems.Count == 1 ? (UnitOfMeasure)m_unitsList.SelectedItems[0].Tag : null; }
        }

        private void FillUnits()
        {
            m_unitsList.Items.Clear();
            var units = metricMgr.GetAllUnitsOfMeasure();
            foreach (UnitOfMeasure unit in units.OrderBy(u => u.Name))
            {
                // The base unit is looked up by Id in the same list; if no unit has that Id, the
                // column is left blank.
                UnitOfMeasure baseUnit = units.FirstOrDefault(u => u.Id == unit.BaseUnitOfMeasureId);
                // The factor is formatted with the current culture, so 0.5 may show as 0,5 on some
                // systems.
                ListViewItem row = new ListViewItem(new[] { unit.Name, unit.Abbreviation, baseUnit == null ? string.Empty : baseUnit.Name, unit.ConversionFactor.ToString() });
                row.Tag = unit;
                m_unitsList.Items.Add(row);
            }
            UpdateButtons();
        }

        /// <summary> A base unit that other units are converted from cannot be deleted. </summary>
        private void UpdateButtons()
        {
            UnitOfMeasure unit = SelectedUnit;
            // For a base unit this calls BaseUnitOfMeasureInUse, which reloads the units from the
            // server when the cache is empty. So a selection change right after a create or delete
            // costs a round trip.
            m_deleteButton.Enabled = unit != null && !(unit.IsBase && metricMgr.BaseUnitOfMeasureInUse(unit));
        }

        private void OnAddUnit(object sender, EventArgs e)
        {
            using (AddUnitDialog dialog = new AddUnitDialog(this))
                dialog.ShowDialog(this);
            // The list is refreshed whether or not the dialog ended with OK, so any unit it
            // created appears.
            FillUnits();
        }

        private void OnAddFamily(object sender, EventArgs e)
        {
            using (AddFamilyDialog dialog = new AddFamilyDialog(this))
                dialog.ShowDialog(this);
            FillUnits();
        }

        private void OnDelete(object sender, EventArgs e)
        {
            UnitOfMeasure unit = SelectedUnit;
            if (unit == null)
                return;
            try
            {
                // A failed delete is reported and the list is still refreshed. A successful delete
                // clears the manager's caches, so FillUnits then reloads from the server.
                metricMgr.DeleteUnitOfMeasure(unit.Id);
            }
            catch (Exception ex)
            {
                Library.ShowError(ex);
            }
            FillUnits();
        }
    }
}
