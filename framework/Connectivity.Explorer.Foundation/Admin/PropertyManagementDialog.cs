/*
 * Fills a details list when the form loads. It sends one GetPropertyDefinitions request over the
 * application's connection through the shared request executor, then adds a row for each returned
 * definition, sorted by display name. Each row shows the name, the data type's display name, and
 * the system and active flags as True or False text.
 */
using System.Linq;
using System.Windows.Forms;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Common;

namespace Connectivity.Explorer.Foundation.Admin
{
    /// <summary>
    /// The property administration dialog: lists every property definition the server holds, active
    /// or not, with its data type and whether it is a system definition.
    /// </summary>
    public class PropertyManagementDialog : Form
    {
        private readonly ListView m_definitions = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };

        public PropertyManagementDialog()
        {
            Text = "Properties";
            Width = 560;
            Height = 420;
            StartPosition = FormStartPosition.CenterParent;
            m_definitions.Columns.Add("Name", 220);
            m_definitions.Columns.Add("Data Type", 120);
            m_definitions.Columns.Add("System", 80);
            m_definitions.Columns.Add("Active", 80);
            Button close = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            Controls.Add(m_definitions);
            Controls.Add(close);
            CancelButton = close;
            // The request is sent on the Load event, when the form is first shown, not when it is
            // built.
            Load += (sender, e) => LoadDefinitions();
        }

        private void LoadDefinitions()
        {
            GetPropertyDefinitions request = new GetPropertyDefinitions(ExplorerApp.Application.GetVdfConnection());
            // Turning the active filter off brings back inactive definitions as well.
            request.FilterByActive = false;
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            // Clearing first keeps rows from being doubled if the list is loaded again.
            m_definitions.Items.Clear();
            foreach (PropertyDefinition definition in request.Result.Values.OrderBy(d => d.DisplayName))
            {
                bool system = definition.ServerDefinition != null && definition.ServerDefinition.IsSys;
                // Both flags come from the server definition. Without one, a definition shows as
                // not system but active.
                bool active = definition.ServerDefinition == null || definition.ServerDefinition.IsAct;
                m_definitions.Items.Add(new ListViewItem(new[] { definition.DisplayName, Connectivity.Request.Foundation.Shared.PropertyUtils.GetPropertyDataTypeName(definition.DataType), system.ToString(), active.ToString() }));
            }
        }
    }
}
