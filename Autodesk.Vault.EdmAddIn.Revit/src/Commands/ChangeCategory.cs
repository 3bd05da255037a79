/*
 * Replaces the lifecycle-change step inherited from ChangeLifecycle with a category change for one
 * Vault file. The file's version is wrapped in an EntityChangeCategory view model and shown in a
 * ChangeCategoryForm. When the user confirms, the change is submitted with a fixed check-in
 * message, and the matching file is picked out of the edited results. Errors are shown to the user
 * here and not rethrown, so the caller simply receives a file either way.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.Vault.EdmAddIn.Revit.Utils;
using Autodesk.Vault.EdmAddIn.Revit.Biz;
using Autodesk.Vault.EdmAddIn.Revit.Resources;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Explorer.DocumentPS;
using Connectivity.Explorer.DocumentPS.ViewModel;
using Connectivity.Request.Document.Currency;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Document.Objects;
using Connectivity.Services.Document;

namespace Autodesk.Vault.EdmAddIn.Revit.Commands
{
    /// <summary>
    /// NoCommandData journaling keeps this command's data out of the Revit journal, while
    /// transactions and regeneration are left to the code.
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual), Journaling(JournalingMode.NoCommandData)]
    class ChangeCategory :ChangeLifecycle
    {
        /// <summary>
        /// Returns the updated file for the same master id when the change succeeds. Otherwise it
        /// returns the original file, including after an error has been shown.
        /// </summary>
        protected override File ChangeLifecycleUsingDialog(File file)
        {
            var lifecycleBiz = ClassFactory.Resolve<ILifecycleBiz>();
            // Starting from the input file covers every path that does not find a match: a
            // cancelled dialog, a null result, no matching entry, or a caught exception.
            File returnedFile = file;
            // The view model is built over a one-item list holding only this file's version, and
            // the form shares the view model's Service.
            var changeCategoryViewModel = new EntityChangeCategory(new List<IEntity> { file.FileVersion });
            using ( var changeCategoryForm = new ChangeCategoryForm(changeCategoryViewModel.Service, changeCategoryViewModel))
            {
                try
                {
                    if (changeCategoryForm.ShowDialog() == DialogResult.OK)
                    {
                        // SubmitChanges may return several edited entities; only a FileVersion
                        // with the same master id as the input replaces the result.
                        var editedStates = changeCategoryViewModel.SubmitChanges(Resources.Resources.ChangeCategoryCheckinMessage);
                        if (editedStates != null)
                        {
                            foreach (var editedState in editedStates)
                            {
                                if (editedState is FileVersion)
                                {
                                    File file2 = ((FileVersion)editedState).File;
                                    // Files are matched on MasterId rather than by comparing File
                                    // references, so a result for a different file is never
                                    // returned.
                                    if (file2.MasterId == file.MasterId)
                                    {
                                        returnedFile = file2;

                                        // Only the first matching FileVersion is used; any later
                                        // entries are ignored.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // When the error carries restriction reasons, they are listed in a dialog; any
                    // other error is shown as a plain error.
                    ArrayList restrictionReasonPairList = RestrictionUtils.GetRestrictionReasonPairList(ex);
                    // A null list means the exception carried no restriction reasons.
                    if (restrictionReasonPairList != null)
                    {
                        using (RestrictionsDialog dlg = new RestrictionsDialog(restrictionReasonPairList))
                        {
                            dlg.SetMessagesExplicit(Resources.Resources.ChangeCategory_ChangeCategoryError, Resources.Resources.ChangeCategory_Restic_TextInfo, null, string.Empty);
                            dlg.ShowDetails = true;
                            dlg.ShowDialog();
                        }
                    }
                    else
                    {
                        Library.ShowError(ex, null);
                    }
                }
            }
            // The method returns here whether the change succeeded, was cancelled, or failed.
            return returnedFile;
        }
    }
}
