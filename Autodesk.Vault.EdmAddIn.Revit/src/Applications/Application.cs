/*
 * Hooks the Vault add-in into Revit when Revit starts and unhooks it when Revit shuts down.
 * OnStartup starts an EdmAppProvider and registers lifecycle services with CommonApp under the
 * keys "FILE", "FLDR" and "CUSTENT". It then builds a ribbon tab with four panels, subscribes
 * handler objects to document and application events, and records the host Revit API version.
 * OnShutdown blocks until DocumentClosing reports no save-to-Vault threads running. It then
 * removes the dialog hook, shuts down the provider and clears the static Instance. Everything else
 * in the class assumes OnStartup has already run.
 */
using System;
using System.Diagnostics;
using System.Reflection;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;

using Autodesk.Connectivity.WebServices;

using Autodesk.DataManagement.Client.Framework;
using static Autodesk.DataManagement.Client.Framework.Forms.Library;

using Autodesk.Vault.EdmAddIn.Revit.Applications.EventHandlers;
using Autodesk.Vault.EdmAddIn.Revit.Biz;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.Vault.EdmAddIn.Revit.Utils;
using Autodesk.Vault.EdmAddInSDK.Resources;
using Autodesk.Vault.EdmAddInSDK.Resources.Utils;
using Autodesk.Vault.EdmAddIn.Revit.Resources;

using Connectivity.Explorer.DocumentPS.Services;
using Connectivity.Explorer.Foundation.Services;
using Connectivity.Common;
using Connectivity.Explorer.Framework;
using DataManagement.Common.Logging;

using VDF = Autodesk.DataManagement.Client.Framework.Vault.Currency;

using Autodesk.Vault.EdmAddIn.Revit.Bridge;

using SdkResources = Autodesk.Vault.EdmAddInSDK.Resources.Resources;
using RevitResources = Autodesk.Vault.EdmAddIn.Revit.Resources.Resources;

namespace Autodesk.Vault.EdmAddIn.Revit.Applications
{
    /// <summary>
    /// Revit creates this class as an external application and calls OnStartup and OnShutdown on
    /// it. The transaction and regeneration attributes set the mode Revit applies to it.
    /// </summary>
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.ReadOnly)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    internal class Application : Autodesk.Revit.UI.IExternalApplication
    {
        /// <summary>
        /// Assigned in OnStartup only after the services and ribbon are set up, and reset to null
        /// in OnShutdown. It is null before startup, during CreateRibbonTab on the first startup,
        /// and after shutdown.
        /// </summary>
        public static Autodesk.Vault.EdmAddIn.Revit.Applications.Application Instance { get; private set; }
        /// <summary>
        /// Created and started in OnStartup. OnShutdown calls OnShutdown on it without a null
        /// check, so it must have been set first.
        /// </summary>
        public Autodesk.Vault.EdmAddIn.Revit.Applications.EdmAppProvider EdmAppProvider { get; private set; }

        /// <summary>
        /// These five static fields keep the exact delegate subscribed to each Revit event, because
        /// removing a handler with -= needs an equal delegate. The sync, closing, created and saved
        /// handlers are kept only in locals inside OnStartup.
        /// </summary>
        public static System.EventHandler<Autodesk.Revit.DB.Events.DocumentSavingAsEventArgs> VaultDocumentSavingAsEventHandler;
        public static System.EventHandler<Autodesk.Revit.DB.Events.DocumentOpenedEventArgs> VaultDocumentOpenedEventHandler;        
        public static System.EventHandler<Autodesk.Revit.DB.Events.DocumentClosedEventArgs> VaultDocumentClosedEventHandler;        
        public static System.EventHandler<Autodesk.Revit.DB.Events.DocumentSavedAsEventArgs> VaultDocumentSavedAsEventHandler;        
        public static System.EventHandler<Autodesk.Revit.DB.Events.DocumentChangedEventArgs> VaultDocumentChangedEventHandler;

        /// <summary>
        /// Holds the current check-in-after-sync choice. It starts false and CreateRibbonTab sets
        /// it from the AutomaticallyCheckInAfterSyncToCentral preference.
        /// </summary>
        public bool SyncAction
        {
            get { return m_syncAction; }
            set { m_syncAction = value; }
        }

        private bool m_syncAction = false;

        /// <summary>
        /// Refers to the UIControlledApplication passed to OnStartup and is set to null again in
        /// OnShutdown.
        /// </summary>
        public Autodesk.Revit.UI.UIControlledApplication RevitApp
        {
            get { return m_revitApp; }
            set { m_revitApp = value; }
        }

        private Autodesk.Revit.UI.UIControlledApplication m_revitApp = null;

        /// <summary>
        /// The order matters. The provider and services are registered first, then the ribbon is
        /// built, then Instance is published, and only after that are event handlers attached. Any
        /// event that fires therefore already finds Instance set.
        /// </summary>
        public Autodesk.Revit.UI.Result OnStartup(UIControlledApplication revitApp)
        {
            m_revitApp = revitApp;

            // The provider is started before anything else, ahead of service registration and
            // ribbon building.
            EdmAppProvider = new EdmAppProvider();
            EdmAppProvider.OnStartup();

            // Register change state services.
            CommonApp.Instance.Services.Add<IChangeStateService, string>(new FileChangeStateService(), "FILE");
            // Each registration pairs a service interface with a string key. The same three keys
            // are reused for the change-state and change-category interfaces.
            CommonApp.Instance.Services.Add<IChangeStateService, string>(new FolderChangeStateService(), "FLDR");
            CommonApp.Instance.Services.Add<IChangeStateService, string>(new CustomEntityChangeStateService(), "CUSTENT");

            // File and Folder category change services
            CommonApp.Instance.Services.Add<IChangeCategoryService, string>(new FileChangeCategoryService(), "FILE");
            CommonApp.Instance.Services.Add<IChangeCategoryService, string>(new FolderChangeCategoryService(), "FLDR");
            // The revision service below is registered only for "FILE", unlike the state and
            // category services, which cover all three keys.
            CommonApp.Instance.Services.Add<IChangeCategoryService, string>(new CustomEntityChangeCategoryService(), "CUSTENT");

            //Register file revision change service
            CommonApp.Instance.Services.Add<IChangeRevisionService, string>(new FileChangeRevisionService(), "FILE");

            // Create Vault Ribbon Tab
            CreateRibbonTab(revitApp);

            // This is published after CreateRibbonTab, so ribbon-building code cannot reach the
            // application through Instance and must use this object directly, as the SyncAction
            // assignment there does.
            Instance = this;

            // Syncronisation event
            var syncEvent = new DocumentSynchronizedWithCentral();
            // Each handler object is created here and kept alive only by the delegate Revit holds
            // for it.
            revitApp.ControlledApplication.DocumentSynchronizedWithCentral += syncEvent.Handler;
            
            // Document Closing event            
            var closingEvent = new DocumentClosing();
            
            // A single DocumentClosing object serves both the document-closing and
            // application-closing events, so any state it keeps is shared by both handlers.
            // OnShutdown also reads its static SaveToVaultThreadCount.
            revitApp.ControlledApplication.DocumentClosing += closingEvent.DocClosingHandler;
            revitApp.ApplicationClosing += closingEvent.AppClosingHandler;

            // Document Changed events
            VaultDocumentChangedEventHandler = new DocumentChanged().Handler;
            // Each delegate is stored in its static field before being attached, so the field and
            // the subscription refer to the same delegate.
            revitApp.ControlledApplication.DocumentChanged += VaultDocumentChangedEventHandler;

            // Document SavingAs event
            VaultDocumentSavingAsEventHandler = new DocumentSavingAs().Handler;
            // Same pattern: the SavingAs delegate is stored, then attached.
            revitApp.ControlledApplication.DocumentSavingAs += VaultDocumentSavingAsEventHandler;

            // Document SavedAs event
            VaultDocumentSavedAsEventHandler = new DocumentSavedAs().Handler;
            // Same pattern for SavedAs, which Revit raises after the save-as that the previous
            // handler sees beforehand.
            revitApp.ControlledApplication.DocumentSavedAs += VaultDocumentSavedAsEventHandler;

            // Support for Api-consumers that prohibit Revit dialog popups.
            revitApp.DialogBoxShowing += new EventHandler<DialogBoxShowingEventArgs>(RevitDialogHideUtils.AppDialogShowing);

            // Document Opened event
            VaultDocumentOpenedEventHandler = new DocumentOpened().Handler;
            // The opened handler is attached after the dialog hook above, so that hook is already
            // in place when this handler runs.
            revitApp.ControlledApplication.DocumentOpened += VaultDocumentOpenedEventHandler;

            // Document Closed event
            VaultDocumentClosedEventHandler = new DocumentClosed().Handler;
            // The closed handler is kept statically like the opened one.
            revitApp.ControlledApplication.DocumentClosed += VaultDocumentClosedEventHandler;

            // DocumentCreated event
            var documentCreated = new DocumentCreated();
            // The created and saved handlers are held only in locals, so nothing in this class can
            // detach them later.
            revitApp.ControlledApplication.DocumentCreated += documentCreated.Handler;

            // DocumentSaved event
            var documentSaved = new DocumentSaved();
            // Subscribes to ordinary saves, which are separate from the SavingAs and SavedAs
            // events above.
            revitApp.ControlledApplication.DocumentSaved += documentSaved.Handler;

            // Runs last. A failure here is only logged and does not change the Succeeded result.
            SetApplicationVersion();

            return Autodesk.Revit.UI.Result.Succeeded;
        }

        /// <summary>
        /// Sets ApplicationConfiguration.ApplicationVersion from the file version of the loaded
        /// Revit API assembly, or logs and leaves it unchanged if that fails.
        /// </summary>
        private void SetApplicationVersion()
        {
            try
            {
                // The assembly that defines APIObject is the Revit API loaded in this process, so
                // its file version identifies the running host.
                var versionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetAssembly(typeof(Autodesk.Revit.DB.APIObject)).Location);
                ApplicationConfiguration.ApplicationVersion = new Version(versionInfo.ProductMajorPart + "." + versionInfo.ProductMinorPart +
                    "." + versionInfo.ProductBuildPart + "." + versionInfo.ProductPrivatePart);
            }
            catch (Exception ex)
            {
                // Any exception is caught here, including one from an empty Location or from
                // Version parsing. Only its message is logged.
                Logger.LogError("Could not retrieve the application version: " + ex.Message);
            }
        }

        /// <summary>
        /// The wait loop polls every 100 ms with no time limit, so shutdown blocks Revit until
        /// every background save-to-Vault thread has lowered the count. The dialog handler can be
        /// removed using a new delegate because delegates to the same static method compare equal.
        /// </summary>
        public Autodesk.Revit.UI.Result OnShutdown(Autodesk.Revit.UI.UIControlledApplication revitApp)
        {
            // Wait until save to vault check in thread count to reach zero
            while (Autodesk.Vault.EdmAddIn.Revit.Applications.EventHandlers.DocumentClosing.SaveToVaultThreadCount > 0)
                System.Threading.Thread.Sleep(100);

            // Support for Api-consumers that prohibit Revit dialog popups.
            revitApp.DialogBoxShowing -= new EventHandler<DialogBoxShowingEventArgs>(RevitDialogHideUtils.AppDialogShowing);

            // The provider shuts down only after the wait above, so no save thread is still
            // running while the provider shuts down.
            EdmAppProvider.OnShutdown();
            Instance = null;
            // The stored UI application is released here, so RevitApp reads null afterwards.
            this.m_revitApp = null;
            // Stops the heartbeat of the CIPService singleton as the last step before reporting
            // success.
            CIPService.GetInstance().KillHeartBeat();
            return Autodesk.Revit.UI.Result.Succeeded;
        }

        /// <summary>
        /// Builds the add-in's ribbon tab and its four panels, Access, Add, Lifecycle and Settings,
        /// in that order. Items appear in the order they are added. Each push button names this
        /// assembly's path and a full command type name. Because AvailabilityClassName is set to
        /// that same type, each command class also decides when its button is enabled.
        /// </summary>
        private void CreateRibbonTab(Autodesk.Revit.UI.UIControlledApplication revitApp)
        {
            // Get the path of the add-in dll asembly
            string asemblyPath = Assembly.GetExecutingAssembly().Location;

            //Create ribbon tab
            revitApp.CreateRibbonTab(SdkResources.RibbonTabName);

            ///////////////Access panel//////////////////////
            //Create vault button
            Autodesk.Revit.UI.RibbonPanel access = revitApp.CreateRibbonPanel(SdkResources.RibbonTabName, RevitResources.RibbonPanelAccess);
            // The first argument is the button's internal name, and it must be unique among the
            // ribbon items. The last argument is the type Revit instantiates when the button is
            // pressed.
            var goToVault = new Autodesk.Revit.UI.PushButtonData("GoToVaultPushButton", SdkResources.GoToVaultRibbonBarText, asemblyPath, "Autodesk.Vault.EdmAddIn.Revit.Commands.GoToVault");
            var goToVaultLargeImage = ImageUtils.CreateBitmapSourceFromBitmap(SdkResources.VaultExplorer);
            goToVault.LargeImage = goToVaultLargeImage;
            goToVault.ToolTip = SdkResources.GoToVaultToolTip;
            goToVault.LongDescription = SdkResources.GoToVaultLongDescription;
            // Using ClassName here means Revit asks the command class itself whether the button is
            // available in the current context.
            goToVault.AvailabilityClassName = goToVault.ClassName;
            access.AddItem(goToVault);
            access.AddSeparator();

            //Create vault login button - provides the (changing) login or logout status
            var loginLogoutButtonBiz = ClassFactory.Resolve<ILoginLogoutButtonBiz>();
            // The login/logout button data comes from a resolved biz object, which supplies the
            // label and state that change with the login status.
            access.AddItem(loginLogoutButtonBiz.BuildLoginLogoutButtonData());

            //Create open button
            var open = new Autodesk.Revit.UI.PushButtonData("OpenPushButton", RevitResources.OpenRibbonBarTextExt, asemblyPath, "Autodesk.Vault.EdmAddIn.Revit.Commands.Open");
            var openLargeImage = ImageUtils.CreateBitmapSourceFromBitmap(SdkResources.OpenFromVault);
            open.LargeImage = openLargeImage;
            open.ToolTip = RevitResources.OpenTooltip;
            open.LongDescription = RevitResources.OpenLongDescirption;
            open.AvailabilityClassName = open.ClassName;
            access.AddItem(open);

            //Create save file button
            var saveFile = ClassFactory.Resolve<ISaveFileButtonBiz>();
            // The save button is built by its biz object. Both arguments are passed as null here,
            // and the same call shape is used for the lifecycle buttons below.
            access.AddItem(saveFile.BuildData(null, null));

            //Create load family button
            var loadFamilyToolTipImage = new Autodesk.Revit.UI.PushButtonData("LoadFamilyPushButton", RevitResources.LoadFamilyRibbonBarText, asemblyPath, "Autodesk.Vault.EdmAddIn.Revit.Commands.LoadFamily");
            var loadFamilyLargeImage = ImageUtils.CreateBitmapSourceFromBitmap(RevitResources.LoadFamilyFromVault);
            loadFamilyToolTipImage.LargeImage = loadFamilyLargeImage;
            loadFamilyToolTipImage.ToolTip = RevitResources.LoadFamilyToolTip;
            loadFamilyToolTipImage.LongDescription = RevitResources.LoadFamilyLongDescription;
            loadFamilyToolTipImage.AvailabilityClassName = loadFamilyToolTipImage.ClassName;
            // Load Family is added to the Access panel after the Save button, keeping the Access
            // items in their listed order.
            access.AddItem(loadFamilyToolTipImage);

            //Create Link button
            var link = new Autodesk.Revit.UI.PushButtonData("LinkPushButton", RevitResources.LinkRibbonBarText, asemblyPath, "Autodesk.Vault.EdmAddIn.Revit.Commands.Link");
            var linkLargeImage = ImageUtils.CreateBitmapSourceFromBitmap(RevitResources.Link);
            link.LargeImage = linkLargeImage;
            link.ToolTip = RevitResources.LinkToolTip;
            link.LongDescription = RevitResources.LinkLongDescription;
            link.AvailabilityClassName = link.ClassName;
            access.AddItem(link);

            var import = new Autodesk.Revit.UI.PushButtonData("ImportPushButton", RevitResources.ImportRibbonBarText, asemblyPath, "Autodesk.Vault.EdmAddIn.Revit.Commands.Import");
            var importLargeImage = ImageUtils.CreateBitmapSourceFromBitmap(RevitResources.Import);
            import.LargeImage = importLargeImage;
            import.ToolTip = RevitResources.ImportToolTip;
            import.LongDescription = RevitResources.ImportLongDescription;
            import.AvailabilityClassName = import.ClassName;
            // Import follows the same pattern as the other Access buttons: large image, tooltips
            // and availability from its command class.
            access.AddItem(import);

            //Create LoadGroup button
            var vaultLoadGroup = new Autodesk.Revit.UI.PushButtonData("VaultLoadGroupPushButton", RevitResources.LoadGroupButtonText, asemblyPath, "Autodesk.Vault.EdmAddIn.Revit.Commands.LoadGroup");
            var loadGroupLargeImage = ImageUtils.CreateBitmapSourceFromBitmap(RevitResources.model_group_access_32x32_True_Color_Alpha);
            vaultLoadGroup.LargeImage = loadGroupLargeImage;
            vaultLoadGroup.ToolTip = RevitResources.LoadGroupShortTooltip;
            vaultLoadGroup.LongDescription = RevitResources.LoadGroupLongTooltip;
            vaultLoadGroup.AvailabilityClassName = vaultLoadGroup.ClassName;
            // Load Group is the last item in the Access panel.
            access.AddItem(vaultLoadGroup);

            ///////////////Add panel//////////////////////
            Autodesk.Revit.UI.RibbonPanel add = revitApp.CreateRibbonPanel(SdkResources.RibbonTabName, RevitResources.RibbonPanelAdd);
            //Create split button for add - to vault functionality
            var addToVaultData = new Autodesk.Revit.UI.SplitButtonData("AddToVaultSplitButton", SdkResources.AddToVaultRibbonBarText);
            // AddItem returns a general RibbonItem, so the result is cast to reach the
            // split-button members used below.
            Autodesk.Revit.UI.SplitButton addToVaultSplit = (Autodesk.Revit.UI.SplitButton)add.AddItem(addToVaultData);

            var addFolder = new Autodesk.Revit.UI.PushButtonData("AddFolderToVaultPushButton", SdkResources.AddFolderToVaultRibbonBarText, asemblyPath, "Autodesk.Vault.EdmAddIn.Revit.Commands.AddFolderToVault");
            var addFolderLargeImage = ImageUtils.CreateBitmapSourceFromBitmap(RevitResources.AddFolder);
            addFolder.LargeImage = addFolderLargeImage;
            addFolder.ToolTip = SdkResources.AddFolderToVaultToolTip;
            addFolder.LongDescription = SdkResources.AddFolderLongDescription;
            addFolder.AvailabilityClassName = addFolder.ClassName;
            // Add Folder is placed as the first entry in the split button.
            addToVaultSplit.AddPushButton(addFolder);

            var addFiles = new Autodesk.Revit.UI.PushButtonData("AddFilesToVaultPushButton", SdkResources.AddFilesToVaultRibbonBarText, asemblyPath, "Autodesk.Vault.EdmAddIn.Revit.Commands.AddFilesToVault");
            var addFilesLargeImage = ImageUtils.CreateBitmapSourceFromBitmap(RevitResources.AddFiles);
            addFiles.LargeImage = addFilesLargeImage;
            addFiles.ToolTip = SdkResources.AddFilesToVaultToolTip;
            addFiles.LongDescription = SdkResources.AddFilesLongDescription;
            addFiles.AvailabilityClassName = addFiles.ClassName;
            var filesPushButton = addToVaultSplit.AddPushButton(addFiles);
            // Making Add Files the current button means the split button shows it, and runs it
            // when clicked, instead of Add Folder.
            addToVaultSplit.CurrentButton = filesPushButton;

            var addSheets = new Autodesk.Revit.UI.PushButtonData("DWFToVaultPushButton", RevitResources.AddSheetsRibbonBarText, asemblyPath, "Autodesk.Vault.EdmAddIn.Revit.Commands.AddSheets");
            var addSheetsLargeImage = ImageUtils.CreateBitmapSourceFromBitmap(RevitResources.AddSheets_32);
            addSheets.LargeImage = addSheetsLargeImage;
            addSheets.ToolTip = RevitResources.AddSheetsToolTip;
            addSheets.LongDescription = RevitResources.AddSheetsLongDescription;
            addSheets.AvailabilityClassName = addSheets.ClassName;
            // Add Sheets is added straight to the panel, next to the split button, not inside it.
            add.AddItem(addSheets);

            ///////////////Lifecicle panel//////////////////////
            Autodesk.Revit.UI.RibbonPanel lifecicle = revitApp.CreateRibbonPanel(SdkResources.RibbonTabName, RevitResources.RibbonPanelLifecycle);
            var changeCategory = ClassFactory.Resolve<IChangeCategoryButtonBiz>();
            // The three lifecycle buttons come from resolved biz objects rather than inline
            // PushButtonData, in the order category, state, revision.
            lifecicle.AddItem(changeCategory.BuildData(null, null));

            var changeState = ClassFactory.Resolve<IChangeStateButtonBiz>();
            lifecicle.AddItem(changeState.BuildData(null, null));

            var changeRevision = ClassFactory.Resolve<IChangeRevisionButtonBiz>();
            lifecicle.AddItem(changeRevision.BuildData(null, null));

            ///////////////Settings panel///////////////
            Autodesk.Revit.UI.RibbonPanel settings = revitApp.CreateRibbonPanel(SdkResources.RibbonTabName, RevitResources.RibbonPanelSettings);

            var vaultSharedParaStub = new Autodesk.Revit.UI.PushButtonData("VaultSharedParametersPushButton", RevitResources.SharedParametersCommandName, asemblyPath, "Autodesk.Vault.EdmAddIn.Revit.Commands.SetSharedParameter");
            var vaultSharedParaStubLargeImage = ImageUtils.CreateBitmapSourceFromBitmap(RevitResources.parameters_view_shared_32);
            vaultSharedParaStub.LargeImage = vaultSharedParaStubLargeImage;
            vaultSharedParaStub.ToolTip = RevitResources.SharedParametersTooltipShort;
            vaultSharedParaStub.LongDescription = RevitResources.SharedParametersTooltipLong;
            vaultSharedParaStub.AvailabilityClassName = vaultSharedParaStub.ClassName;
            // The shared-parameters command is the first item in the Settings panel.
            settings.AddItem(vaultSharedParaStub);

            var appPreferences = ClassFactory.Resolve<IAppPreferences>();
            // The toggle starts with the OFF label. The biz call below then adjusts the button
            // data to match the saved preference.
            var syncToggle = new Autodesk.Revit.UI.PushButtonData("SyncToggleButton",
                                                                  RevitResources.SyncRibbonBarTextOFF,
                                                                  asemblyPath,
                                                                  "Autodesk.Vault.EdmAddIn.Revit.Commands.Sync");

            var syncBiz = ClassFactory.Resolve<ISyncToggleBiz>();
            // The preference value is passed twice, once as is and once negated, together with the
            // button data it updates.
            syncBiz.UpdateSyncButtonData(appPreferences.AutomaticallyCheckInAfterSyncToCentral, syncToggle, !appPreferences.AutomaticallyCheckInAfterSyncToCentral);
            // SyncAction starts equal to the same preference that chose the toggle's initial look.
            SyncAction = appPreferences.AutomaticallyCheckInAfterSyncToCentral;
            settings.AddItem(syncToggle);

            // Options and Help use only 16-pixel images (Image rather than LargeImage) because
            // they are shown stacked.
            var options = new Autodesk.Revit.UI.PushButtonData("OptionsPushButton", SdkResources.OptionsRibbonBarText, asemblyPath, "Autodesk.Vault.EdmAddIn.Revit.Commands.Options");
            var options16 = ImageUtils.CreateBitmapSourceFromBitmap(SdkResources.Options_16);
            options.Image = options16;
            options.ToolTip = SdkResources.OptionsToolTip;
            options.AvailabilityClassName = options.ClassName;

            var help = new Autodesk.Revit.UI.PushButtonData("HelpPushButton", SdkResources.HelpRibbonBarText, asemblyPath, "Autodesk.Vault.EdmAddIn.Revit.Commands.Help");
            var help16 = ImageUtils.CreateBitmapSourceFromBitmap(SdkResources.HelpTopics_16);
            help.Image = help16;
            help.ToolTip = RevitResources.HelpToolTip;
            help.AvailabilityClassName = help.ClassName;

            // The two small buttons are added as one stacked item, Options above Help.
            settings.AddStackedItems(options, help);

        }

    }
}
