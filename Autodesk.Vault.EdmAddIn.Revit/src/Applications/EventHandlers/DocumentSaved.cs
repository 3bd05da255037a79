using Autodesk.Revit.DB.Events;
using Autodesk.Vault.EdmAddIn.Revit.Commands;
using Autodesk.Vault.EdmAddIn.Revit.Utils;
using Autodesk.Vault.EdmAddIn.Revit.Common;
using Autodesk.Vault.EdmAddIn.Revit.Biz;
using DataManagement.Common.Logging;

namespace Autodesk.Vault.EdmAddIn.Revit.Applications.EventHandlers
{
    public class DocumentSaved
    {
        /// <summary>
        /// 2011-08-04, 调整DocumentSaved事件处理机制时加入次handler,以免其尝试获取当前项目对自己项目运行服务的引用，
        /// 并验证赋值与否。
        /// </summary>
        /// <param name="sender"></param>
        public void Handler(object sender, DocumentSavedEventArgs dcargs)
        {
            // Any failure is logged and swallowed so it does not interrupt the host's save.
            try
            {
                Logger.LogInformation("Executing DocumentSaved.Handler");

                //There are something wrong with the document when it failed in opening the document.
                //If the user log out vault and then log in vault, this method will be executed again, and it will resulted in null exception.
                //So I use the function IsSignedIn to solve this issue.
                var isSignedIn = VaultCommand.IsSignedIn();
                // The sign-in check is inside the try, so even a failure while checking sign-in is
                // swallowed.
                if (!isSignedIn) return;

                var lcBiz = ClassFactory.Resolve<ILifecycleBiz>();
                lcBiz.UpdateLifecycleButtons(dcargs.Document);
            }
            catch
            {
                Logger.LogInformation("DocumentSaved handler Failed...");
            }
        }
    }//end of class - DocumentSaved
}
