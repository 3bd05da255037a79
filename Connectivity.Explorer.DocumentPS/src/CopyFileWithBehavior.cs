/*
 * Handles the copy command's CopyFileWithBehavior event by adding the copied file to the target
 * folder, using the file class, hidden flag and original file taken from the copy operation.
 * Register must be called before the handler runs, and the static instance only guards against
 * subscribing twice. Within one event, the first handler to see PreviouslyHandled as false does
 * the work, and the flag then tells later subscribers to skip.
 */
using Autodesk.Connectivity.WebServices;

using Connectivity.Application.VaultBase;

namespace Connectivity.Explorer.DocumentPS
{
    internal class CopyFileWithBehavior
    {
        private static CopyFileWithBehavior m_instance;

        private CopyFileWithBehavior()
        {
        }

        internal static bool Register()
        {
            if (m_instance == null)
            {
                m_instance = new CopyFileWithBehavior();
                Connectivity.Explorer.Document.CopyCommand.CopyFileWithBehavior += new Connectivity.Explorer.Document.CopyFileWithBehavior(CopyCommand_CopyFileWithBehavior);
            }
            return true;
        }
        private static void CopyCommand_CopyFileWithBehavior(object sender, ref Connectivity.Services.Document.File addedFile, Connectivity.Explorer.Document.CopyFileWithBehaviorEventArgs e)
        {
            if (!e.PreviouslyHandled)
            {
                Connectivity.Request.DocumentPS.Requests.Folder.AddFileWithBehaviors request =
                    new Connectivity.Request.DocumentPS.Requests.Folder.AddFileWithBehaviors(
                                            ConnectionManager.Instance.Connection,
                                            e.Folder,
                                            e.OpNode.FullyQualifiedNewFile,
                                            e.Comment,
                                            e.Dependencies,
                                            e.BomData,
                                            e.OpNode.FileVersion.FileClass,
                                            e.OpNode.FileVersion.File.Hidden,
                                            e.OpNode.OriginalFileVersion.File);

                Connectivity.Common.RequestRuntimeManager.Instance.RequestExecutor.Execute( request);

                // The new file reaches the copy command through the ref parameter and is assigned
                // only when this handler performed the add.
                addedFile = request.Result;
            }

            e.PreviouslyHandled = true;
        }
    }
}
