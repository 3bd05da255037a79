/*
 * Customizes the file open command for file and file version objects. It turns off the base
 * version-number check and narrows when the check-out prompt appears. The prompt is shown only
 * when the base logic wants it, the file is not a design document under Vault Office, and the
 * opened version is the tip version of the tip revision.
 */
using System;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework;

using Autodesk.DataManagement.Client.Framework.Vault.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Library;

using Autodesk.DataManagement.Client.Framework.Forms;
using static Autodesk.DataManagement.Client.Framework.Forms.Library;

using Connectivity.Common;
using Connectivity.Request.Runtime;
using Connectivity.Request.Vault;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Document;
using Connectivity.Application.VaultBase;

namespace Connectivity.Explorer.DocumentPS
{
    /// <summary>
    /// File open command
    /// </summary>
    [AssociatedObjectType(Type = typeof(FileExplorerObject))]
    [AssociatedObjectType(Type = typeof(FileVersionExplorerObject))]
    public class OpenCommand : Document.OpenCommand
    {
        #region Constructor

        public OpenCommand() : base() { }


        #endregion // End Constructor

        /// <override/>
        protected override bool NeedToCheckVersionNumber()
        {
            // Returning false makes the base open command skip its version-number check.
            return false;
        }

        /// <override/>
        protected override bool NeedToShownCheckOutPromptDialog(Connectivity.Services.Document.FileVersion latestFv, Connectivity.Services.Document.FileVersion currentFv)
        {
            bool retVal = base.NeedToShownCheckOutPromptDialog(latestFv, currentFv);

            if (ExplorerApp.IsVaultOffice)
            {
                // if it is Vault Office, don't need to show dialog
                retVal = retVal && !ExplorerApp.IsDesiginDocument(latestFv.Name);
            }

            // Example: the base returns true and this is not Vault Office, but the current version
            // is an older version within its revision, so no prompt is shown.
            return retVal && currentFv.RevisionInfo.IsTipVersionOfTipRevision;
        }
    }  // End class OpenCommand
}
