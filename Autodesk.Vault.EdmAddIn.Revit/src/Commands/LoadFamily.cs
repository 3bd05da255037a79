/*
 * Lets the user pick a Revit family file or family type from Vault and loads it into the active
 * Revit document. OnExecute shows the Vault selection dialog, then opens one transaction and runs
 * two progress-dialog work steps: download the chosen .rfa files (plus any matching type catalog)
 * into a temporary folder, then load each family type from those local files. If some types
 * already exist in the document, the user is asked whether to reload them, and only the load step
 * runs again over those types. The fields carry state between the work-step callbacks, the
 * completion handler and OnExecute. The transaction is committed or rolled back from that state,
 * and a type may then be posted for placement.
 */
namespace Autodesk.Vault.EdmAddIn.Revit.Commands
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    using Autodesk.DataManagement.Client.Framework.Vault.Forms.Results;
    using static Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings.SelectEntitySettings;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;

    using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
    using Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings;
    using Autodesk.DataManagement.Client.Framework.Vault.Interfaces;
    using Autodesk.DataManagement.Client.Framework.Vault.Library;
    using Autodesk.Vault.EdmAddIn.Revit.Common;
    using Autodesk.Vault.EdmAddIn.Revit.Controls;
    using Autodesk.Vault.EdmAddIn.Revit.Objects.FamilySearch;
    using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
    using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
    using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;
    using Autodesk.Vault.EdmAddIn.Revit.Utils;
    using Autodesk.Vault.EdmAddIn.Revit.Views.FamilySearch;

    using global::DataManagement.Common.Logging;

    /// <summary>
    /// Manual transaction mode means Revit opens no transaction for this command, so OnExecute must
    /// start and end its own.
    /// </summary>
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    internal class LoadFamily : VaultCommand
    {
        /// <summary>
        /// flag to stop activity, will rollback what was completed
        /// </summary>
        private bool _canceledLoads;

        /// <summary>
        /// a family to place
        /// </summary>
        private FamilySymbol _familyTypeToPlace;

        /// <summary>
        /// Load Family dialog type
        /// </summary>
        private const string DIALOGTYPE_LOADFAMILY = "LoadFamily";

        /// <summary>
        /// Filled through the RegisterAlreadyExistingFamilyType callback while types load, cleared
        /// at the start of each LoadFamilyTypes pass, and read by LoadSelectedEntities to decide
        /// whether to offer a reload.
        /// </summary>
        private List<AlreadyExistingType> _alreadyExistingTypes = new List<AlreadyExistingType>();
        /// <summary>
        /// Non-null only while a progress dialog's work is running; the work steps use it to report
        /// progress and detect cancel, and OnExecute refuses to start again while it is set.
        /// </summary>
        private RevitAPIProgressDialog _progressDlg;

        /// <summary>
        /// invoked by Revit when the add-in command is clicked.
        /// </summary>
        /// <param name="commandData">contextual data.</param>
        /// <param name="message">a return error message.</param>
        /// <param name="elements">a set of elements to process.</param>
        /// <returns>Revit API result code.</returns>
        public override Result OnExecute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // prevent re-entry of the command while existing progress dialog is displayed
            if (null != _progressDlg)
            {
                // WorkStepsCompleted clears the field when the work finishes, so this blocks only
                // while a run is still in progress.
                return Result.Cancelled;
            }

            // Both flags stay false when the user confirms with the dialog's main button; each
            // becomes true only if its matching extra action button was pressed.
            bool loadEntireFamily = false;
            bool placeFamilyType = false;
            List<IEntity> selectedEntities = this.SelectEntities(out loadEntireFamily, out placeFamilyType);
            // A closed dialog or an empty selection ends the command before any transaction is
            // opened.
            if (null == selectedEntities || selectedEntities.Count <= 0)
            {
                return Result.Cancelled;
            }

            // Reset here so nothing left from an earlier run on the same instance decides rollback
            // or placement for this one.
            _canceledLoads = false;
            _familyTypeToPlace = null;

            // start a transaction
            string loadFamilyTransactionName = string.Format(Autodesk.Vault.EdmAddIn.Revit.Resources.Resources.LoadFamilyTransactionName, selectedEntities.Count);

            // All family loads share this one transaction, so a cancel or failure at any point
            // undoes every type loaded before it.
            using (Transaction transaction = new Transaction(commandData.Application.ActiveUIDocument.Document, loadFamilyTransactionName))
            {
                transaction.Start();

                // create a temporary folder to shadow download
                using (RevitCommonUtils.TempFolderScope tempScope = new RevitCommonUtils.TempFolderScope())
                {
                    // The catch only sets this flag and rethrows it, so the finally block can
                    // choose rollback for errors while the exception still reaches the caller.
                    bool exceptionThrown = false;
                    try
                    {
                        // if we are loading an entire family from a FamilyTypeEntity, update the selected entities to have all the family types
                        if (loadEntireFamily)
                        {
                            // Index 0 is safe because the list was checked to be non-empty, and
                            // the load-entire-family button is enabled only when exactly one
                            // family type entity is selected.
                            selectedEntities = this.UpdateSelectedEntitiesToEntireFamily(selectedEntities[0] as FamilyTypeEntity);
                        }

                        // Blocks until the progress dialog(s) close; by then WorkStepsCompleted
                        // has set _canceledLoads and possibly _familyTypeToPlace.
                        this.LoadSelectedEntities(commandData.Application.ActiveUIDocument.Document, tempScope.Directory.FullName, selectedEntities, placeFamilyType);
                    }
                    catch
                    {
                        exceptionThrown = true;
                        throw;
                    }
                    finally
                    {
                        // Cancel from either progress dialog, or any exception, discards
                        // everything; otherwise every type loaded in both passes is committed
                        // together.
                        if (_canceledLoads || exceptionThrown)
                        {
                            transaction.RollBack();
                        }
                        else
                        {
                            transaction.Commit();
                        }
                    }
                }
            }

            // once the transaction is committed, post the request to PlaceFamily since we cannot do this in a transaction.
            if (placeFamilyType && null != _familyTypeToPlace)
            {
                // Reached only when the user chose load-and-place, the load succeeded and
                // CanPlaceElementType accepted the type.
                RevitContextApplication.ActiveUIDocument.PostRequestForElementTypePlacement(_familyTypeToPlace);
            }

            // Exceptions never reach this line; they leave the method after the rollback.
            return _canceledLoads
                ? Result.Cancelled
                : Result.Succeeded;
        }

        /// <summary>
        /// Disables the command when the base check fails or when no document is open to load into.
        /// </summary>
        public override bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            if (!base.IsCommandAvailable(applicationData, selectedCategories))
            {
                return false;
            }

            // must have an active document to load the family into
            if (null == applicationData.ActiveUIDocument)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Enabled only when exactly one entity is selected and it is a family type, not a whole
        /// family file; for example, selecting two types or one .rfa file disables it.
        /// </summary>
        private bool IsLoadEntireFamilyEnabled(ActionButtonOption actionButton, SelectEntityResults selectEntityResults)
        {
            return 1 == selectEntityResults.SelectedEntities.Count() && selectEntityResults.SelectedEntities.First() is FamilyTypeEntity;
        }

        /// <summary>
        /// Same rule as the load-entire-family button: the user can place only when a single family
        /// type is selected.
        /// </summary>
        private bool IsLoadAndPlaceFamilyTypeEnabled(ActionButtonOption actionButton, SelectEntityResults selectEntityResults)
        {
            return 1 == selectEntityResults.SelectedEntities.Count() && selectEntityResults.SelectedEntities.First() is FamilyTypeEntity;
        }

        /// <summary>
        /// Shows the Vault file dialog set up for family files and reports which action button
        /// closed it through the two out flags. Returns null when nothing was selected, so the
        /// caller can treat cancel and empty selection alike.
        /// </summary>
        private List<IEntity> SelectEntities(out bool loadEntireFamily, out bool placeFamilyType)
        {
            loadEntireFamily = false;
            placeFamilyType = false;

            IAppPreferences prefs = ClassFactory.Resolve<IAppPreferences>();

            // Captured before the family-specific provider is added so the finally block can
            // register it again once the dialog closes.
            IEntityOperationProvider originalFileOperationProvider = EntityOperationRegistration.GetProvider("FILE");

            SelectEntityResults selectEntityResults = null;
            try
            {
                // The sidebar is seeded with the saved family searches from preferences, and the
                // local provider passes search results to it through SetAction.
                LoadFamilyDlgSideBar dlgSidebar = new LoadFamilyDlgSideBar(prefs.SavedFamilySearches);
                FamilyFileOperationProvider localOpenProvider = new FamilyFileOperationProvider();
                localOpenProvider.SetAction(dlgSidebar.SetFamilySearchResult);
                EntityOperationRegistration.AddProvider(localOpenProvider);

                ActionButtonOption loadEntireFamilyOption = new ActionButtonOption(Autodesk.Vault.EdmAddIn.Revit.Resources.Resources.LoadFamily_LoadEntireFamilyAction, null);
                loadEntireFamilyOption.IsEnabled = this.IsLoadEntireFamilyEnabled;

                ActionButtonOption loadAndPlaceFamilyTypeOption = new ActionButtonOption(Autodesk.Vault.EdmAddIn.Revit.Resources.Resources.LoadFamily_PlaceFamilyTypeAction, null);
                loadAndPlaceFamilyTypeOption.IsEnabled = this.IsLoadAndPlaceFamilyTypeEnabled;

                IUserDialog userDialog = ClassFactory.Resolve<IUserDialog>();
                // A single selection, .rfa files only, and a regular expression filter from
                // InitFilters; the two extra buttons get the enable predicates above.
                selectEntityResults = userDialog.SelectFileFromVault(
                    Autodesk.Vault.EdmAddIn.Revit.Resources.Resources.IDS_LOADFAMILYDLG_TITLE,
                    Autodesk.Vault.EdmAddIn.Revit.Resources.Resources.LoadFamilyActionButtonText,
                    DIALOGTYPE_LOADFAMILY,
                    "ID_EXPLOADFAMILY_REVIT",
                    multiSelect: false,
                    showFileVersions: false,
                    showComments: false,
                    showResults: true,
                    isSingleSelect: true,
                    extensionFilter: new List<string>() { ".rfa" },
                    primaryActions: new List<ActionButtonOption>() { loadEntireFamilyOption, loadAndPlaceFamilyTypeOption },
                    entityFilters: this.InitFilters(),
                    useFoldersOnly: true,
                    sidebar: dlgSidebar);

                // set outputs
                loadEntireFamily = null != selectEntityResults && null != selectEntityResults.SelectedButton && selectEntityResults.SelectedButton.Equals(loadEntireFamilyOption);
                // Each flag needs both a non-null result and a pressed button equal to its option
                // object; a null result leaves both false.
                placeFamilyType = null != selectEntityResults && null != selectEntityResults.SelectedButton && selectEntityResults.SelectedButton.Equals(loadAndPlaceFamilyTypeOption);

                // Writes back searches the user saved or edited in the sidebar; this runs only
                // when the dialog returns without throwing.
                prefs.SavedFamilySearches = dlgSidebar.SavedSearches;
            }
            finally
            {
                // Runs even if the dialog throws, so the family-specific provider does not stay
                // registered after this command.
                EntityOperationRegistration.AddProvider(originalFileOperationProvider);
            }

            // A null result, a null selection list or an empty one all produce null, which
            // OnExecute treats as Cancelled.
            if (null == selectEntityResults ||
                    null == selectEntityResults.SelectedEntities ||
                    selectEntityResults.SelectedEntities.Count() <= 0)
            {
                return null;
            }

            return selectEntityResults.SelectedEntities.ToList();
        }

        /// <summary>
        /// Builds the dialog's only entity filter, whose pattern keeps names ending in ".rfa", for
        /// example "Door.rfa" but not "Door.rfa.bak".
        /// </summary>
        private List<EntityFilter> InitFilters()
        {
            EntityFilter entityFilter = null;

            List<EntityFilter> filters = new List<EntityFilter>();
            entityFilter = new EntityRegularExpressionFilter(Resources.Resources.IDS_FILTER_REVIT_FAMILY_NAME, ".*(\\.rfa)$", "FILE");
            filters.Add(entityFilter);

            return filters;
        }

        /// <summary>
        /// Replaces the single selected type with every family type found for the same family file
        /// iteration. The search is paged: the null pageInfo forces the first call, each call goes
        /// on from the returned bookmark, and the loop ends once the collected count reaches
        /// TotalHits. For example, with 250 hits and pages of 100 it makes three calls.
        /// </summary>
        private List<IEntity> UpdateSelectedEntitiesToEntireFamily(FamilyTypeEntity familyType)
        {
            List<IEntity> familyTypeEntities = new List<IEntity>();

            long familyFileIterationId = familyType.FamilyFileIteration.EntityIterationId;

            int bookmark = 0;
            PageInfo pageInfo = null;
            while (null == pageInfo || familyTypeEntities.Count < pageInfo.TotalHits)
            {
                List<FSFamilyType> fsFamilyTypes = ClassFactory.Resolve<IFamilySearcher>().GetFamilyTypes(new long[] { familyFileIterationId }, null, bookmark, out pageInfo);
                // The bookmark must be updated before the next pass, or the same page would be
                // fetched again.
                bookmark = pageInfo.Bookmark;

                familyTypeEntities.AddRange(FamilyTypeEntity.ConvertToEntities(fsFamilyTypes));
            }

            return familyTypeEntities;
        }

        /// <summary>
        /// Runs the download and load steps in one modal progress dialog, then offers a second pass
        /// for types that already existed. The WorkerData object is shared by both dialogs, so the
        /// downloaded list and the option flags set here reach the second LoadFamilyTypesWork run.
        /// </summary>
        private void LoadSelectedEntities(Document activeDoc, string tempDir, List<IEntity> familyTypes, bool placeFamilyType)
        {
            List<RevitAPIProgressDialog.WorkStep> workSteps = new List<RevitAPIProgressDialog.WorkStep>();
            // Order matters: the download step fills WorkerData.DownloadedFamilyTypes, which the
            // load step then reads.
            workSteps.Add(new RevitAPIProgressDialog.WorkStep(false, this.DownloadFamilyFilesWork));
            workSteps.Add(new RevitAPIProgressDialog.WorkStep(true, this.LoadFamilyTypesWork));

            WorkerData workerData = new WorkerData(activeDoc, tempDir, familyTypes, placeFamilyType);

            _progressDlg = new RevitAPIProgressDialog(
                                        Autodesk.Vault.EdmAddIn.Revit.Resources.Resources.LoadFamilyProgressDlgTitle,
                                        Autodesk.Vault.EdmAddIn.Revit.Resources.Resources.LoadFamilyProgressStatus1Text,
                                        String.Empty,
                                        String.Empty,
                                        false,
                                        true,
                                        workSteps,
                                        this.WorkStepsCompleted,
                                        workerData);

            // Modal; on return the work steps have finished and WorkStepsCompleted has updated
            // _canceledLoads.
            _progressDlg.ShowDialog();

            // Skipped when the first pass was cancelled; the transaction will be rolled back
            // anyway.
            if (!_canceledLoads && _alreadyExistingTypes.Count > 0)
            {
                FamilyTypeAlreadyExistsDialog alreadyExistsDlg = new FamilyTypeAlreadyExistsDialog(_alreadyExistingTypes);
                if (System.Windows.Forms.DialogResult.OK == alreadyExistsDlg.ShowDialog())
                {
                    // The first pass ran with skip set to true, the WorkerData default; turning it
                    // off lets the reload pass act on the existing types with the user's overwrite
                    // choice.
                    workerData.SkipAlreadyExistingFamilyTypes = false;
                    workerData.OverwriteVersionAndParamValues = alreadyExistsDlg.OverwriteVersionAndParamValues;

                    // must download from vault again to correct location
                    List<FamilyTypeEntity> existingDownloadedFamilyTypes = workerData.DownloadedFamilyTypes.ToList();
                    // The snapshot taken on the line before is needed because the list is cleared
                    // and then refilled from it with only the types that matched.
                    workerData.DownloadedFamilyTypes.Clear();
                    foreach (AlreadyExistingType existingType in _alreadyExistingTypes)
                    {
                        foreach (FamilyTypeEntity familyType in existingDownloadedFamilyTypes)
                        {
                            // Both file path and type name are compared case-insensitively, for
                            // example "C:\T\Door.rfa" with "c:\t\door.rfa". A downloaded type
                            // matching several entries is added once per match.
                            if (String.Compare(familyType.FamilyFileLocalPath, existingType.FamilyFilePath, true) == 0 &&
                                String.Compare(familyType.FamilyTypeName, existingType.FamilyTypeName, true) == 0)
                            {
                                workerData.DownloadedFamilyTypes.Add(familyType);
                            }
                        }
                    }

                    List<RevitAPIProgressDialog.WorkStep> reloadWorkSteps = new List<RevitAPIProgressDialog.WorkStep>();
                    // Only the load step runs; the files are still in the temporary folder, which
                    // lives until OnExecute leaves its scope.
                    reloadWorkSteps.Add(new RevitAPIProgressDialog.WorkStep(true, this.LoadFamilyTypesWork));
                    _progressDlg = new RevitAPIProgressDialog(
                                            Autodesk.Vault.EdmAddIn.Revit.Resources.Resources.LoadFamilyProgressDlgTitle,
                                            Autodesk.Vault.EdmAddIn.Revit.Resources.Resources.LoadFamilyProgressStatus1Text,
                                            String.Empty,
                                            String.Empty,
                                            false,
                                            true,
                                            reloadWorkSteps,
                                            this.WorkStepsCompleted,
                                            workerData);

                    // Assigning _progressDlg again restores the re-entry guard and gives the work
                    // step a dialog to report to during this second run.
                    _progressDlg.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Completion handler for both progress dialogs; clearing _progressDlg first re-enables the
        /// command, and a non-cancelled FamilySymbol result becomes the type to place.
        /// </summary>
        private void WorkStepsCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _progressDlg = null;

            _canceledLoads = e.Cancelled;
            if (!_canceledLoads &&
                    null != e.Result &&
                    e.Result is FamilySymbol)
            {
                FamilySymbol familyType = e.Result as FamilySymbol;
                // A type Revit cannot place is not kept; the user gets a warning naming the type,
                // and OnExecute posts nothing.
                if (RevitContextApplication.ActiveUIDocument.CanPlaceElementType(familyType))
                {
                    _familyTypeToPlace = familyType;
                }
                else
                {
                    ClassFactory.Resolve<IVDF>().ShowMessage(
                                String.Format(Autodesk.Vault.EdmAddIn.Revit.Resources.Resources.FamilyTypeCannotBePlacedErrorMessage, familyType.Name),
                                Autodesk.Vault.EdmAddIn.Revit.Resources.Resources.IDS_WARNING_CAPTION,
                                Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.OK);
                }
            }
        }

        //Download the Family Files
        private void DownloadFamilyFilesWork(object sender, DoWorkEventArgs e)
        {
            // Without the shared state there is nothing to download, so the step cancels and the
            // transaction rolls back.
            WorkerData workerState = e.Argument as WorkerData;
            if (null == workerState ||
                    null == workerState.TempDir ||
                    null == workerState.SelectedObjects)
            {
                e.Cancel = true;
                return;
            }

            // Null comes back when the user cancels during the download loop or a download fails;
            // the check below turns that into a cancel.
            workerState.DownloadedFamilyTypes = this.DownloadFamilyFiles(workerState.TempDir, workerState.SelectedObjects);
            // Moves the bar to 100 percent; a false return means the user cancelled, so the step
            // stops before the null check.
            if (!_progressDlg.SyncProcessBarState(100,
                                        Autodesk.Vault.EdmAddIn.Revit.Resources.Resources.LoadFamilyProgressDlgTitle,
                                        Autodesk.Vault.EdmAddIn.Revit.Resources.Resources.LoadFamilyProgressStatus1Text,
                                        Autodesk.Vault.EdmAddIn.Revit.Resources.Resources.LoadFamilyProgressDownloadingFilesText,
                                        String.Empty))
            {
                e.Cancel = true;
                return;
            }
            else
            {
                if (null == workerState.DownloadedFamilyTypes)
                {
                    // exit download step early since theirs no files to load
                    Logger.LogError("canceling load due to failed download");
                    e.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Downloads the .rfa file for each selected family type under tempDirPath and records its
        /// local path on the entity. Entities that are not family types are skipped, and null means
        /// cancel or download failure.
        /// </summary>
        private List<FamilyTypeEntity> DownloadFamilyFiles(string tempDirPath, List<IEntity> selectEntities)
        {
            List<FamilyTypeEntity> familyTypes = new List<FamilyTypeEntity>();

            IVaultPath vaultPath = ClassFactory.Resolve<IVaultPath>();

            int familyCount = 0;
            int totalFamilyCount = selectEntities.Count;
            // Download the RFA files to folders that match their Vault Directory Structure
            foreach (IEntity selEntity in selectEntities)
            {
                // Counted for every entity, including ones skipped below, so the percentage is
                // based on the full selection; for example, entity 2 of 3 reports (int)(100 * 2/3)
                // = 66.
                familyCount++;

                FamilyTypeEntity familyType = selEntity as FamilyTypeEntity;
                if (null != familyType)
                {
                    // build the vault path to the download location
                    string localFilePath = vaultPath.GetLocalFileFolderPath(tempDirPath, familyType.FamilyFileVaultPath);
                    // Set even when the file already exists, because LoadFamilyType reads the file
                    // from this path.
                    familyType.FamilyFileLocalPath = localFilePath;

                    // download from vault if not present
                    if (!ClassFactory.Resolve<IFileSystem>().FileExists(localFilePath))
                    {
                        // Progress is reported only before an actual download; a false return
                        // means the user cancelled, and the whole list is dropped.
                        if (!_progressDlg.SyncProcessBarState((int)(100 * ((float)familyCount / (float)totalFamilyCount)),
                                                    Autodesk.Vault.EdmAddIn.Revit.Resources.Resources.LoadFamilyProgressDlgTitle,
                                                    Autodesk.Vault.EdmAddIn.Revit.Resources.Resources.LoadFamilyProgressStatus1Text,
                                                    Autodesk.Vault.EdmAddIn.Revit.Resources.Resources.LoadFamilyProgressDownloadingFilesText,
                                                    localFilePath))
                        {
                            return null;
                        }

                        // A failed family or type catalog download drops the whole list, so no
                        // type from this selection is loaded.
                        if (!this.DownloadFamilyFileWithCatalog(familyType, localFilePath))
                        {
                            return null;
                        }
                    }

                    familyTypes.Add(familyType);
                }
            }

            return familyTypes;
        }

        /// <summary>
        /// Downloads the family file, then looks among its child dependencies for a type catalog
        /// with the same base name and extension ".txt", for example "Door.rfa" gives "Door.txt".
        /// The catalog is kept only if it sits in the same Vault folder as the family, and it is
        /// written next to the local family file. Returns false if either download throws, and true
        /// when no catalog exists.
        /// </summary>
        private bool DownloadFamilyFileWithCatalog(FamilyTypeEntity familyTypeEntity, string familyFileLocalPath)
        {
            global::Connectivity.Services.Document.FileVersion fileVersion = new global::Connectivity.Services.Document.File((Autodesk.Connectivity.WebServices.File)familyTypeEntity.FamilyFileIteration).FileVersion;
            try
            {
                RequestWrapper.DownloadFileVersionRequest(fileVersion, familyFileLocalPath, true);
            }
            catch (Exception ex)
            {
                Logger.LogError("failed to download family file '" + fileVersion.Name + "': " + ex.Message);
                return false;
            }

            // the family has possibly associated type catalog files, requery for the dependencies
            global::Connectivity.Request.Document.Request.File.GetDependencyAssociations filesAssocRequest = new global::Connectivity.Request.Document.Request.File.GetDependencyAssociations(
                                                                                                                        global::Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection,
                                                                                                                        new global::Connectivity.Services.Document.FileVersion[] { fileVersion },
                                                                                                                        global::Connectivity.Services.Document.FileVersion.DependencyRelationEnum.GetChildren, false,
                                                                                                                        false,
                                                                                                                        global::Connectivity.Services.Document.File.Attributes.NONE,
                                                                                                                        false);

            // Only one file version was asked for, so the first inner list holds its children.
            global::Connectivity.Common.RequestRuntimeManager.Instance.RequestExecutor.Execute(filesAssocRequest);
            List<List<global::Connectivity.Services.Document.FileVersion.Dependency>> filesAssocResult = filesAssocRequest.Result as List<List<global::Connectivity.Services.Document.FileVersion.Dependency>>;

            // see if any of the associated dependents are the type catalog 
            if (null != filesAssocResult && filesAssocResult.Count > 0 && null != filesAssocResult[0] && filesAssocResult.Count > 0)
            {
                string typeCatalogName = fileVersion.Name.Substring(0, fileVersion.Name.LastIndexOf(".")) + ".txt";
                foreach (global::Connectivity.Services.Document.FileVersion.Dependency fileDependency in filesAssocResult[0])
                {
                    global::Connectivity.Services.Document.FileVersion childFileVersion = fileDependency.Child;

                    // must check if the child has the same name for its extension without the characters ".txt"
                    if (string.Compare(childFileVersion.Name, typeCatalogName, true) == 0)
                    {
                        // make sure the child is in the same folder as the family file
                        IVaultPath vaultPath = ClassFactory.Resolve<IVaultPath>();
                        // Name matching alone is not enough: a child named "Door.txt" in another
                        // Vault folder is not downloaded.
                        string childFilePath = vaultPath.GetVaultPath(childFileVersion.File);
                        string familyFilePath = vaultPath.GetVaultPath(fileVersion.File);

                        IFileSystem fileSys = ClassFactory.Resolve<IFileSystem>();
                        string childFolderPath = fileSys.GetFolderPath(childFilePath);
                        string familyFolderPath = fileSys.GetFolderPath(familyFilePath);
                        if (String.Compare(childFolderPath, familyFolderPath, true) == 0)
                        {
                            // Placed beside the downloaded family file so the catalog sits in the
                            // same local folder as the .rfa.
                            string childFileLocalPath = fileSys.CombinePath(fileSys.GetFolderPath(familyFileLocalPath), childFileVersion.Name);

                            try
                            {
                                RequestWrapper.DownloadFileVersionRequest(childFileVersion, childFileLocalPath, true);
                            }
                            catch (Exception ex)
                            {
                                Logger.LogError("failed to download type catalog '" + childFileVersion.Name + "': " + ex.Message);
                                return false;
                            }

                            // Only the first child that passes both checks is downloaded.
                            break; // exit the for loop once el found
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Load work step: loads every downloaded type using the skip and overwrite options
        /// currently held in WorkerData, then passes any type to place on as the work result.
        /// </summary>
        private void LoadFamilyTypesWork(object sender, DoWorkEventArgs e)
        {
            WorkerData workerState = e.Argument as WorkerData;
            if (null == workerState ||
                    null == workerState.ActiveDoc ||
                    null == workerState.DownloadedFamilyTypes)
            {
                // A null DownloadedFamilyTypes can only occur if the download step did not
                // complete, so this pass cancels instead of loading nothing.
                e.Cancel = true;
                return;
            }

            FamilySymbol familyTypeToPlace = null;

            this.LoadFamilyTypes(workerState.ActiveDoc,
                                    workerState.DownloadedFamilyTypes,
                                    workerState.SkipAlreadyExistingFamilyTypes,
                                    workerState.OverwriteVersionAndParamValues,
                                    workerState.PlaceFamilyType,
                                    out familyTypeToPlace);

            // A false return from this final progress update counts as a cancel even when every
            // type has already loaded.
            if (!_progressDlg.SyncProcessBarState(100,
                                        Autodesk.Vault.EdmAddIn.Revit.Resources.Resources.LoadFamilyProgressDlgTitle,
                                        Autodesk.Vault.EdmAddIn.Revit.Resources.Resources.LoadFamilyProgressStatus1Text,
                                        String.Empty,
                                        String.Empty))
            {
                e.Cancel = true;
                return;
            }

            // after all family types are loaded, need to post PlaceElementType
            if (workerState.PlaceFamilyType && null != familyTypeToPlace)
            {
                // The work result is set only for load-and-place; WorkStepsCompleted takes a
                // FamilySymbol result as the type to place.
                e.Result = familyTypeToPlace;
            }
        }

        /// <summary>
        /// Loads each downloaded type in order, reporting percent progress with the type and file
        /// name. Clearing the already-existing list first means a reload pass reports only what it
        /// found itself. The out value is overwritten for every type, so it holds the result of the
        /// last type processed.
        /// </summary>
        private void LoadFamilyTypes(Document activeDoc, List<FamilyTypeEntity> familyTypes, bool skipAlreadyExistingFamilyTypes, bool overwriteVersionAndParamValues, bool placeFamilyType, out FamilySymbol familyTypeToPlace)
        {
            _alreadyExistingTypes.Clear();
            familyTypeToPlace = null;

            int familyCount = 0;
            int totalFamilyCount = familyTypes.Count;
            // Iterate through the selected list of Family Types that we've downloaded
            foreach (FamilyTypeEntity familyType in familyTypes)
            {
                familyCount++;

                // A false return means cancel: remaining types are not loaded, and the types
                // already loaded stay in the transaction until it is rolled back.
                if (!_progressDlg.SyncProcessBarState((int)(100 * ((float)familyCount / (float)totalFamilyCount)),
                                            Autodesk.Vault.EdmAddIn.Revit.Resources.Resources.LoadFamilyProgressDlgTitle,
                                            Autodesk.Vault.EdmAddIn.Revit.Resources.Resources.LoadFamilyProgressStatus1Text,
                                            String.Format(Autodesk.Vault.EdmAddIn.Revit.Resources.Resources.LoadFamilyProgressLoadingTypeText, familyType.FamilyTypeName),
                                            familyType.FamilyFileIteration.EntityName))
                {
                    return;
                }

                // The out value starts as null each time, so a failed load of the last type leaves
                // nothing to place.
                this.LoadFamilyType(activeDoc, familyType, skipAlreadyExistingFamilyTypes, overwriteVersionAndParamValues, placeFamilyType, out familyTypeToPlace);
            }
        }

        /// <summary>
        /// Loads one named type from the local family file through Revit, passing load options that
        /// carry the skip and overwrite flags and the callback that records types already in the
        /// document. Errors are logged and swallowed so the remaining types still load.
        /// </summary>
        private void LoadFamilyType(Document activeDoc, FamilyTypeEntity familyType, 
                                    bool skipAlreadyExistingFamilyTypes, bool overwriteVersionAndParamValues, bool placeFamilyType, 
                                    out FamilySymbol familyTypeToPlace)
        {
            familyTypeToPlace = null;
            try
            {
                // LoadFamilySymbol itself will check and share existing FamilySymbols
                FamilySymbol loadedFamilyType = null;
                if (activeDoc.LoadFamilySymbol(familyType.FamilyFileLocalPath, 
                                                familyType.FamilyTypeName,
                                                new FamilyLoadOptionsNoLoad(familyType.FamilyFileLocalPath, familyType.FamilyTypeName, RegisterAlreadyExistingFamilyType, skipAlreadyExistingFamilyTypes, overwriteVersionAndParamValues),
                                                out loadedFamilyType) &&
                        placeFamilyType)
                {
                    // family loaded without error, return the new loaded type to be post placed
                    familyTypeToPlace = loadedFamilyType;
                }
            }
            catch (Exception ex)
            {
                // Swallowed on purpose in effect: the type is simply missing from the result, and
                // neither cancel nor rollback follows from this.
                Logger.LogError("failed to load family type '" + familyType.FamilyTypeName + "' from '" + familyType.FamilyFileLocalPath + "': " + ex.Message);
            }
        }

        /// <summary>
        /// Callback handed to the load options; entries collected here drive the
        /// FamilyTypeAlreadyExistsDialog after the first pass.
        /// </summary>
        private void RegisterAlreadyExistingFamilyType(string familyFilePath, string familyTypeName)
        {
            _alreadyExistingTypes.Add(new AlreadyExistingType(familyFilePath, familyTypeName));
        }

        /// <summary>
        /// State shared by both work steps and both progress dialogs. The constructor defaults to
        /// skipping existing types without overwriting, and LoadSelectedEntities changes both
        /// before the reload pass.
        /// </summary>
        class WorkerData
        {
            public WorkerData(Document activeDoc, string tempDir, List<IEntity> selectObjects, bool placeFamilyType)
            {
                this.ActiveDoc = activeDoc;
                this.TempDir = tempDir;
                this.SelectedObjects = selectObjects;

                this.SkipAlreadyExistingFamilyTypes = true;
                this.OverwriteVersionAndParamValues = false;

                this.PlaceFamilyType = placeFamilyType;
            }

            public Document ActiveDoc { get; private set; }
            public string TempDir { get; private set; }
            public List<IEntity> SelectedObjects { get; private set; }
            /// <summary>
            /// Filled by the download step and trimmed by LoadSelectedEntities before a reload;
            /// stays null when the download step was cancelled or failed.
            /// </summary>
            public List<FamilyTypeEntity> DownloadedFamilyTypes { get; set; }

            public bool SkipAlreadyExistingFamilyTypes { get; set; }
            public bool OverwriteVersionAndParamValues { get; set; }

            public bool PlaceFamilyType { get; set; }
        }
    }

    /// <summary>
    /// One family type found already in the document, identified by the local family file path and
    /// type name; LoadSelectedEntities compares both without regard to case.
    /// </summary>
    public class AlreadyExistingType
    {
        public AlreadyExistingType(string familyFilePath, string familyTypeName)
        {
            this.FamilyFilePath = familyFilePath;
            this.FamilyTypeName = familyTypeName;
        }

        public string FamilyFilePath { get; set; }
        public string FamilyTypeName { get; private set; }
    }
}
