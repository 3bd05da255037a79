/*
 * Opens the file attached to a change order record: the selected file version is swapped for its
 * file's latest version, a parent folder is chosen, and the shared open command does the opening.
 * After opening, the files that command lists for update are sent to the explorer's change list.
 * Files in that list that are checked out are first fetched again in one latest-files request. The
 * same open command instance also sets enablement in OnUpdate. A failure in the change-list step
 * only refreshes the form; any other failure is shown to the user as an error.
 */
using System;
using System.Collections.Generic;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.DocumentPS;
using Connectivity.Services.Document;
using Autodesk.DataManagement.Client.Framework.Forms;
using System.Windows.Forms;


namespace Connectivity.Explorer.ChangeOrderFW
{
    [AssociatedObjectType(Type = typeof(COAssociatedRecordFile))] 
    public class COOpenFileCommand: ExplorerCommand
    {
        public override void OnExecute(ExplorerCommandContext context)
        {
            try
            {
                // A null result means there is no usable single selection, so the command quietly
                // does nothing.
                FileVersion associatedRecordFile = 
                    COAssociatedRecordUtils.GetSingleSelectedFileVersion(context);
                if (associatedRecordFile == null)
                {
                    return;
                }
                List<Connectivity.Services.Document.File> tFiles = new List<Connectivity.Services.Document.File>();
                tFiles.Add(associatedRecordFile.File);
                // The selected version may be an older one; this request replaces the list with
                // the file's latest record, and its FileVersion is what gets opened.
                tFiles = Connectivity.Explorer.Document.RequestWrapper.GetLatestFilesRequestWrapper(tFiles, false);
                if (tFiles == null || tFiles.Count == 0)
                {
                    return;
                }
                // Only the first entry is read, because exactly one file was requested.
                FileVersion fileVersion = tFiles[0].FileVersion;
                // With more than one parent folder the user is prompted, and cancelling opens
                // nothing.
                Services.Document.Folder parentFolder = GetFolderForSelectedFile(
                    context, associatedRecordFile.File, true);
                if (parentFolder == null)
                {
                    return;
                }

                // Execute gets both the latest version and the originally selected associated
                // version, plus the chosen folder.
                m_openCommand.Execute(context, fileVersion, associatedRecordFile, parentFolder, false);

                try
                {
                    // The update list is read only after Execute has run on the same m_openCommand
                    // instance. Files that are not checked out go straight to the change list;
                    // checked-out ones are collected to be fetched again first.
                    List<Connectivity.Services.Document.File> fileList = m_openCommand.GetUpdateList();
                    List<Connectivity.Services.Document.File> latestOutList = new List<Connectivity.Services.Document.File>();
                    foreach (Connectivity.Services.Document.File tmpFile in fileList)
                    {
                        if (tmpFile.CheckedOut)
                        {
                            latestOutList.Add(tmpFile);
                        }
                        else
                        {
                            context.ChangeList.OnUpdate(new FileExplorerObject(tmpFile), true);
                        }
                    }
                    if (latestOutList.Count > 0)
                    {
                        // The records returned by this batch request are the ones reported, not
                        // the copies from the update list.
                        List<Connectivity.Services.Document.File> latestFileList = RequestWrapper.GetLatestFilesRequestWrapper(latestOutList, true);
                        foreach (Connectivity.Services.Document.File tmpFile in latestFileList)
                        {
                            context.ChangeList.OnUpdate(new FileExplorerObject(tmpFile), true);
                        }
                    }
                }
                catch
                {
                   // A failure while updating the change list is not reported as an error, because
                   // the open has already happened; the whole form is refreshed instead.
                   ExplorerApp.Application.RefreshForm();
                }

                
            }
            catch (Exception ex)
            {
                Library.ShowError(ex, null);
            }
        }

        /// <summary>
        /// Returns null when the file has no parent folder array, and the only folder when there is
        /// one. With several folders it returns the user's dialog choice (null on cancel), or the
        /// first folder when bPromptUser is false.
        /// </summary>
        private Services.Document.Folder GetFolderForSelectedFile(ExplorerCommandContext context, 
                                Connectivity.Services.Document.File file, bool bPromptUser)
        {
            Services.Document.Folder[] folders = file.ParentFolders;
            if (folders == null)
            {
                return null;
            }
            Services.Document.Folder folder = folders[0];

            if (folders.Length > 1)
            {
                if (bPromptUser)
                {
                    SelectFolder selectFolder = new SelectFolder(file, folders);
                    if (selectFolder.ShowDialog() == DialogResult.OK)
                    {
                        folder = selectFolder.SelectedFolder;
                    }
                    else
                    {
                        folder = null;
                    }
                }
                else
                {
                    folder = folders[0];
                }
            }
            return folder;
        }

        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            // so that this command is always visible, even though we don't allow
            // it to execute for some selections.
            commandState.Visible = true;
            commandState.Enabled = true;

            FileVersion associatedRecordFile = 
                COAssociatedRecordUtils.GetSingleSelectedFileVersion(context);
            // The true set just above is overwritten here by the open command's own check of the
            // current selection; that selection may be null.
            commandState.Enabled = m_openCommand.GetCommandState(associatedRecordFile);
        }

        /// <summary>
        /// OnExecute and OnUpdate share this one instance; OnExecute asks it for its update list
        /// after Execute.
        /// </summary>
        Connectivity.Explorer.DocumentPS.OpenCommand m_openCommand = new Connectivity.Explorer.DocumentPS.OpenCommand();
    }
}
