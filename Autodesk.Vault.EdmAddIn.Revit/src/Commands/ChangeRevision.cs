/*
 * Revit command that changes the revision of the active model's vault file through the Explorer
 * ChangeRevision dialog and serves as the dialog step of the lifecycle base class. It returns the
 * revised File with the same master id when revision succeeds and the input file otherwise. Server
 * restrictions raised while revising are shown in a restrictions dialog.
 */
using System;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Windows.Forms;
using Connectivity.Explorer.Framework;
using System.Linq;
using Autodesk.Revit.Attributes;
using Autodesk.Vault.EdmAddIn.Revit.Biz;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.Utils;
using Connectivity.Services.Document;
using Connectivity.Request.Foundation.Currency;
using Autodesk.Revit.UI;
using Autodesk.Vault.EdmAddIn.Revit.Resources;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Library;
using Connectivity.Explorer.DocumentPS;
using Connectivity.Explorer.DocumentPS.ViewModel;
using Connectivity.Explorer.Document;

namespace Autodesk.Vault.EdmAddIn.Revit.Commands
{
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual), Journaling(JournalingMode.NoCommandData)]
    class ChangeRevision :ChangeLifecycle
    {
        protected override File ChangeLifecycleUsingDialog(File file)
        {
            var lifecycleBiz = ClassFactory.Resolve<ILifecycleBiz>();

            List<FileVersion> fileVersions = new List<FileVersion>();
            // Starts as the input file, so a cancelled dialog, no match or an exception all return
            // the file unchanged.
            File returnedFile = file;

            fileVersions.Add(file.FileVersion);
            // The view model works on IEntity lists, so the single file version is wrapped and
            // cast; it is both constructed with and initialized with that one version.
            var viewModel = new global::Connectivity.Explorer.DocumentPS.ViewModel.ChangeRevision(new List<IEntity>(fileVersions.Cast<IEntity>()));
            viewModel.Initialize(false, new List<IEntity>(fileVersions.Cast<IEntity>()));
            using (var editReivisionDialog = new ChangeRevisionDialog(viewModel))
            {
                try
                {
                    if (editReivisionDialog.ShowDialog() == DialogResult.OK)
                    {
                        var revisedEntities = viewModel.ReviseEntities(editReivisionDialog.CheckedEntityVersions);
                        if (revisedEntities != null)
                        {
                            // Only the revised file whose MasterId matches the input file is
                            // returned; other revised entities are ignored.
                            foreach (File file2 in revisedEntities.Cast<File>())
                            {
                                if (file2.MasterId == file.MasterId)
                                {
                                    returnedFile = file2;

                                    break;
                                }
                            }
                        }
                    }
                }
                catch(Exception e)
                {
                    // Versions collected by the view model are used to resolve a master id from a
                    // restriction into a file name.
                    var entityVersions = viewModel.CollectedEntityVersions.Cast<FileVersion>().ToList();
                    var restrictions = ExceptionParser.GetRestrictions(e);
                    if(restrictions.Count > 0)
                    {
                        var reasonPairs = new System.Collections.ArrayList();
                        // For code 4000, Params[0] must parse as a positive master id, or the raw
                        // error is shown instead. Params[1] is formatted into the message, and the
                        // name stays empty when no collected version matches.
                        if (restrictions[0].RestrictionCode == 4000)
                        {
                            string sourceEntityName = string.Empty;
                            int sourceMasterId = 0;
                            if(!int.TryParse(restrictions[0].Params[0], out sourceMasterId) || sourceMasterId <= 0)
                            {
                                Library.ShowError(e, null);

                                return returnedFile;
                            }

                            foreach (FileVersion target in entityVersions)
                            {
                                if (target.MasterId == sourceMasterId)
                                {
                                    sourceEntityName = target.File.Name;

                                    break;
                                }
                            }
                            reasonPairs.Add(new RestrictionsDialog.RestrictionReasonPair(sourceEntityName, string.Format(Resources.Resources.ChangeRevisionDialog_RevisionUnaviaiable, restrictions[0].Params[1])));
                        }
                        else if (restrictions[0].RestrictionCode == 1001)
                        {
                            reasonPairs.Add(new RestrictionsDialog.RestrictionReasonPair(restrictions[0].Params[0], Resources.Resources.ChangeRevisionDialog_FileCheckedOutError));
                        }

                        // For any other code the list stays empty, yet the dialog is still shown
                        // with its header text.
                        RestrictionsDialog dlg = new RestrictionsDialog(reasonPairs)
                        {
                            Buttons = RestrictionsDialog.ButtonConfiguration.OK,
                            Type = RestrictionsDialog.DialogType.Error
                        };
                        var applicationTitle = ExplorerApp.Application.Title;
                        var headerText = Resources.Resources.ChangeRevisionDialog_ReviseErrorInfoText;
                        var footerText = string.Empty;
                        var headerTextToolTip = Resources.Resources.RestrictionsDialog_promptText;

                        dlg.SetMessagesExplicit(applicationTitle, headerText, footerText, headerTextToolTip);
                        dlg.ShowDialog();
                    }
                    else
                    {
                        // Without restrictions, the raw error is shown only when
                        // HasDuplicatedNames returns false; otherwise nothing is shown here.
                        if (!Utils.RequestWrapper.HasDuplicatedNames(entityVersions))
                        {
                            Library.ShowError(e, null);
                        }
                    }
                }
            }

            return returnedFile;
        }
    }
}
