using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Explorer.Admin;
using DevExpress.XtraEditors;

namespace Connectivity.Explorer.Document.Admin
{
    /// <summary> An administration page that shows the setting controls registered for it, created in registration order and stacked. </summary>
    public class RegisteredControlsPage : XtraUserControl, IAdminInitializer
    {
        private readonly IAdminInitializer[] m_initializers;

        protected RegisteredControlsPage(IEnumerable<Type> controlTypes, string caption)
        {
            Control[] controls = controlTypes.Select(t => (Control)Activator.CreateInstance(t)).ToArray();
            m_initializers = controls.OfType<IAdminInitializer>().ToArray();
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
            panel.Controls.AddRange(controls);
            Controls.Add(panel);
            Text = caption;
        }

        /// <summary>Controls are initialized in order; the first one to refuse stops the rest.</summary>
        public bool Initialize(AdminToolRightsTypeEnum rightsType)
        {
            return m_initializers.All(initializer => initializer.Initialize(rightsType));
        }
    }
}
