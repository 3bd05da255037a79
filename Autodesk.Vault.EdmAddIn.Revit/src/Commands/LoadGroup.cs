/*
 * Copies model groups from a project stored in the vault into the active model. The command asks
 * for one .rvt in the vault file picker, retrieves that version to a local path, opens it as a
 * second document and lists its groups. The groups picked in the dialog are copied into the active
 * model in one transaction. Once the source is open, it is closed unsaved on every exit, whether
 * the command succeeds, fails or is cancelled.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Vault.EdmAddIn.Revit.Biz;
using Autodesk.Vault.EdmAddIn.Revit.Common;
using Autodesk.Vault.EdmAddIn.Revit.ViewModels.LoadGroup;
using Autodesk.Vault.EdmAddIn.Revit.Views.LoadGroup;

namespace Autodesk.Vault.EdmAddIn.Revit.Commands;

using Resources = Autodesk.Vault.EdmAddIn.Revit.Resources.Resources;

/// <summary>
/// Load group: the user picks a project in the vault; it is retrieved and opened, its groups are
/// listed in the group picker, and the chosen groups are copied into the active model.
/// </summary>
[Regeneration(RegenerationOption.Manual),
Transaction(TransactionMode.Manual)]
internal class LoadGroup : VaultCommand
{
    private const string DIALOGTYPE_LOADGROUP = "LoadGroup";

    public override Result OnExecute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        var userDialog = ClassFactory.Resolve<IUserDialog>();
        var filters = new List<SelectEntitySettings.EntityFilter>
        {
            new SelectEntitySettings.EntityRegularExpressionFilter(Resources.LoadGroupSelectProjectDialogTitle, @"(?i)\.rvt$", "FILE")
        };
        var results = userDialog.SelectFileFromVault(Resources.LoadGroupSelectProjectDialogTitle, Resources.LoadGroupActionButtonText, DIALOGTYPE_LOADGROUP,
            "ID_LOADGROUP_REVIT", true, true, true, false, true, new List<string> { ".rvt" }, null, filters);
        var fileVersion = userDialog.GetFileVesion(results);
        if (fileVersion == null)
            return Result.Cancelled;

        // The retrieval follows the picker's release-biased and latest choices, and a null result
        // ends as cancelled before any document is opened.
        var project = ClassFactory.Resolve<IRetrieveFileBiz>().RetrieverVaultFile(fileVersion, results.ReleaseBiased, results.IsLatest);
        if (project == null)
            return Result.Cancelled;
        Document target = commandData.Application.ActiveUIDocument.Document;
        Document source = commandData.Application.Application.OpenDocumentFile(project.TargetPathInfo.PhysicalPath);
        try
        {
            var viewModel = new SelectGroupsViewModel(source);
            // A source with no groups fails with a message rather than showing an empty picker,
            // and the finally block still closes it.
            if (viewModel.AllGroupData.Count == 0)
            {
                message = Resources.NoGroupsToLoadError;
                return Result.Failed;
            }
            using var dialog = new SelectGroup(viewModel);
            if (dialog.ShowDialog() != DialogResult.OK)
                return Result.Cancelled;

            using var transaction = new Autodesk.Revit.DB.Transaction(target, Resources.LoadGroupTransactionName);
            transaction.Start();
            // Only the ids of the chosen parent groups are copied, and Transform.Identity keeps
            // them at their source coordinates. An exception here skips Commit, and the using
            // disposes the transaction.
            ElementTransformUtils.CopyElements(source, dialog.ParentGroupsToLoad.Select(g => g.Id).ToList(), target, Transform.Identity, new CopyPasteOptions());
            transaction.Commit();
            return Result.Succeeded;
        }
        finally
        {
            source.Close(false);
        }
    }

    /// <summary> Groups are loaded into an open model. </summary>
    public override bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
    {
        // Adds the need for an open model to the base sign-in check, since the copy targets
        // ActiveUIDocument.Document.
        return base.IsCommandAvailable(applicationData, selectedCategories) && applicationData.ActiveUIDocument != null;
    }
}
