using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Connectivity.Explorer.DocumentPS.Admin
{
    /// <summary>
    /// The dialog of a transition action's related file types: it shows the file-type control,
    /// checked from the action's flags. Flags always holds the "no related types" bit (1) beside
    /// the checked types' bits.
    /// </summary>
    public class ConfigureSecurityFiles : XtraForm
    {
        /// <summary> The bit set for every answer: no related file types beyond the ones checked. </summary>
        public const int RelatedTypesNone = 1;

        private readonly RelatedFileTypesControl m_relatedTypes;

        public ConfigureSecurityFiles(ActionHelper action, RelatedFileTypesControl relatedTypes)
        {
            m_relatedTypes = relatedTypes;
            m_relatedTypes.InitialFlags = action.flags;
            m_relatedTypes.Fill();

            Text = action.ActionString;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(300, 200);

            SimpleButton ok = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK };
            SimpleButton cancel = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel };
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            ok.SetBounds(ClientSize.Width - 170, 6, 75, 24);
            cancel.SetBounds(ClientSize.Width - 85, 6, 75, 24);
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            m_relatedTypes.Dock = DockStyle.Fill;
            Controls.Add(m_relatedTypes);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public int Flags
        {
            get { return m_relatedTypes.Flags | RelatedTypesNone; }
        }
    }
}
