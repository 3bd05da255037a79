/*
 * Adds document-management features to the Vault explorer shell. The constructor swaps the File
 * "Uses" and "WhereUsed" tab controls and adds Folder and custom-entity tabs. Initialize
 * subscribes to shell and sign-in events, registers providers and services (many keyed by the
 * entity class strings "FILE", "FLDR" and "CUSTENT"), and hooks static grid-state events. Later
 * shell events build two toolbars and register context-menu and property providers. The grid
 * handlers add glyph column metadata and reorder columns whenever a grid state is built or reset;
 * these run only for grid states built or reset after Initialize has subscribed.
 */
namespace Connectivity.Explorer.DocumentPS
{
    using Connectivity.Application.VaultBase;
    using Connectivity.Common;
    using Connectivity.Explorer.Document;
    using Connectivity.Explorer.Document.Dialogs;
    using Connectivity.Explorer.Document.Objects;
    using Connectivity.Explorer.Document.Services;
    using Connectivity.Explorer.DocumentPS;
    using Connectivity.Explorer.DocumentPS.Controls;
    using Connectivity.Explorer.DocumentPS.Services;
    using Connectivity.Explorer.Foundation.Services;
    using Connectivity.Explorer.Framework;
    using Connectivity.Services.Document;
    using DevExpress.XtraBars;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using API = ClientShared.Doc.Presentation.API;
    using ApplicationClass = Connectivity.Application.VaultBase.ApplicationClass;

    /// <summary>
    /// Entry point the Vault application base calls for this plugin; it keeps the two toolbar
    /// wrappers it creates so they are built at most once.
    /// </summary>
    public class VaultApplicationPlugin : IVaultApplicationBasePlugin
    {
        /// <summary>
        /// Name given to the custom-entity tab host registered in the constructor.
        /// </summary>
        public const string CUSTOMENTITY_TAB_HOST_NAME = "Custom Entity";
        /// <summary>
        /// Set only in Application_ShellWindowCreated; the null check there keeps a second
        /// shell-window event from building a duplicate toolbar.
        /// </summary>
        private DocManagementToolbar m_docToolBar;
        /// <summary>
        /// Stays null under Vault Office, because that toolbar is never built there.
        /// </summary>
        private CollaborateToolbar m_colToolBar;

        public VaultApplicationPlugin()
        {
            // Each ReplacePage call below passes the same page name in both descriptions, so the
            // page keeps its key while its control type changes to the revision-aware one.
            string whereUsedCorrectTabName = "File.WhereUsed";
            string usesCorrectTabName = "File.Uses";

            TabManager.ReplacePage(typeof(File),
                                   new TabPageDescription(usesCorrectTabName, typeof(FileUsesTabControl)),
                                   new TabPageDescription(usesCorrectTabName, typeof(FileRevisionUsesTabControl)));

            TabManager.ReplacePage(typeof(File),
                                   new TabPageDescription(whereUsedCorrectTabName, typeof(FileWhereUsedControl)),
                                   new TabPageDescription(whereUsedCorrectTabName, typeof(FileRevisionWhereUsedTabControl)));

            // Folders gain a Reports tab; custom entities get Links, WhereUsed, General and
            // Security tabs, the last two keyed on the ICustomEntityProperty interface rather than
            // the concrete type.
            TabManager.AddPage(typeof(Folder), new TabPageDescription("Folder.Reports", typeof(FolderReportsTabControl)));
            TabManager.AddPage(typeof(CustomEntity), new TabPageDescription("CustomEntity.Links", typeof(CustomEntityLinkGridControl)));
            TabManager.AddPage(typeof(CustomEntity), new TabPageDescription("CustomEntity.WhereUsed", typeof(CustomEntityWhereUsedControl)));
            TabManager.AddPage(typeof(ICustomEntityProperty), new TabPageDescription("CustomEntity.General", typeof(CustomEntityGeneralTabControl)));
            TabManager.AddPage(typeof(ICustomEntityProperty), new TabPageDescription("CustomEntity.Security", typeof(CustomEntitySecurityControl)));
            // The generic argument ties the host to CustomEntity objects, and the host is named
            // with CUSTOMENTITY_TAB_HOST_NAME.
            TabManager.AddHost(new Connectivity.Explorer.Document.VaultApplicationPlugin.TabHost<CustomEntity>(CUSTOMENTITY_TAB_HOST_NAME));
        }

        /// <summary>
        /// Shortcut to the shared application-base singleton, used here only to subscribe to its
        /// sign-in event.
        /// </summary>
        private ApplicationClass VaultExplorerAppBase
        {
            get
            {
                return Connectivity.Application.VaultBase.VaultExplorerAppBase.Instance;
            }
        }

        #region IExplorerApplicationPlugin Members

        /// <summary>
        /// Wires the plugin into the shell: event subscriptions first, then service providers,
        /// grid-state hooks, capabilities and per-entity-class services.
        /// </summary>
        public void Initialize()
        {
            ExplorerApp.Application.ShellWindowCreated += new EventHandler(Application_ShellWindowCreated);
            ExplorerApp.Application.ShellWindowLoaded += new EventHandler(Application_ShellWindowLoaded);

            // Every sign-in runs OnVaultSignIn, which refreshes caches that depend on the current
            // connection.
            this.VaultExplorerAppBase.AppSignin += new EventHandler(OnVaultSignIn);

            CustomEntityDropHandler.RegisterDropHandler();

            // History-panel and version-slider providers are added through AddFilter, while the
            // rename, move, update-view and view-tab providers are assigned through the Provider
            // setter.
            CommonApp.Instance.Services.Get<IHistoryPanelProviderService>().AddFilter(
                new HistoryPanelProvider());

            CommonApp.Instance.Services.Get<IVersionSliderProviderService>().AddFilter(
                new VersionSliderProvider());

            CommonApp.Instance.Services.Get<IRenameProviderService>().Provider =
                new RenameProvider();

            CommonApp.Instance.Services.Get<IMoveProviderService>().Provider =
                new MoveProvider();

            CommonApp.Instance.Services.Get<IUpdateViewProviderService>().Provider =
                new UpdateViewProvider();

            CommonApp.Instance.Services.Get<IViewTabProviderService>().Provider =
                new ViewTabProvider();

            // File Folder Create Create Folder implementation adjustments
            CommonApp.Instance.Services.Add<ICreateFolderService>(new CreateFolderService());

            //register relationship grid provider
            var relationshipGridProviderService = CommonApp.Instance.Services.Get<IRelationshipGridProviderService>();
            // One revision-column instance is shared by the check-in and undo-check-out commands;
            // Pack and Go gets the variant that also shows lifecycle.
            RelationshipGridRevisionColumnProvider revisionColumnProvider = new RelationshipGridRevisionColumnProvider();
            RelationshipGridRevisionAndLifecycleColumnProvider revisionWithLifecycleColumnProvider = new RelationshipGridRevisionAndLifecycleColumnProvider();
            //only add the revision column for checkin and undo checkout
            relationshipGridProviderService.SetProvider(typeof(CheckInCommand), revisionColumnProvider);
            relationshipGridProviderService.SetProvider(typeof(UndoCheckOutCommand), revisionColumnProvider);
            //only add the revision and lifecycle for pack and go
            relationshipGridProviderService.SetProvider(typeof(PackAndGoCommand), revisionWithLifecycleColumnProvider);

            // The attachment provider is a command object, RevAttachmentsCommand, assigned as the
            // provider.
            CommonApp.Instance.Services.Get<IAttachmentProviderService>().Provider = new RevAttachmentsCommand();

            // Report providers are registered under the command's full type name (Type.ToString),
            // and the service is populated before it is added to the container.
            ITransmittalReportService transmittalReportService = new TransmittalReportService();
            transmittalReportService.Register(typeof(SendToCommand).ToString(), typeof(TransmittalReportProvider));
            transmittalReportService.Register(typeof(PackAndGoCommand).ToString(), typeof(PackAndGoTransmittalReportProvider));
            CommonApp.Instance.Services.Add<ITransmittalReportService>(transmittalReportService);

            // These are static events, so one subscription covers every grid state of each class;
            // BaseGridState construction sets up glyph column metadata, while the reset events
            // rebuild column order.
            Connectivity.Explorer.Document.FileVersionGridState.GridStateReset += new EventHandler(FileVersionGridState_GridStateReset);
            Connectivity.Explorer.Document.FolderViewGridState.GridStateReset += new EventHandler(FolderViewGridState_GridStateReset);
            Connectivity.Explorer.Document.FileViewGridState.GridStateReset += new EventHandler(FileViewGridState_GridStateReset);
            Connectivity.Explorer.Document.BaseGridState.GridStateConstructed += new EventHandler(BaseGridState_GridStateConstructed);
            Connectivity.Explorer.Document.AdvancedFileSearchGridState.GridStateReset += new EventHandler(AdvancedFileSearchGridState_GridStateReset);

            Connectivity.Explorer.Document.NonPinnedCOFileAttachmentsGridState.GridStateReset += new EventHandler(NonPinnedCOFileAttachmentsGridState_GridStateReset);
            Connectivity.Explorer.Document.PinnedCOFileAttachmentsGridState.GridStateReset += new EventHandler(PinnedCOFileAttachmentsGridState_GridStateReset);

            // Advertises the features this plugin supplies; CopyFileWithBehavior.Register runs
            // between the Category and Revisions capabilities.
            ExplorerApp.Application.Capabilities.AddCapability("File Lifecycle", true);
            ExplorerApp.Application.Capabilities.AddCapability("Category", true);
            CopyFileWithBehavior.Register();
            ExplorerApp.Application.Capabilities.AddCapability("Revisions", true);
            // Change-state and change-category services are registered for all three entity
            // classes, but the change-revision service only for "FILE".
            CommonApp.Instance.Services.Add<IChangeStateService, string>(new FileChangeStateService(), "FILE");
            CommonApp.Instance.Services.Add<IChangeStateService, string>(new FolderChangeStateService(), "FLDR");
            CommonApp.Instance.Services.Add<IChangeStateService, string>(new CustomEntityChangeStateService(), "CUSTENT");
            CommonApp.Instance.Services.Add<IChangeCategoryService, string>(new FileChangeCategoryService(), "FILE");
            CommonApp.Instance.Services.Add<IChangeCategoryService, string>(new FolderChangeCategoryService(), "FLDR");
            CommonApp.Instance.Services.Add<IChangeCategoryService, string>(new CustomEntityChangeCategoryService(), "CUSTENT");
            CommonApp.Instance.Services.Add<IChangeRevisionService, string>(new FileChangeRevisionService(), "FILE");

        }

        /// <summary>
        /// A new empty list on each call: this plugin adds no explorer object types or navigation
        /// items.
        /// </summary>
        public ArrayList ExplorerObjectTypes
        {
            get
            {
                return new ArrayList();
            }
        }

        public ArrayList NavigationItems
        {
            get
            {
                return new ArrayList();
            }
        }

        /// <summary>
        /// Contributes a single admin page type, DocumentPSAdminPage.
        /// </summary>
        public ArrayList AdministrationTabs
        {
            get
            {
                return new ArrayList() { typeof(Admin.DocumentPSAdminPage) };
            }
        }

        /// <summary>
        /// Sets up the bulk-file threshold and BOM-row prompt utilities after loading; the
        /// threshold cache is cleared again on each sign-in.
        /// </summary>
        public void LoadComplete()
        {
            BulkFileThresholdUtil.Initialize();
            RemoveBOMRowPromptUtil.Initialize();
        }

        public void Uninitialize()
        {
        }

        #endregion

        /// <summary>
        /// Builds the Document Management and Collaborate DevExpress bars, wraps each in its
        /// toolbar class, attaches it to the shell's command manager and fills it from the command
        /// configuration section named in the last argument.
        /// </summary>
        private void Application_ShellWindowCreated(object sender, EventArgs e)
        {
            ExplorerForm shellWindow = ExplorerApp.Application.ExplorerForm;

            // Create the required toolbars
            if (shellWindow != null && m_docToolBar == null)
            {
                // Add Document Management toolbar
                Bar docBar = new Bar();
                docBar.BarName = Resource.DocumentManagementToolbar_Name;
                docBar.Text = Resource.DocumentManagementToolbar_Name;
                // Same dock column as the Collaborate bar but row 2 instead of row 1, so the two
                // bars sit on separate top rows.
                docBar.DockCol = 1;
                docBar.DockRow = 2;
                docBar.DockStyle = BarDockStyle.Top;

                m_docToolBar = new DocManagementToolbar(docBar);
                m_docToolBar.AttachToManager(shellWindow.CommandManager);
                shellWindow.CommandManager.PopulateToolbar(docBar, ExplorerApp.Application.CommandConfiguration, "DocumentManagement.Toolbar");
            }

            // The Collaborate toolbar is skipped entirely when running as Vault Office.
            if ((shellWindow != null) && (m_colToolBar == null) && !ExplorerApp.IsVaultOffice)
            {
                // Add Collaborate toolbar
                Bar colBar = new Bar();
                colBar.BarName = Resource.CollaborateToolbar_Name;
                colBar.Text = Resource.CollaborateToolbar_Name;
                colBar.DockCol = 1;
                colBar.DockRow = 1;
                colBar.DockStyle = BarDockStyle.Top;
                m_colToolBar = new CollaborateToolbar(colBar);
                m_colToolBar.AttachToManager(shellWindow.CommandManager);
                shellWindow.CommandManager.PopulateToolbar(colBar, ExplorerApp.Application.CommandConfiguration, "CollaborateToolbar");
            }
        }

        /// <summary>
        /// Once the shell is loaded, sets the default context menu for ExplorerJob objects and
        /// registers property providers: edit-properties only for "FLDR", add/remove-properties for
        /// all three entity classes.
        /// </summary>
        private void Application_ShellWindowLoaded(object sender, EventArgs e)
        {
            var jobGoToFolderContextMenu = CommandManager.CreateContextMenu(ExplorerApp.Application.ExplorerForm, ExplorerApp.Application.CommandConfiguration, "Job.GoToFolderContextMenu");
            CommonApp.Instance.ContextManager.CreateDefaultConfiguration(typeof(ExplorerJob), jobGoToFolderContextMenu);

            CommonApp.Instance.Services.Add<IEditPropertiesProvider, string>(new FolderEditPropertiesProvider(), "FLDR");
            CommonApp.Instance.Services.Add<IAddRemovePropertiesProvider, string>(new FileAddRemovePropertiesProvider(), "FILE");
            CommonApp.Instance.Services.Add<IAddRemovePropertiesProvider, string>(new FolderAddRemovePropertiesProvider(), "FLDR");
            CommonApp.Instance.Services.Add<IAddRemovePropertiesProvider, string>(new CustomEntityAddRemovePropertiesProvider(), "CUSTENT");
        }

        /// <summary>
        /// Makes sure every grid state has metadata for the four glyph columns (category and
        /// lifecycle state, each in a plain and "(Ver)" form); Contains guards each Add so an
        /// existing entry is neither duplicated nor overwritten.
        /// </summary>
        void BaseGridState_GridStateConstructed(object sender, EventArgs e)
        {
            BaseGridState gridState = sender as BaseGridState;
            if (gridState == null)
            return;

            if(!gridState.ColumnSetupInfo.Contains("CategoryGlyph"))
            {
                // Glyph columns are a fixed 20 pixels wide, cannot be grouped or filtered, and
                // draw their icons from the shared category image list.
                GridState.ColumnMetaData colMetaData = new GridState.ColumnMetaData();
                colMetaData.FixedWidth = 20;
                colMetaData.CanBeGrouped = false;
                colMetaData.CanBeFiltered = false;
                colMetaData.ExplorerImageList = API.Utils.CategoryImageList.Instance();
                gridState.ColumnSetupInfo.Add("CategoryGlyph", colMetaData);
            }

            if (!gridState.ColumnSetupInfo.Contains("CategoryGlyph(Ver)"))
            {
                GridState.ColumnMetaData colMetaData = new GridState.ColumnMetaData();
                colMetaData.FixedWidth = 20;
                colMetaData.CanBeGrouped = false;
                colMetaData.CanBeFiltered = false;
                colMetaData.ExplorerImageList = API.Utils.CategoryImageList.Instance();
                gridState.ColumnSetupInfo.Add("CategoryGlyph(Ver)", colMetaData);
            }

            if (!gridState.ColumnSetupInfo.Contains("StateGlyph"))
            {
                GridState.ColumnMetaData colMetaData = new GridState.ColumnMetaData();
                colMetaData.FixedWidth = 20;
                colMetaData.CanBeGrouped = false;
                colMetaData.CanBeFiltered = false;
                // State glyphs use the lifecycle-state image list instead of the category one.
                colMetaData.ExplorerImageList = API.Utils.LifeCycleStateImageList.Instance();
                gridState.ColumnSetupInfo.Add("StateGlyph", colMetaData);
            }

            if (!gridState.ColumnSetupInfo.Contains("StateGlyph(Ver)"))
            {
                GridState.ColumnMetaData colMetaData = new GridState.ColumnMetaData();
                colMetaData.FixedWidth = 20;
                colMetaData.CanBeGrouped = false;
                colMetaData.CanBeFiltered = false;
                colMetaData.ExplorerImageList = API.Utils.LifeCycleStateImageList.Instance();
                gridState.ColumnSetupInfo.Add("StateGlyph(Ver)", colMetaData);
            }

        }

        /// <summary>
        /// Folder view reset: applies the non-versioned State column, then puts Compliance right
        /// after File!VaultStatus and CategoryGlyph right after Entity!HasAttachments. If a key is
        /// absent, its column is not added.
        /// </summary>
        void FolderViewGridState_GridStateReset(object sender, EventArgs e)
        {
            FolderViewGridState fileViewGridState = sender as FolderViewGridState;
            if (fileViewGridState == null)
            return;

            CustomizeGridState(fileViewGridState, false);

            // The index tracks the position of the current column; for example, if
            // File!VaultStatus is at position 3, Compliance is inserted at 4. The break stops the
            // enumeration as soon as the collection has changed.
            int index = 0;
            foreach(GridState.GridColumnData column in fileViewGridState.Columns)
            {
                if(column.PropertyKey == "File!VaultStatus")
                {
                    fileViewGridState.Columns.Insert(index+1, "Compliance");
                    break;
                }

                index++;
            }

            index = 0;
            foreach(GridState.GridColumnData column in fileViewGridState.Columns)
            {
                if(column.PropertyKey == "Entity!HasAttachments")
                {
                    fileViewGridState.Columns.Insert(index+1, "CategoryGlyph");
                    break;
                }

                index++;
            }
        }

        /// <summary>
        /// File views use the versioned "State(Ver)" column.
        /// </summary>
        void FileViewGridState_GridStateReset(object sender, EventArgs e)
        {
            FileViewGridState fileViewGridState = sender as FileViewGridState;
            if (fileViewGridState == null)
                return;

            CustomizeGridState(fileViewGridState, true);
        }

        /// <summary>
        /// The file version grid likewise gets "State(Ver)".
        /// </summary>
        void FileVersionGridState_GridStateReset(object sender, EventArgs e)
        {
            FileVersionGridState fileVersionGridState = sender as FileVersionGridState;
            if (fileVersionGridState == null)
                return;

            CustomizeGridState(fileVersionGridState, true);
        }

        /// <summary>
        /// Advanced search uses the non-versioned State column and then places CategoryGlyph first,
        /// at position 0.
        /// </summary>
        void AdvancedFileSearchGridState_GridStateReset(object sender, EventArgs e)
        {
            AdvancedFileSearchGridState fileViewGridState = sender as AdvancedFileSearchGridState;
            if (fileViewGridState == null)
                return;

            CustomizeGridState(fileViewGridState, false);

            int index = 0;
            fileViewGridState.Columns.Insert(index, "CategoryGlyph");
        }

        /// <summary>
        /// The as-cast may yield null; AppendRevisionColumn returns early in that case.
        /// </summary>
        void PinnedCOFileAttachmentsGridState_GridStateReset(object sender, EventArgs e)
        {
            PinnedCOFileAttachmentsGridState gridState = sender as PinnedCOFileAttachmentsGridState;
            AppendRevisionColumn(gridState);
        }

        void NonPinnedCOFileAttachmentsGridState_GridStateReset(object sender, EventArgs e)
        {
            NonPinnedCOFileAttachmentsGridState gridState = sender as NonPinnedCOFileAttachmentsGridState;
            AppendRevisionColumn(gridState);
        }

        /// <summary>
        /// Adds a centred, 110-pixel Revision column after all existing columns; the null check
        /// covers an Add that returns no column.
        /// </summary>
        void AppendRevisionColumn(GridState gridState)
        {
            if (gridState == null)
                return;

            GridState.GridColumnData revCol = gridState.Columns.Add("Revision");
            if (revCol != null)
            {
                    revCol.Alignment = GridState.GridColumnData.ColumnAlignment.Center;
                    revCol.Width = 110;
            }
        }

        /// <summary>
        /// Removes every VersionNumber column and puts Revision and then State (or State(Ver) when
        /// useVersion is true) right after each ClientFileName column.
        /// </summary>
        void CustomizeGridState(GridState gridState, bool useVersion)
        {
            for(int index = 0; index < gridState.Columns.Count; index++)
            {
                GridState.GridColumnData currentColumn = gridState.Columns[index] as GridState.GridColumnData;
                if (currentColumn == null)
                    continue;

                if (currentColumn.PropertyKey == "VersionNumber")
                {
                    gridState.Columns.Remove(currentColumn);
                    // Stepping back keeps the column that moved into the freed slot from being
                    // skipped. For example, with [Name, VersionNumber, ClientFileName], removal at
                    // 1 sets index to 0; the loop then moves to 1, which is now ClientFileName.
                    index--;
                }

                if(currentColumn.PropertyKey == "ClientFileName")
                {
                    // For ClientFileName at position i, Revision goes to i+1 and State to i+2; the
                    // loop later visits both inserted columns, and neither matches a key handled
                    // here.
                    GridState.GridColumnData revCol = gridState.Columns.Insert(index+1, "Revision");
                    if (revCol != null)
                    {
                        revCol.Alignment = GridState.GridColumnData.ColumnAlignment.Center;
                        revCol.Width = 110;
                    }

                    GridState.GridColumnData stateCol = null;
                    if (useVersion)
                    {
                        stateCol = gridState.Columns.Insert(index + 2, "State(Ver)");
                    }
                    else
                    {
                        stateCol = gridState.Columns.Insert(index + 2, "State");
                    }
                    stateCol.Width = 150;
                }
            }
        }

        /// <summary>
        /// Runs on each sign-in to refresh state tied to the connection: toolbar command
        /// availability, the threshold cache and the extra columns for advanced search.
        /// </summary>
        private void OnVaultSignIn(object sender, EventArgs e)
        {
            // Update the cache of toolbar commands when the connection changes since some might have been
            // disabled due to shell extensions.
            if (BreakLinkCmdsCache.Instance != null)
            {
                // Maps each command id to its resource display string; the cache receives this map
                // to make those commands available again.
                var cmdMapping = new Dictionary<CommandId, string>();
                cmdMapping.Add(CommandId.CHANGE_CATEGORY, Resource.ChangeCategory);
                cmdMapping.Add(CommandId.CHANGE_LIFECYCLE_DEF, Resource.ChangeLifeCycleDef);
                cmdMapping.Add(CommandId.CHANGE_LIFECYCLE_STATE, Resource.ChangeLifeCycleState);
                cmdMapping.Add(CommandId.CHANGE_REVISION_SCHEME, Resource.ChangeRevisionScheme);
                cmdMapping.Add(CommandId.SYNCHRONIZE_PROPERTIES, Resource.SynchronizeProperties);
                cmdMapping.Add(CommandId.REVISE_REVISION, Resource.ReviseRevision);

                BreakLinkCmdsCache.Instance.MakeCommandsAvailable(cmdMapping);
            }

            // Set threshold property cache to empty
            BulkFileThresholdUtil.ClearThresholdCache();

            // Adds the revision-aware extra columns to the advanced "any" search grid state each
            // time a user signs in.
            GridUtilities.AddAdditionalColumnsToAdvancedAnySearchGridState_RevisionAwareVault();
        }

        /// <summary>
        /// Detaches both toolbar wrappers from the shell's command manager, but only while the
        /// shell window exists.
        /// </summary>
        private void ExplorerForm_SavingBarPreferences(object sender, EventArgs e)
        {
            ExplorerForm shellWindow = ExplorerApp.Application.ExplorerForm;

            if (shellWindow != null)
            {
                m_docToolBar.DetachFromManager(shellWindow.CommandManager);

                m_colToolBar.DetachFromManager(shellWindow.CommandManager);
            }
        }
    }
}
