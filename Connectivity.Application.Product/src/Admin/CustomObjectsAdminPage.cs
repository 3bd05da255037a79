/*
 * Builds an administration tab with an icon, a caption and a Configure button whose click opens
 * the custom object definitions form. The overridden properties give the tab's title, its help
 * topic and its rights type.
 */
using System;
using System.Windows.Forms;
using Connectivity.Explorer.Admin;
using Connectivity.Explorer.DocumentPS;
using Connectivity.Explorer.DocumentPS.Admin;

namespace Connectivity.Explorer.Product.Admin
{
    /// <summary> The administration page of custom objects, registered by type with the administration dialog; its button opens the custom object definitions. </summary>
    public class CustomObjectsAdminPage : AdminTab
    {
        public CustomObjectsAdminPage()
        {
            // The 32-pixel icon spans x 12 to 44, so the label and button placed at x 56 start 12
            // pixels to its right.
            PictureBox picture = new PictureBox { Location = new System.Drawing.Point(12, 12), Size = new System.Drawing.Size(32, 32), Image = DocumentPSImages.GetImage(DocumentPSImages.ImageIds32.CustomObjects) };
            Label label = new Label { Location = new System.Drawing.Point(56, 12), AutoSize = true, Text = "Define the kinds of custom objects, their icons and security." };
            Button button = new Button { Name = "m_customObjectsButton", Location = new System.Drawing.Point(56, 40), AutoSize = true, Text = "Configure..." };
            button.Click += m_customObjectsButton_Click;
            Controls.AddRange(new Control[] { picture, label, button });
        }

        public override string Label
        {
            get { return "Custom Objects"; }
        }

        public override string HelpKeyword
        {
            get { return "ID_CUSTOM_OBJECT_CONFIGURE.htm"; }
        }

        public override AdminToolRightsTypeEnum AdminTabType
        {
            get { return AdminToolRightsTypeEnum.UserTool; }
        }

        private void m_customObjectsButton_Click(object sender, EventArgs e)
        {
            // ShowDialog blocks until the form closes, and the using block then disposes it, so
            // each click builds a fresh form.
            using (CustomObjectsForm form = new CustomObjectsForm())
                form.ShowDialog();
        }
    }
}
