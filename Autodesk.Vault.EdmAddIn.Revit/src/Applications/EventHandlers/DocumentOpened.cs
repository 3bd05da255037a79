using Autodesk.Revit.DB.Events;
using Autodesk.Vault.EdmAddIn.Revit.Commands;
using Autodesk.Vault.EdmAddIn.Revit.Biz;
using Autodesk.Vault.EdmAddIn.Revit.Common;
using DataManagement.Common.Logging;

namespace Autodesk.Vault.EdmAddIn.Revit.Applications.EventHandlers
{
    class DocumentOpened
    {
        public void Handler(object sender, DocumentOpenedEventArgs dcargs)
        {
            //There are something wrong with the document when it failed in opening the document.
            //If the user log out vault and then log in vault, this method will be executed again, and it will resulted in null exception.
            //So I use the function IsSignedIn to solve this issue.
            var isSignedIn = VaultCommand.IsSignedIn();
            if (!isSignedIn) return;

            // Failed opens are skipped, since the document may be left incomplete.
            if (dcargs.Status != RevitAPIEventStatus.Succeeded) return;

            Logger.LogInformation("Executing DocumentOpened.Handler");

            var lcBiz = ClassFactory.Resolve<ILifecycleBiz>();

            lcBiz.UpdateLifecycleButtons(dcargs.Document);
        }//end of method - DocumentOpened
    }
}
