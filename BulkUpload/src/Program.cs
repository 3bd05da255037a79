/*
 * Starts the wizard: loads the saved preferences, builds the wizard form, and runs the message
 * loop only if the controller's Start accepts that form.
 */
using System;
using System.Windows.Forms;

namespace BulkUpload
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Autodesk.DataManagement.Client.Framework.Forms.Library.ApplicationPreferences.Load();
            WizardForm form = new WizardForm();
            if (WizardController.Instance.Start(form))
                Application.Run(form);
        }
    }
}
