/*
 * Builds the change-order page of the administration dialog by stacking seven panels in one
 * scrolling column. Only four of those panels take part in Initialize: workflow, routing,
 * properties and markup folder. They are initialized in that order. The enablement, notification
 * and options panels are added for display only.
 */
using System.Windows.Forms;
using Connectivity.Explorer.Admin;
using Connectivity.Explorer.ChangeOrderFW.Admin.Controls;

namespace Connectivity.Explorer.ChangeOrderFW.Admin
{
    /// <summary>
    /// The change-order page of the administration dialog. It hosts the enablement, workflow,
    /// routing, properties, markup folder, notification and options panels.
    /// </summary>
    public class ChangeOrderGlobalAdminPage : AdminTab, IAdminInitializer
    {
        private readonly IAdminInitializer[] m_initializers;

        public ChangeOrderGlobalAdminPage()
        {
            ChangeOrderWorkflowDefinitionControl workflow = new ChangeOrderWorkflowDefinitionControl();
            RoutingDefinitionControl routing = new RoutingDefinitionControl();
            ChangeOrderPropertiesControl properties = new ChangeOrderPropertiesControl();
            ChangeOrderMarkupFolderControl markupFolder = new ChangeOrderMarkupFolderControl();
            // These four are the only panels that Initialize reaches; the three panels created
            // inline below are never initialized by this page.
            m_initializers = new IAdminInitializer[] { workflow, routing, properties, markupFolder };

            // A top-down flow without wrapping keeps one panel per row, and AutoScroll lets the
            // page scroll when they overflow.
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
            panel.Controls.AddRange(new Control[]
            {
                new COEnablementControl(), workflow, routing, properties, markupFolder,
                new ChangeOrderNotificationControl(), new ChangeOrderOptionsControl(),
            });
            Controls.Add(panel);
        }

        public override string Label
        {
            get { return Resource.ChangeOrderGlobalAdminPageName; }
        }

        public override string HelpKeyword
        {
            get { return "ID_CHANGEORDERADMIN.htm"; }
        }

        public override AdminToolRightsTypeEnum AdminTabType
        {
            get { return AdminToolRightsTypeEnum.UserTool; }
        }

        /// <summary>Panels are initialized in order; the first one to refuse stops the rest.</summary>
        public bool Initialize(AdminToolRightsTypeEnum rightsType)
        {
            foreach (IAdminInitializer initializer in m_initializers)
            {
                // A refusal makes the whole page report false, and the panels after it in the
                // array are not initialized.
                if (!initializer.Initialize(rightsType))
                    return false;
            }
            return true;
        }
    }
}
