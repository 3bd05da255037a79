using Autodesk.Revit.DB.Events;
using Autodesk.Vault.EdmAddIn.Revit.Commands;
using Autodesk.Vault.EdmAddIn.Revit.Biz;
using Autodesk.Vault.EdmAddIn.Revit.Common;
using DataManagement.Common.Logging;

namespace Autodesk.Vault.EdmAddIn.Revit.Applications.EventHandlers
{
    class DocumentCreated
    {
        /// <summary>
        /// There are something wrong with the document when it failed in opening the document.
        /// So we have to judge the status here.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="dcargs"></param>
        public void Handler(object sender, DocumentCreatedEventArgs dcargs)
        {
            //There are something wrong with the document when it failed in opening the document.
            //If the user log out vault and then log in vault, this method will be executed again, and it will resulted in null exception.
            //So I use the function IsSignedIn to solve this issue.
            var isSignedIn = VaultCommand.IsSignedIn();
            if (!isSignedIn) return;

            // Failed creations are skipped so the buttons are not refreshed for a document that
            // never came into being.
            if (dcargs.Status != RevitAPIEventStatus.Succeeded) return;

            Logger.LogInformation("Executing DocumentCreated.Handler");

            var lcBiz = ClassFactory.Resolve<ILifecycleBiz>();
            lcBiz.UpdateLifecycleButtons(dcargs.Document);
        }//end of method - DocumentCreated
    }//end of class - DocumentCreated
}
