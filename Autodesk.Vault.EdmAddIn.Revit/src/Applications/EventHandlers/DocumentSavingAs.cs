using Autodesk.Revit.DB.Events;
using Autodesk.Vault.EdmAddIn.Revit.Common;
using Autodesk.Vault.EdmAddIn.Revit.Commands;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using DataManagement.Common.Logging;

namespace Autodesk.Vault.EdmAddIn.Revit.Applications.EventHandlers
{
    /// <summary>
    /// 2011-08-01 V2 为实现IDSC-1220需求进行修改：当碰到此handler时，如果项目已保存， 需要执行undo checkout本地文件操作，
    /// 因为接下来Revit会保存本地文件为新的文件名，如果此时processOnSaveAs不设置为true,则会存在“混淆”；而判断当前保存文件为文件
    /// 或为“重命名/保存为”使用的是一个中转全局状态变量，并没有与指定Document对象实例绑定。 
    /// </summary>
    public class DocumentSavingAs
    {
        /// <summary>
        /// Before the host writes the document under a new name, undoes the checkout of the old
        /// file so it is not left checked out under the old path.
        /// </summary>
        public void Handler(object sender, DocumentSavingAsEventArgs dcargs)
        {
            try
            {
                Logger.LogInformation("Executing DocumentSavingAs.Handler");

                //There are something wrong with the document when it failed in opening the document.
                //If the user log out vault and then log in vault, this method will be executed again, and it will resulted in null exception.
                //So I use the function IsSignedIn to solve this issue.
                var isSignedIn = VaultCommand.IsSignedIn();
                if (!isSignedIn) return;

                var doc = dcargs.Document;
                // An unsaved document has no file on disk, so there is nothing to undo.
                if (string.IsNullOrEmpty(doc.PathName))
                {
                    UpadteLCButtons(dcargs);
                    return;
                }

                var vaultFile = ClassFactory.Resolve<IVaultFile>();
                var fileSystem = ClassFactory.Resolve<IFileSystem>();
                //这样较循环查找表达式似乎快些？
                //不管路径多深，保存下来的是一个文件还是一系列文件，路径似乎不会变化，正确与否？
                var vaultFilePath = vaultFile.GetVaultFileByLocalFilePath(doc.PathName);
                if (vaultFilePath == null)
                {
                    UpadteLCButtons(dcargs);
                    return;
                }

                // The old local file is set read-only after its checkout is undone, matching how
                // checked-in files are kept locally.
                vaultFile.UndoCheckOut(vaultFilePath, string.Empty);
                fileSystem.SetFileReadonly(doc.PathName, true);

                UpadteLCButtons(dcargs);
            }
            catch
            {
                Logger.LogInformation(" Undo Checkout in DocumentSavingAs handler Failed...");
            }
        }

        /// <summary>
        /// Has an empty body; every call in Handler currently does nothing.
        /// </summary>
        private static void UpadteLCButtons(DocumentSavingAsEventArgs dcargs)
        {
        }
    }//end of class DocumentSavingAs
}
