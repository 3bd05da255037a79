/*
 * Shows and edits lifecycle watermarks through a WatermarkSetupController. The constructor lists
 * the lifecycle definitions. Each selection rebinds the grid to the watermarks the controller
 * returns for that definition, and OK asks the controller to save. Save passes no rows to the
 * controller, so what gets saved is whatever state the controller keeps after the grid's edits.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Item.Admin
{
    /// <summary>
    /// The lifecycle watermarks of the DWF views: pick a lifecycle definition, edit the watermark
    /// of each of its states (text, font, size, position); OK saves them all on the server.
    /// </summary>
    public class CustomizeWatermarkDialog : XtraExplorerDialog
    {
        private readonly WatermarkSetupController m_controller;
        private readonly ComboBox m_definitions = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly DataGridView m_watermarks = new DataGridView { AllowUserToAddRows = false, AllowUserToDeleteRows = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };

        public CustomizeWatermarkDialog(WatermarkSetupController controller)
        {
            m_controller = controller;
            Text = "Lifecycle Watermarks";
            ClientSize = new Size(560, 320);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;

            m_definitions.SetBounds(8, 8, 300, 22);
            m_definitions.DisplayMember = "DisplayName";
            m_watermarks.SetBounds(8, 38, 544, 240);
            m_watermarks.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Button ok = new Button { Text = "OK", Bounds = new Rectangle(396, 288, 75, 25), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(477, 288, 75, 25), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            ok.Click += (s, e) => Save();
            Controls.AddRange(new Control[] { m_definitions, m_watermarks, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;

            // The handler is attached before the list is filled, so setting index 0 below fires it
            // and loads the first definition's watermarks. With no definitions, the grid is never
            // bound.
            m_definitions.SelectedIndexChanged += (s, e) => ShowDefinition(m_definitions.SelectedItem as LifecycleDefinition);
            foreach (LifecycleDefinition definition in ItemUI.LifecycleDefinitions())
                m_definitions.Items.Add(definition);
            if (m_definitions.Items.Count > 0)
                m_definitions.SelectedIndex = 0;
        }

        /// <summary> Shows the watermarks of the definition's states; a definition without any shows none. </summary>
        private void ShowDefinition(LifecycleDefinition definition)
        {
            // A fresh list is built on every selection, so rows from the previously shown
            // definition never carry over.
            BindingList<WatermarkingParameter> rows = new BindingList<WatermarkingParameter>();
            if (definition != null)
            {
                // A definition the controller has no entry for throws KeyNotFoundException. That
                // exception is swallowed and, like a null list, leaves the grid empty.
                try
                {
                    LifecycleWatermarkList watermarks = m_controller.GetLifecycleWatermarkDefinitions(definition.Id);
                    if (watermarks != null)
                    {
                        foreach (WatermarkingParameter watermark in watermarks)
                            rows.Add(watermark);
                    }
                }
                catch (KeyNotFoundException)
                {
                }
            }
            m_watermarks.DataSource = rows;
        }

        private void Save()
        {
            // Commits the cell still being edited, so its value reaches the bound row before the
            // controller saves.
            m_watermarks.EndEdit();
            // On failure the dialog stays open with the edits intact. The OK button has no
            // DialogResult of its own, so this is the only path that closes the dialog with OK.
            if (m_controller.UpdateWatermarkDefinitions())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
    }
}
