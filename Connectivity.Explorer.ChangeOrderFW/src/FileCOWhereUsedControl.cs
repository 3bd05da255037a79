/*
 * Shows, as a file tab in the explorer, every change order linked to any version of the selected
 * file. Activate passes a file object to Populate, which fetches the change-order links by the
 * file's master id. Populate resolves each linked file version, first in one batch call and then
 * one at a time for any the batch missed, and fetches each change order once per id. It then fills
 * the GridDriver that the Load handler built with FileLinkedChangeOrder rows. m_idToFileLinkedCO
 * records which change-order ids are shown, so the DataChange handler, attached by the
 * FolderViewData setter and detached in Deactivate, repopulates only when one of them changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Common;
using Connectivity.Services.ChangeOrder;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Autodesk.DataManagement.Client.Framework.Library;
using Connectivity.Application.VaultBase;
using Connectivity.Services.Document;
using Connectivity.Explorer.ChangeOrderObjects;


namespace Connectivity.Explorer.ChangeOrderFW
{

    public class FileCOWhereUsedControl : TabPageControl, IExplorerControl, IFileTabControl
    {

        /// <summary>
        /// Service name handed to the GridDriver when it is built in the Load handler.
        /// </summary>
        public const string SERVICE_NAME = "File Change Order Grid";

        /// <summary>
        /// Built in the Load handler and not at design time; until then the interface properties
        /// below return null, and Populate needs it to exist.
        /// </summary>
        private GridDriver m_gridDriver = null;

        /// <summary>
        /// Created on demand by the FolderViewData getter and set back to null by Deactivate, so
        /// the next call to the setter attaches the DataChange handler again.
        /// </summary>
        FolderViewData m_folderViewData = null;

        private ExplorerSelectionContainer m_selectionSet = new ExplorerSelectionContainer();

        /// <summary>
        /// Maps each change-order id to the last row Populate built for it. When two linked
        /// versions share one change order, both rows appear in the grid but only the later one is
        /// kept here. Application_DataChange only checks the keys.
        /// </summary>
        private Dictionary<long, FileLinkedChangeOrder> m_idToFileLinkedCO = new Dictionary<long, FileLinkedChangeOrder>();

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraGrid.GridControl m_gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridView;

        PopupMessageBarThemed m_popupMessageBar;
        /// <summary>
        /// Message of the most recent error with code 303. Clicking the popup bar shows it again;
        /// Populate does not reset it.
        /// </summary>
        string m_error303Message = String.Empty;
        public FileCOWhereUsedControl()
        {
            InitializeComponent();
            // The bar is created after InitializeComponent because it attaches to this control. It
            // stays hidden until Populate hits a 303 error.
            m_popupMessageBar = new PopupMessageBarThemed(this);
            m_popupMessageBar.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Warning);
            m_popupMessageBar.Click += PopupMessageBarControl_Click;
            m_popupMessageBar.ResizeParent = false;
            m_popupMessageBar.Hide();
        }

        #region IExplorerControl Members

        public Control Control
        {
            get
            {
                return this;
            }
        }

        public void Activate(IExplorerObject activatedObject)
        {
            // Any other kind of explorer object is ignored, and the grid keeps its current rows.
            if (activatedObject is FileExplorerObject)
            {
                Populate((FileExplorerObject) activatedObject);
            }
            
        }

        public void Deactivate()
        {
            // Clearing the id map means a data change that arrives late cannot trigger a
            // repopulate for the object that was shown before.
            m_idToFileLinkedCO.Clear();
            // Detaching the handler here and setting the view data to null together mean the next
            // FolderViewData set attaches exactly one handler again.
            ExplorerApp.Application.DataChange -= Application_DataChange;
            m_folderViewData = null;
        }

        public ExplorerSelectionSet SelectionSet
        {
            get
            {
                if (m_gridDriver != null)
                {
                    return m_gridDriver.SelectionSet;
                }
                return null;
            }
        }

        public ISelectionProvider SelectionProvider
        {
            get
            {
                if (m_gridDriver != null)
                {
                    return m_gridDriver.SelectionSet as ISelectionProvider;
                }
                return null;
            }
        }

        /// <summary>
        /// Left empty: outside requests to select an object are ignored and the callback is never
        /// called.
        /// </summary>
        public void SetSelection(IExplorerObject selection, SetSelectionCallback callback)
        {

        }

        public ICustomizer Customizer
        {
            get
            {
                if (m_gridDriver != null)
                {
                    return m_gridDriver.Customizer;
                }
                return null;
            }
        }

        public CommandProviderSet CommandProviders
        {
            get
            {
                if (m_gridDriver != null)
                {
                    return m_gridDriver.DefaultProviderSet;
                }
                return null;
            }
        }
        #endregion

        #region TabPage

        public override string Label
        {
            get
            {
                return Resource.FileChangeOrderTabName;
            }
        }

        public override string HelpContext
        {
            get
            {
                return "File Change Order";
            }
        }
        #endregion

        #region Populate

        void Populate(FileExplorerObject fileExplorerObject)
        {
            // Hides any 303 warning left over from the previous populate before the new fetch
            // starts.
            if ((m_popupMessageBar != null) && m_popupMessageBar.Visible)
            {
                m_popupMessageBar.Hide();
            }

            // A null object returns before the grid is touched, so the earlier rows stay visible.
            if (fileExplorerObject == null)
            {
                return;
            }

            PerformanceLoggingUtil.LogPerformanceMessage("FileCOWhereUsedControl_Populate_Start");
            
            // Cleared before the fetch. If an exception stops the loop, the map and finalCOList
            // hold only the rows built so far, and the grid shows those.
            m_idToFileLinkedCO.Clear();
            List<FileLinkedChangeOrder> finalCOList = new List<FileLinkedChangeOrder>();
            
            try
            {
                // Querying by master id rather than version id returns links to every version of
                // the file.
                List<ChangeOrderFile> coFiles = COServices.Instance.GetChangeOrderFilesByFileMasterId(ConnectionManager.Instance.Connection, fileExplorerObject.File.MasterId);

                if (coFiles != null && coFiles.Count > 0)
                {
                    List<long> lstFileVersionIds = new List<long>();
                    foreach (ChangeOrderFile chgFile in coFiles)
                    {
                        lstFileVersionIds.Add(chgFile.FileVersionId);
                    }
                    // One batch call for all linked version ids, so no separate request is needed
                    // for each link.
                    List<FileVersion> lstFileVers = DocServices.Instance.GetFileVersionsByIDs(ConnectionManager.Instance.Connection, lstFileVersionIds.ToArray());
                    Dictionary<long, FileVersion> fileVersDic = new Dictionary<long, FileVersion>();
                    foreach(FileVersion fileVers in lstFileVers)
                    {
                        // Keyed by version id. If several links name the same version, the later
                        // entry simply overwrites the earlier one.
                        fileVersDic[fileVers.VersionId] = fileVers;
                    }
                    Dictionary<long, ChangeOrder> idToCO = new Dictionary<long, ChangeOrder>();
                    foreach (ChangeOrderFile changeOrderFile in coFiles)
                    {
                        FileVersion FileVris = null;
                        // TryGetValue leaves FileVris null for versions the batch did not return,
                        // which sends those links to the single lookup below.
                        fileVersDic.TryGetValue(changeOrderFile.FileVersionId, out FileVris);
                        if (FileVris == null)
                        {
                            File co = DocServices.Instance.GetFileByVersionId(ConnectionManager.Instance.Connection, changeOrderFile.FileVersionId);
                            FileVris = co.FileVersion;
                        }
                        // Links whose version still cannot be found are skipped and get no row.
                        if (FileVris != null)
                        {                           
                            ChangeOrder changeOrder = null;
                            // Caches change orders per id. For example, three links to change
                            // order 7 cost one GetChangeOrderGroupById call.
                            if (idToCO.ContainsKey(changeOrderFile.ChangeOrder.Id))
                            {
                                changeOrder = idToCO[changeOrderFile.ChangeOrder.Id];
                            }
                            else
                            {
                                changeOrder = COServices.Instance.GetChangeOrderGroupById(ConnectionManager.Instance.Connection, changeOrderFile.ChangeOrder.Id);
                                // A null result is cached as well, so later links to the same id
                                // skip the service call, and the null check below skips the row.
                                idToCO[changeOrderFile.ChangeOrder.Id] = changeOrder;
                            }
                            if (changeOrder != null)
                            {
                                FileLinkedChangeOrder finalFileCO = new FileLinkedChangeOrder(FileVris, changeOrder);
                                finalCOList.Add(finalFileCO);
                                m_idToFileLinkedCO[changeOrderFile.ChangeOrder.Id] = finalFileCO;
                            }

                        }
                    }
                }
            }

            catch (Exception ex)
            {

                // Error code 303 is reported in the non-blocking message bar. Every other error
                // opens an error dialog.
                if (ExceptionParser.GetErrorCode(ex) == "303")
                {
                    m_error303Message = ExceptionParser.GetMessage(ex);
                    m_popupMessageBar.Message = m_error303Message;
                    m_popupMessageBar.Show();
                }
                else
                {
                    Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex, null);
                }
            }

            // Runs after the try/catch, so the grid is reset with the new provider and filled even
            // when the fetch failed partway or returned nothing.
            PropertyProvider provider = new FileLinkedChangeOrderPropertyProvider();
            m_gridDriver.SetContext(provider, null, true);
            m_gridDriver.AddObjects(finalCOList);
            m_gridDriver.Apply();
            
            PerformanceLoggingUtil.LogPerformanceMessage("FileCOWhereUsedControl_Populate_Finished");
        }

        private void Application_DataChange(object sender, DataChangeEventArgs e)
        {
            bool collectionUpdated = false;
            // Scans every update in the change list, and both change-order explorer objects and
            // grid rows count.
            foreach (var update in e.ChangeList.Updates)
            {
                ChangeOrder chgOrder = null;
                if (update.Object is ChangeOrderExplorerObject)
                {
                    chgOrder = (update.Object as ChangeOrderExplorerObject).ChangeOrder;
                }
                else if (update.Object is FileLinkedChangeOrder)
                {
                    chgOrder = (update.Object as FileLinkedChangeOrder).ChangeOrder;
                }
                if (chgOrder != null)
                {
                    // Only changes to change orders currently in the grid mark the tab for a
                    // refresh. For example, an update to change order 12 when only 7 is shown does
                    // nothing.
                    if (m_idToFileLinkedCO.ContainsKey(chgOrder.Id))
                    {
                        collectionUpdated = true;
                    }
                }
            }
            if (collectionUpdated)
            {
                // Runs at most once per event, however many updates matched. It rebuilds from the
                // latest version of the file in FolderViewData.CurrentSelectedFile, not from the
                // object that was activated.
                Populate(new FileExplorerObject(VaultUtils.DocumentService.GetLatestFileByMasterId(FolderViewData.CurrentSelectedFile.MasterId)));
            }
        }

        #endregion

        private void FileCOWhereUserdControl_Load(object sender, EventArgs e)
        {
            // At design time the grid driver and handlers are not created, so the designer never
            // reaches the services.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                return;
            }

            m_gridDriver = new GridDriver(m_gridControl, FileCOWhereUsedControl.SERVICE_NAME);
            // Sets the default type of the selection container to FileLinkedChangeOrder.
            m_selectionSet.DefaultType = typeof(FileLinkedChangeOrder);
            // Keeps the driver reachable from the grid control through its Tag.
            m_gridControl.Tag = m_gridDriver;
            m_gridDriver.SelectionSet = m_selectionSet;
            m_gridDriver.EnableExplorerObjectMenus = false;
            // The driver's own double-click command is turned off because m_gridView_DoubleClick
            // finds and runs the default command itself.
            m_gridDriver.ExecuteDefaultCommandOnDblClk = false;
            m_gridDriver.UpdateDockedPropertiesGrid = true;

            m_gridView.MouseUp += new MouseEventHandler(m_gridView_MouseUp);
            m_gridView.DoubleClick += m_gridView_DoubleClick;
        }

        private void m_gridView_DoubleClick(object sender, EventArgs e)
        {
            // Only double clicks that carry mouse data and use the left button are handled;
            // anything else returns at once.
            MouseEventArgs mouseEvent = e as MouseEventArgs;
            if (mouseEvent == null) { return; }
            if(mouseEvent.Button != MouseButtons.Left) return;
            
            Point pt = new Point(mouseEvent.X, mouseEvent.Y);
            GridHitInfo hitInfo = m_gridView.CalcHitInfo(pt);
            // Hits outside a data row are ignored: column headers, empty space and negative row
            // handles such as group rows.
            if (!hitInfo.InRow || hitInfo.RowHandle < 0 || hitInfo.RowHandle == int.MinValue)
            {
                return;
            }
            // Builds the same "CO.ContextMenu" configuration that a right click uses, only to read
            // its default command, and disposes it straight away.
            using (ExplorerContextMenu menu = CommandManager.CreateContextMenu(this, ExplorerApp.Application.CommandConfiguration, "CO.ContextMenu"))
            {
                 ExplorerCommand defaultCommand = menu.GetDefaultCommand();
                if (defaultCommand != null)
                {
                    defaultCommand.Execute();
                }
            }

        }
        private void m_gridView_MouseUp(object sender, MouseEventArgs e)
        {
            Point pt = new Point(e.X, e.Y);
            GridHitInfo hitInfo = m_gridView.CalcHitInfo(pt);
            // Handles only a right click that lands on a row; every other mouse-up is ignored.
            if (e.Button == MouseButtons.Right && hitInfo.InRow)
            {
                m_gridControl.Focus();
                // Focuses the grid and selects the clicked row before the menu is built, so the
                // menu's commands see that row in the selection.
                m_gridView.SelectRow(hitInfo.RowHandle);

                FileLinkedChangeOrder changeOrder = m_gridDriver.GetRowExplorerObject(hitInfo.RowHandle) as FileLinkedChangeOrder;
                if (changeOrder != null)
                {
                    using (ExplorerContextMenu menu = CommandManager.CreateContextMenu(this, ExplorerApp.Application.CommandConfiguration, "CO.ContextMenu"))
                    {
                        // Adds a go-to-change-order command alongside the commands from the
                        // configured menu.
                        menu.AddCommand(Resource.GoToChangeOrderFromFileMenu, true, new GoToCOFromFileCommand());                        
                        // Opens at the cursor, with the shared selection set and the clicked row
                        // as the menu context.
                        menu.ShowPopup(Cursor.Position, m_selectionSet, changeOrder);
                    }
                }
                
            }
        }

        private void PopupMessageBarControl_Click(object sender, EventArgs e)
        {
            // Clicking the bar does nothing unless a 303 message has been recorded.
            if (!string.IsNullOrEmpty(m_error303Message))
            {
                 Autodesk.DataManagement.Client.Framework.Forms.Library.ShowMessage(m_error303Message, ExplorerApp.Application.Title, ButtonConfiguration.OK);
            }
        }
        #region Structure Property -- Implementation of IFileTabControl interface
        public FolderViewData FolderViewData
        {
            get
            {
                // The getter creates an empty instance on demand, and the setter does not replace
                // it.
                if (m_folderViewData == null)
                {
                    m_folderViewData = new FolderViewData();
                }
                return m_folderViewData;
            }
            set
            {
                // Attaches the handler only when no view data is held, so setting it again does
                // not stack handlers. If the getter has already created an instance, a later set
                // attaches nothing.
                if (m_folderViewData == null)
                {
                    ExplorerApp.Application.DataChange += Application_DataChange;
                }
                m_folderViewData = value;
            }
        }

        // for IFileTabControl
        public bool FileCloaked
        {
            get
            {
                // always enable execute command and property
                return false;
            }
        }

        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileCOWhereUsedControl));
            this.m_gridControl = new DevExpress.XtraGrid.GridControl();
            this.m_gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).BeginInit();
            this.SuspendLayout();
            resources.ApplyResources(this.m_gridControl, "m_gridControl");
            this.m_gridControl.MainView = this.m_gridView;
            this.m_gridControl.Name = "m_gridControl";
            this.m_gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridView});
            this.m_gridView.GridControl = this.m_gridControl;
            this.m_gridView.Name = "m_gridView";
            this.m_gridView.OptionsNavigation.UseTabKey = false;
            this.m_gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_gridView.OptionsSelection.MultiSelect = true;
            this.m_gridView.OptionsView.ShowGroupPanel = false;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_gridControl);
            this.Name = "FileCOWhereUsedControl";
            this.Load += new System.EventHandler(this.FileCOWhereUserdControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
