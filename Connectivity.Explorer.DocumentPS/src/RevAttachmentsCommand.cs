/*
 * Runs the revision attachments dialog for one selected file. It reloads the latest file, refuses
 * a lost or already checked-out file, checks the file out, and opens a form backed by a view
 * model. OK checks the file in with its dependencies, and any other result undoes the checkout.
 * Errors are reported, and a checkout this command made is undone in the catch block unless the
 * cancel path already did so. A multi-site sync provider is installed on VaultUtils for the
 * duration of the call and reset in finally.
 */
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Runtime;
using Connectivity.Request.Vault;
using System;
using System.Windows.Forms;
using Original = Connectivity.Explorer.Document;
using Connectivity.Request.Document;
using Connectivity.Services.Document;
using File = Connectivity.Services.Document.File;
using Folder = Connectivity.Services.Document.Folder;

namespace Connectivity.Explorer.DocumentPS
{
    [AssociatedObjectType(Type = typeof(FileExplorerObject))]
    [AssociatedObjectType(Type = typeof(FileVersionExplorerObject))]
    [AssociatedObjectType(Type = typeof(CustomEntityExplorerObject), AppliesToPreviewViewOnly = true)]
    public class RevAttachmentsCommand : ExplorerCommand
    {
        #region Constructor

        public RevAttachmentsCommand() { }

        #endregion // End Constructor

        #region Public Methods

        public override void OnExecute(ExplorerCommandContext context)
        {
            // Set first so the checkout request below receives this provider; the finally block
            // sets it back to null.
            VaultUtils.CommandMultiSiteSyncProvider = new MultiSiteSyncProvider(context, true);
            RevAttachmentsForm frm = null;
            File file = null;
            DialogResult dialogResult = DialogResult.None;
            // Marks that the cancel path has already started its own undo of the checkout, so the
            // catch block does not repeat it.
            bool isFileCheckedOut = false;

            try
            {
                File srcFile;
                Folder parentFolder;
                if (!Document.Utilities.GetSingleSelectedFileAndParentFolder(context, true, out srcFile, out parentFolder))
                    return;

                // bad input cases
                if (parentFolder == null || srcFile == null)
                {
                    // Nothing is automatically selected, so this is the right thing to do
                    return;
                }

                // The selected object may be stale, so the latest version is fetched; the
                // checked-out test, checkout, check-in and undo all use this instance.
                file = RequestWrapper.GetLatestFileRequestWrapper(srcFile);

                // File lost
                if (file == null)
                {
                    Library.ShowError(Resource.itemsLostFromSelectionSet, Document.Resource.errorDlgTitle);
                    return;
                }

                // File checked out
                if (file.CheckedOut)
                {
                    Library.ShowError(System.String.Format(
                                    Document.Resource.attachFileIsCheckedOut,
                                    srcFile.Name), Document.Resource.errorDlgTitle);
                    return;
                }

                //The file is now in checked out status
                RequestWrapper.CheckoutLatestFileVersionRequestWrapper(file, parentFolder, Environment.MachineName,
                                string.Empty, Document.Resource.checkoutForAttachments, (string)null, VaultUtils.CommandMultiSiteSyncProvider);


                // The view model gets a clone, while the original file instance is kept for the
                // check-in or undo that follows.
                Explorer.DocumentPS.ViewModel.RevAttachments viewModel =
                    new Explorer.DocumentPS.ViewModel.RevAttachments(parentFolder, srcFile, file.Clone());

                frm = new RevAttachmentsForm(viewModel);

                // Any result other than OK, including closing the form, goes to the undo branch.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    /// Checkin "file" if there are updated attachemnts, otherwise undo the checkout
                    bool promptCheckIn = Document.BreakLinkCmdsCache.Instance.BreakLink(CommandId.AttachFile);

                    viewModel.CheckinFileVersionWithDependencies(file, promptCheckIn);

                    // The change list is told about the file after check-in and after undo so the
                    // view shows its new state.
                    context.ChangeList.OnUpdate(new FileExplorerObject(file), true);
                }
                else
                {
                    // Both flags are set before the undo call, so if the undo throws, the catch
                    // block neither shows the error nor tries a second undo.
                    dialogResult = DialogResult.Cancel;
                    isFileCheckedOut = true;

                    //Undo the checkout
                    RequestWrapper.UndoCheckoutRequestWrapper(file, null);

                    context.ChangeList.OnUpdate(new FileExplorerObject(file), true);
                }
            }
            catch (Exception e)
            {
                // On the cancel path, errors are not shown to the user.
                if (dialogResult != DialogResult.Cancel)
                {
                    // A multi-site sync failure returns at once, without a message and without the
                    // undo below.
                    if (e is MultiSyncException)
                    {
                        return;
                    }
                    if (e is Autodesk.Connectivity.WebServices.VaultServiceErrorException)
                    {
                        Autodesk.Connectivity.WebServices.VaultServiceErrorException vaultError =
                            e as Autodesk.Connectivity.WebServices.VaultServiceErrorException;
                        // Error code 1003 gets the same lost-items message as a null latest file
                        // and returns without the undo below.
                        if (vaultError.ErrorCode == 1003)
                        {
                            // File lost, File is not versioned
                            Library.ShowError(Resource.itemsLostFromSelectionSet, Document.Resource.errorDlgTitle);
                            return;
                        }
                    }

                    Library.ShowError(e);
                }

                // The undo runs only when the file was loaded, reports checked out, and the cancel
                // path has not already undone it.
                if (file != null && file.CheckedOut && !isFileCheckedOut)
                {
                    //Undo the checkout
                    RequestWrapper.UndoCheckoutRequestWrapper(file, null);

                    context.ChangeList.OnUpdate(new FileExplorerObject(file), true);
                }
            }
            finally
            {
                // frm is still null when the command returned before the form was created.
                if (frm != null)
                {
                    frm.Dispose();
                }

                //reset the sync provider
                VaultUtils.CommandMultiSiteSyncProvider = null;
            }
        }

        /// <summary>
        /// Update the CommandState
        /// </summary>
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            File file = CommandUtils.GetSingleSelectedFile(context, true);
            commandState.Visible = true;

            // Disabled unless a single selected file is found and it is not checked out, matching
            // the check in OnExecute; the command stays visible either way.
            commandState.Enabled = false;
            if (file != null)
            {
                commandState.Enabled = !file.CheckedOut;
            }
        }

        #endregion
    }  // End class RevAttachmentsCommand
}
