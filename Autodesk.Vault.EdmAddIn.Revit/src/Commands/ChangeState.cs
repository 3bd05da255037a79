/*
 * Runs a lifecycle state change on one file through a dialog and returns the file the server
 * handed back, or the passed-in file when nothing changed or something failed.
 * ChangeLifecycleUsingDialog wraps the file's version as a one-item entity list, builds the view
 * model and shows the dialog. On OK it applies definition changes and then state-only changes,
 * trying each even if the other threw. Any exception goes to Execute_HandledException, which shows
 * server restrictions in a restrictions dialog or otherwise reports the error. On success, the
 * changed entity with the same MasterId replaces the caller's file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Library;
using Autodesk.Revit.Attributes;
using Autodesk.Vault.EdmAddIn.Revit.Biz;
using Autodesk.Vault.EdmAddIn.Revit.Resources;
using Autodesk.Vault.EdmAddIn.Revit.Utils;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Explorer.DocumentPS;
using Connectivity.Explorer.DocumentPS.ViewModel;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Request.DocumentPS.Requests.Entities;
using File = Connectivity.Services.Document.File;

namespace Autodesk.Vault.EdmAddIn.Revit.Commands;

using Resources = Autodesk.Vault.EdmAddIn.Revit.Resources.Resources;

[Regeneration(RegenerationOption.Manual),
Transaction(TransactionMode.Manual),
Journaling(JournalingMode.NoCommandData)]
internal class ChangeState : ChangeLifecycle
{
    #region Implementation of ILifecycleCommand
    protected override File ChangeLifecycleUsingDialog(File file)
    {
        var lifecycleBiz = ClassFactory.Resolve<ILifecycleBiz>();
        var fileVersions = new List<global::Connectivity.Services.Document.FileVersion> { file.FileVersion };
        var entities = fileVersions.Cast<global::Connectivity.Request.Foundation.Currency.IEntity>();
        // The view model receives the file's current version, typed as a generic entity, as its
        // only item.
        var viewModel = new ChangeLifecycleState(@entities.ToList());
        using (var dialog = new ChangeStateDialog(viewModel))
        {
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // If the view model has no entities after OK, there is nothing to apply, so the
                // original file comes back unchanged.
                if (viewModel.Entities == null)
                    return file;

                LifecycleEntities definitionChangedEntities = null;
                LifecycleEntities stateChangedEntities = null;
                Exception excp = null;

                // The two steps sit in separate try blocks so a failure in the first does not skip
                // the second. If both throw, only the later exception is kept in excp.
                try
                {
                    definitionChangedEntities = viewModel.ExecuteLifecycleStateChange_ChangeDefinitions(dialog.Comment);
                }
                catch (Exception ex)
                {
                    excp = ex;
                }

                try
                {
                    stateChangedEntities = viewModel.ExecuteLifecycleStateChange_ChangeStateOnly(dialog.Comment);
                }
                catch (Exception ex)
                {
                    excp = ex;
                }

                // If either step failed, the original file is returned, even when the other step
                // went through.
                if (excp is not null)
                {
                    Execute_HandledException(viewModel, viewModel.Entities, excp);
                    return file;
                }

                // Concat merges the results of both steps so the loop below can look for this file
                // in either set.
                var modifiedEntities = LifecycleEntities_Extensions.Concat(definitionChangedEntities, stateChangedEntities);
                if (modifiedEntities is not null)
                {
                    // Every modified entity is cast to File, so a non-File entity here would throw
                    // InvalidCastException.
                    foreach (global::Connectivity.Request.Foundation.Currency.IEntity entity in modifiedEntities.Entities)
                    {
                        var f = (File)entity;
                        // The match uses MasterId, not object identity, because the returned
                        // entity is a different object from the one passed in.
                        if (f.MasterId == file.MasterId)
                        {
                            file = f; //Update file object directly to be second object on edit, so don't need to call db for getting info again.
                            break;
                        }
                    }
                }
            }
        }
        return file;
    }

    /// <summary>
    /// Turns a failed change into user feedback. With no parsed restrictions it shows the raw
    /// error, unless the entities have duplicated names. With restrictions it builds a list, picks
    /// a message by entity type and shows an OK-only warning dialog.
    /// </summary>
    private void Execute_HandledException(ChangeLifecycleState viewModel, IEnumerable<global::Connectivity.Request.Foundation.Currency.IEntity> entities, Exception ex)
    {
        if (viewModel is null || entities is null)
            return;

        IList<Autodesk.DataManagement.Client.Framework.Currency.ExceptionRestriction> restrictions =
                        ExceptionParser.GetRestrictions(ex);

        if (restrictions is null || restrictions.Count == 0)
        {
            // Special logic for duplicated file names at second edit of same name
            if (!RequestWrapper.HasDuplicatedNames((entities.Cast<File>().Select(f => f.FileVersion))))
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex);
            }
            return;
        }

        LifecycleEntities invalidEntities = null;
        // BuildRestriction fills invalidEntities through the ref argument, and the message choice
        // below depends on it.
        var restrictionsList = viewModel.BuildRestriction(restrictions, ref invalidEntities);

        if (restrictionsList is not null)
        {
            // display intransitable dialog
            string dialogMessage = null;
            // The message depends only on the type of the first invalid entity. For example, a
            // folder first gives the folder message even if files follow. An empty set throws
            // ArgumentException.
            if (invalidEntities.Entities.Count() > 0)
            {
                var checkFirstEntity = invalidEntities.Entities.First();
                if (checkFirstEntity is File || checkFirstEntity is global::Connectivity.Services.Document.FileVersion)
                    dialogMessage = Resources.restrictionDialogMessage_IntransitableFiles;
                else if (checkFirstEntity is global::Connectivity.Services.Document.Folder)
                    dialogMessage = Resources.restrictionDialogMessage_IntransitableFolders;
                else if (checkFirstEntity is global::Connectivity.Services.Document.CustomEntity)
                {
                    var entity = checkFirstEntity as global::Connectivity.Services.Document.CustomEntity;
                    // For custom entities, the plural display name of the entity's class is
                    // fetched synchronously from the server and put into the message.
                    var crKind = new GetCustomEntitySubtypeByEntityClassId(ConnectionManager.Instance.Connection, entity.EntityClassId);
                    RequestRuntimeManager.Instance.RequestExecutor.Execute(crKind);
                    var customEntityKind = crKind.Result;
                    dialogMessage = string.Format(Resources.restrictionDialogMessage_IntransitableCustomEntities, customEntityKind.PluralDisplayName);
                }
                else if (ex is Autodesk.Connectivity.Extensibility.Framework.ExtensionException extensionExceptions)
                {
                    // An ExtensionException whose first entity matches none of the types above is
                    // rethrown to the caller. For any other exception, dialogMessage stays null
                    // and the dialog shows no message text.
                    throw ex;
                }
            }
            else
                throw new System.ArgumentException("restrictedEntities Files Folders and CustomEntities are all empty");

            var restrictionDialog = new global::Connectivity.Explorer.Framework.RestrictionsDialog(restrictionsList) { ItemsDisplay = true };
            restrictionDialog.SetMessagesExplicit(ExplorerApp.Application.Title, dialogMessage, string.Empty,
                Resources.RestrictionsDialog_promptText);
            restrictionDialog.Type = global::Connectivity.Explorer.Framework.RestrictionsDialog.DialogType.WarningOrError;
            restrictionDialog.Buttons = global::Connectivity.Explorer.Framework.RestrictionsDialog.ButtonConfiguration.OK;

            restrictionDialog.ShowDialog();
        }
    }
    #endregion
}
