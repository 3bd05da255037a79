using Autodesk.Revit.DB.Events;
using Autodesk.Vault.EdmAddIn.Revit.Commands;
using Autodesk.Vault.EdmAddIn.Revit.Biz;
using Autodesk.Vault.EdmAddIn.Revit.Common;
using DataManagement.Common.Logging;

namespace Autodesk.Vault.EdmAddIn.Revit.Applications.EventHandlers
{
    public class DocumentSavedAs
    {
        /// <summary>
        /// 当操作保存项目为向导时，不会触发当前项目对自己项目运行服务的引用；
        /// 也不会执行项目卸载操作，因此改用Opened方法解决Bug IDSC-1161,IDSC-1194; 2011/07/13
        /// 引用问题亦会影响向导行为，通过转移注册Opened方法解决IDSC-1161后，影响IDSC-1194
        /// </summary>
        /// <param name="sender"></param>
        public void Handler(object sender, DocumentSavedAsEventArgs dcargs)
        {
            // Exceptions are logged and swallowed so the save-as in the host is not interrupted.
            try
            {
                Logger.LogInformation("Executing DocumentSavedAs.Handler");

                //There are something wrong with the document when it failed in opening the document.
                //If the user log out vault and then log in vault, this method will be executed again, and it will resulted in null exception.
                //So I use the function IsSignedIn to solve this issue.
                var isSignedIn = VaultCommand.IsSignedIn();
                if (!isSignedIn) return;

                // Only refreshes the lifecycle buttons for the document under its new name.
                UpadteLCButtons(dcargs);
            }
            catch
            {
                Logger.LogInformation(" Undo Checkout in DocumentSavedAs handler Failed...");
            }
        }

        private static void UpadteLCButtons(DocumentSavedAsEventArgs dcargs)
        {
            var lcBiz = ClassFactory.Resolve<ILifecycleBiz>();
            lcBiz.UpdateLifecycleButtons(dcargs.Document);
        }
    }
}
