/*
 * Base for Revit commands that bring a Vault file into the active project as a link or an import.
 * OnExecute checks the active view, lets the user pick a file version in a Vault selection dialog
 * with a link-option side bar, attaches UI callbacks to the chosen LinkOption and passes both to
 * ILinkFileBiz. Subclasses supply the caption, button, help topic, link or import mode, extension
 * list and filters, and the regex constants here serve those filters. The private dialog helpers
 * are the callbacks for site, view, sheet, layer and message prompts; the selection helpers return
 * null when the user cancels.
 */
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Settings;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Results;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Vault.EdmAddIn.Revit.Biz;
using Autodesk.Vault.EdmAddIn.Revit.Common;
using Autodesk.Vault.EdmAddIn.Revit.Controls;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.Resources;
using Autodesk.Vault.EdmAddIn.Revit.Views;
using Connectivity.Services.Document;

namespace Autodesk.Vault.EdmAddIn.Revit.Commands;

using Resources = Autodesk.Vault.EdmAddIn.Revit.Resources.Resources;
using Autodesk.Vault.EdmAddIn.Revit.Views.LinkFile;

internal abstract class LinkImport : VaultCommand
{
    /// <summary>
    /// Dialog type key passed to SelectFileFromVault for both link and import commands.
    /// </summary>
    private const string DIALOGTYPE_LINK = "LinkImport";

    /// <summary>
    /// Each pattern matches a name that ends in its extension, for example "Tower.rvt" for
    /// PROJECT_EXPR.
    /// </summary>
    protected const string PROJECT_EXPR = @".*(\.rvt)$";
    protected const string DWG_EXPR = @".*(\.dwg)$";
    protected const string DXF_EXPR = @".*(\.dxf)$";
    protected const string DGN_EXPR = @".*(\.dgn)$";
    protected const string SAT_EXPR = @".*(\.sat)$";
    protected const string SKP_EXPR = @".*(\.skp)$";
    protected const string DWF_EXPR = @".*(\.dwf)$";
    protected const string DWFX_EXPR = @".*(\.dwfx)$";
    protected const string BMP_EXPR = @".*(\.bmp)$";
    protected const string JPG_EXPR = @".*(\.jpg)$";
    protected const string JPEG_EXPR = @".*(\.jpeg)$";
    protected const string PNG_EXPR = @".*(\.png)$";
    protected const string TIF_EXPR = @".*(\.tif)$";
    protected const string IFC_EXPR = @".*(\.ifc)$";
    protected const string IFCXML_EXPR = @".*(\.ifcXML)$";
    protected const string IFCZIP_EXPR = @".*(\.ifcZIP)$";

    /// <summary>
    /// Hooks each subclass fills in; SelectFileVersionFromVault and InitFilters read them each time
    /// the dialog is built.
    /// </summary>
    protected abstract string GetDialogCaption();
    protected abstract string GetDialogButton();
    protected abstract string GetDialogHelpString();
    protected abstract bool IsLinkCommand();
    protected abstract List<string> GetSupportedTypes(bool isSupportedProjects);
    protected abstract List<SelectEntitySettings.EntityFilter> InitFilters(bool supportProjects);

    #region Implementation of IExternalCommand

    public override Result OnExecute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        // Without an active document and view there is nothing to link into, so the command fails
        // at once.
        if (commandData is null || commandData.Application is null
            || commandData.Application.ActiveUIDocument is null
            || commandData.Application.ActiveUIDocument.ActiveView is null)
        {
            return Result.Failed;
        }

        var currentView = commandData.Application.ActiveUIDocument.ActiveView;
        // Schedules cannot host linked or imported files, so the user gets a message and the
        // command ends as Cancelled rather than Failed.
        if (currentView is ViewSchedule)
        {
            var vdf = ClassFactory.Resolve<IVDF>();
            vdf.ShowMessage(Resources.CannotLinkIntoSchedule, Resources.LinkDialog_Caption,
                Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.OK);
            return Result.Cancelled;
        }
        // Only plan, section and 3D views count as supporting other file types. A drafting view,
        // for instance, gives false, and this value reaches GetSupportedTypes and InitFilters.
        var supportOtherFileTypes = currentView is ViewPlan or ViewSection or View3D;

        // Popup a dialog so user can select a file to be imported
        LinkOption linkOption;
        var fileVersion = SelectFileVersionFromVault(supportOtherFileTypes, out linkOption);

        // Result is cancel or something
        if (fileVersion is null)
        {
            return Result.Cancelled;
        }

        // The callbacks are attached only after selection because the LinkOption exists only once
        // the dialog has returned a file.
        linkOption.RVTSelectSiteHandler = SelectSite;
        linkOption.RVTMessageBoxHandler = ShowMessageBox;
        linkOption.RVTMessageYesNoBoxHandler = ShowMessageBoxYesNo;
        linkOption.RVTSelectModelViewHandler = SelectModelView;
        linkOption.RVTSelectModelSheetsHandler = SelectModelSheets;
        linkOption.RVTLinkDwfMarkupsToRevitSheetsHandler = LinkDwfMarkupsToRevitSheets;
        linkOption.RVTSelectCADModelLayersHandler = SelectCADModelLayers;

        // The business layer does the actual link or import and may call back into the handlers
        // above while it runs.
        ClassFactory.Resolve<ILinkFileBiz>().LinkOrImportFile(fileVersion, linkOption);

        return Result.Succeeded;
    }

    /// <summary>
    /// Adds to the base checks: an active view is required, the project browser is excluded and
    /// family documents are rejected.
    /// </summary>
    public override bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
    {
        if (!base.IsCommandAvailable(applicationData, selectedCategories))
            return false;

        if (applicationData.ActiveUIDocument is null || applicationData.ActiveUIDocument.ActiveView is null)
            return false;

        var currentView = applicationData.ActiveUIDocument.ActiveView;
        if (currentView is not null && currentView.ViewType == ViewType.ProjectBrowser)
            return false;

        if (applicationData.ActiveUIDocument.Document.IsFamilyDocument)
            return false;

        return true;
    }
    #endregion

    #region Implementation
    /// <summary>
    /// Shows the Vault picker and returns the chosen version, or null on cancel. linkOption is set
    /// only when a version is returned.
    /// </summary>
    private FileVersion SelectFileVersionFromVault(bool supportProjects, out LinkOption linkOption)
    {
        linkOption = null;

        var activeView = RevitContextApplication.ActiveUIDocument.ActiveView;
        // The side bar takes !IsLinkCommand(), so it receives true for import commands.
        var linkOptionsSubDialogs = new LinkFileDlgSideBar(!IsLinkCommand())
        {
            ActiveView = activeView
        };

        var supportedTypes = GetSupportedTypes(supportProjects);

        // Invoke our dialog for file selection
        var userDialog = ClassFactory.Resolve<IUserDialog>();
        var fileResults = userDialog.SelectFileFromVault(
            GetDialogCaption(),
            GetDialogButton(),
            DIALOGTYPE_LINK,
            GetDialogHelpString(),
            false,
            false,
            false,
            false,
            false,
            supportedTypes,
            null,
            InitFilters(supportProjects),
            true,  //alwaysFilterByType true so the Import dialog will show XREF files in the dialog filter
            linkOptionsSubDialogs);

        // check validation of input version item
        var fileVersion = userDialog.GetFileVesion(fileResults);
        // Returning here leaves linkOption null; OnExecute checks the version before it touches
        // the option.
        if (fileVersion is null)
        {
            return null;
        }

        // The option is read from the side bar after the dialog closes, so it reflects the user's
        // final choices, then stamped with the command's mode.
        linkOption = linkOptionsSubDialogs.CurrentLinkOption;
        linkOption.IsLinkCommand = IsLinkCommand();

        return fileVersion;
    }

    /// <summary>
    /// Asks the user for a shared-coordinate site and returns its name, or null if the dialog is
    /// not confirmed with OK.
    /// </summary>
    private string SelectSite(List<string> sitesName)
    {
        using var selectDlg = new SelectSharedCoordinateSiteDlg(sitesName);
        if (selectDlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            return null;

        return selectDlg.SelectSiteName;
    }

    /// <summary>
    /// Single-select view picker; the false argument limits it to one choice, so the first selected
    /// name is returned.
    /// </summary>
    private string SelectModelView(List<string> viewNames)
    {
        using var selectDlg =
            new SelectModelViewDlg(viewNames, Resources.SelectModelView_DGNTitle, Resources.SelectModelView_DGNPrompt, false, "ID_SELECTDGNMODELVIEW_REVIT");
        if (selectDlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            return null;

        return selectDlg.SelectViewNames[0];
    }

    /// <summary>
    /// Plain notice; it always returns true whatever the user does.
    /// </summary>
    private bool ShowMessageBox(string messageText, string caption)
    {
        System.Windows.MessageBox.Show(messageText, caption);
        return true;
    }
    /// <summary>
    /// Returns true only for Yes; No or closing the box gives false.
    /// </summary>
    private bool ShowMessageBoxYesNo(string messageText, string caption)
    {
        if (System.Windows.MessageBox.Show(messageText, caption, System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
            return true;

        return false;
    }

    /// <summary>
    /// The same view dialog as SelectModelView, but the true argument allows several sheets and the
    /// whole selection is returned.
    /// </summary>
    private List<string> SelectModelSheets(List<string> viewNames)
    {
        using var selectDlg =
            new SelectModelViewDlg(viewNames, Resources.SelectModelView_DWFxTitle, Resources.SelectModelView_DWFxPrompt, true, "ID_SELECT_DWFX_MODELSHEETS_REVIT");
        if (selectDlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            return null;

        return selectDlg.SelectViewNames;
    }

    /// <summary>
    /// Lets the user pair DWF views with Revit sheets and returns the chosen names, or null on
    /// cancel.
    /// </summary>
    private List<string> LinkDwfMarkupsToRevitSheets(List<string> dwfViewNames, List<string> revitSheetNames)
    {
        using var selectDlg =
            new LinkDwfMarkupToRevitSheetDlg(dwfViewNames, revitSheetNames, Resources.LinkDwfmarkupRevitSheets_DWFxTitle, "ID_SELECT_DWFX_MODELSHEETS_REVIT");
        if (selectDlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            return null;

        return selectDlg.SelectViewNames;
    }

    /// <summary>
    /// Returns the CAD layers picked for linking, or null on cancel.
    /// </summary>
    private List<string> SelectCADModelLayers(List<string> modelLayerNames)
    {
        using var selectDlg =
            new SelectLayersToLinkDlg(modelLayerNames,"ID_SELECT_CAD_MODELLAYERS");
        if (selectDlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            return null;

        return selectDlg.SelecLayerNames;
    }
    #endregion
}
