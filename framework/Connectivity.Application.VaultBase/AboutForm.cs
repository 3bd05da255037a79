/*
 * Builds the About dialog in code from an AboutDataModel: the splash picture on top, four stacked
 * text labels, the licence link and an OK button, then applies the shared theme. The model is read
 * only in the constructor, so later changes to it never reach an open dialog. Clicking the link
 * hands the model's location to Process.Start, and any exception there is caught and shown as an
 * error message holding the location instead of escaping the click handler.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
using DevExpress.XtraEditors;

namespace Connectivity.Application.VaultBase
{
    /// <summary> The About dialog: splash image, name, version, copyright, trademark and licence agreement link. </summary>
    public class AboutForm : XtraForm
    {
        public AboutForm(AboutDataModel model)
        {
            Name = "AboutForm";
            Text = model.AboutDialogTitle;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(440, 330);

            PictureBox splash = new PictureBox { Name = "SplashImage", Image = model.SplashImage, Location = new Point(15, 15), Size = new Size(410, 120), SizeMode = PictureBoxSizeMode.Zoom };
            Controls.Add(splash);
            int top = 145;
            foreach (string[] line in new[]
            {
                new[] { "ApplicationName", model.ApplicationName },
                new[] { "Version", model.Version },
                new[] { "Copyright", model.Copyright },
                new[] { "TradeMark", model.TradeMark },
            })
            {
                Controls.Add(new LabelControl { Name = line[0], Text = line[1], AutoSize = false, Location = new Point(15, top), Size = new Size(410, 28) });
                top += 30;
            }
            LinkLabel eula = new LinkLabel { Name = "EULA", Text = "License Agreement", Location = new Point(15, top), AutoSize = true, Tag = model.EULALocation };
            // The location is read back from the clicked control's Tag rather than from the model.
            eula.LinkClicked += (s, e) => OpenLicenseAgreement((string)((Control)s).Tag);
            Controls.Add(eula);
            SimpleButton ok = new SimpleButton { Name = "OK", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(350, 295) };
            Controls.Add(ok);
            AcceptButton = ok;
            // OK is both accept and cancel button, so Enter and Esc each close the dialog with
            // DialogResult.OK.
            CancelButton = ok;
            WinFormsTheme.Instance.ApplyThemeToForm(this);
        }

        private static void OpenLicenseAgreement(string location)
        {
            try
            {
                Process.Start(location);
            }
            catch (Exception e)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(e.Message + "\n" + location, "License Agreement");
            }
        }
    }
}
