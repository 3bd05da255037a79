/*
 * Shows, in a tab, the tree of files used by one revision of the file activated in the explorer.
 * Activate loads the file's versions into the revision drop-down, restores the saved latest choice
 * and calls Populate. Populate reads the chosen row and the released-biased check button, then
 * reloads the uses tree. Two flags guard the event chain: m_initializingGetLatestOption mutes
 * drop-down selection events while the drop-down is filled, and m_defaultReleaseBiasedOption lets
 * Populate set the check button's default without the button's handler loading again. Hot cells go
 * first to handlers added through Register, keyed by property system name, and otherwise to a
 * built-in attachments check.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraTreeList.Nodes;

using DevExpress.XtraEditors.Repository;

using Connectivity.Explorer.Framework;

using Connectivity.Request.Foundation;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Document;
using Connectivity.Services.Document;

using Connectivity.Application.VaultBase;

using Connectivity.Common;
using Connectivity.Common.Utils;

using Connectivity.Explorer.Foundation;
using Connectivity.Explorer.Foundation.Controls;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.Controls;

using Resource = Connectivity.Explorer.DocumentPS.Resource;

using DevExpress.XtraEditors;
using DevExpress.Utils;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;


namespace Connectivity.Explorer.DocumentPS
{
    public partial class FileRevisionUsesTabControl : TabPageControl, IExplorerControl, IHotCellHandler, IFileTabControl, IHotCellHandlerRegister
    {
        public FileRevisionUsesTabControl()
        {
            InitializeComponent();
            // Initialize wires the designer-created controls, so it has to run after
            // InitializeComponent.
            Initialize();

            // Initialize tooltip values
            m_toolTip.SetToolTip(this.m_releasedBiased, Resource.NonReleasedBiasedToolTip);

            // Subscription to the theme singleton (Dispose unsubscribes). The handler is then run
            // once so the checkbox and info icon get their themed look at construction.
            WinFormsTheme.Instance.OnApplyTheme += Instance_OnApplyTheme;
            Instance_OnApplyTheme(this, null);

            // Signing out of the application empties the uses tree, see Instance_AppSignout.
            VaultExplorerAppBase.Instance.AppSignout += Instance_AppSignout;
        }

        public override String Label
        {
            get
            {
                return Resource.FilePreviewTabUses;
            }
        }

        public override string HelpContext
        {
            get
            {
                return "Uses";
            }
        }
     
        #region IExplorerControl Members

        public Control Control
        {
            get { return this; }
        }

        /// <summary>
        /// Created on first use by the FolderViewData getter and set to null by Deactivate, so the
        /// next FolderViewData set subscribes to DataChange again.
        /// </summary>
        FolderViewData m_folderViewData;
        /// <summary>
        /// True while Populate runs for a new file or revision choice: Populate then sets the check
        /// button to its default, and m_releasedBiased_CheckedChanged returns instead of loading a
        /// second time.
        /// </summary>
        private bool m_defaultReleaseBiasedOption = false;
        /// <summary>
        /// True while PopulateWithSelectedFile fills and selects the drop-down, so SelectionChanged
        /// events raised by that work do not call Populate.
        /// </summary>
        private bool m_initializingGetLatestOption;
        /// <summary>
        /// Set by Activate and cleared by Deactivate; OnDataChange reloads only while it is true.
        /// </summary>
        private bool m_isActived;

        /// <summary>
        /// Passed to the FileUsesTree constructor in InitializeComponent.
        /// </summary>
        const string SERVICE_NAME = "Revision Uses TreeList";
        /// <summary>
        /// Section and key under which the application preferences store whether the last choice
        /// was the latest entry.
        /// </summary>
        const string RevisionUses = "Revision Uses";
        const string GetLatestOption = "Get Latest";

        /// <summary>
        /// Objects other than FileExplorerObject are ignored and leave m_isActived and the tab's
        /// contents as they were.
        /// </summary>
        public void Activate(IExplorerObject activatedObject)
        {
            FileExplorerObject activatedFile = activatedObject as FileExplorerObject;
            if (activatedFile == null)
                return;

            m_isActived = true;

            PopulateWithSelectedFile(new Connectivity.Services.Document.File(activatedFile.File));
        }

        /// <summary>
        /// Saves the drop-down choice before anything is cleared, then resets the per-file state;
        /// with DataChange unsubscribed and m_folderViewData null, a later FolderViewData set
        /// subscribes once more.
        /// </summary>
        public void Deactivate()
        {
            m_isActived = false;
            SaveGetLatestOption();
            
            m_fileCloaked = false;
            m_selectionSet.Clear();
            ExplorerApp.Application.DataChange -= OnDataChange;
            m_folderViewData = null;
        }

        public ExplorerSelectionSet SelectionSet
        {
            get
            {
                return m_selectionSet;
            }
        }

        public ISelectionProvider SelectionProvider
        {
            get
            {
                return m_selectionSet;
            }
        }

        /// <summary>
        /// Shared with the uses tree in Initialize, so SelectionSet and SelectionProvider expose
        /// what the user selects in the tree.
        /// </summary>
        ExplorerSelectionContainer m_selectionSet = new ExplorerSelectionContainer();

        public void SetSelection(IExplorerObject selection, SetSelectionCallback callback)
        {
        }

        public ICustomizer Customizer
        {
            get
            {
                return this.m_usesTreeList.Customizer;
            }
        }

        public CommandProviderSet CommandProviders
        {
            get
            {
                return this.m_usesTreeList.CommandProviders;
            }
        }

        #endregion

        #region IHotCellHandler Members

        /// <summary>
        /// A handler registered for the property's system name decides the tooltip alone; otherwise
        /// a true attachments cell gets the grid's attachments tooltip with the ctrl-click message
        /// on a second line, and any other cell keeps its current tooltip.
        /// </summary>
        public string GetHotCellToolTip(IExplorerObject explorerObject, PropertyDefinition propDef, object currentValue, string currentToolTip)
        {
            IHotCellHandler handler = getExternalHandler(propDef);
            if (handler != null)
            {
                return handler.GetHotCellToolTip(explorerObject, propDef, currentValue, currentToolTip);
            }

            if (IsAttachmentsHotCell(propDef, currentValue))
            {
                return String.Format("{0}\n{1}", BaseGridState.GridHasAttachmentsToolTip, Resource.ctrlClickMessage);
            }

            return currentToolTip;
        }

        /// <summary>
        /// Same order as GetHotCellToolTip: a registered handler's answer is final, else only a
        /// true attachments cell is hot.
        /// </summary>
        public bool IsHotCell(IExplorerObject row, PropertyDefinition propDef, object currentValue)
        {
            IHotCellHandler handler = getExternalHandler(propDef);
            if (handler != null)
            {
                return handler.IsHotCell(row, propDef, currentValue);
            }

            if (IsAttachmentsHotCell(propDef, currentValue))
            {
                return true;
            }

            return false;
        }

        private IHotCellHandler getExternalHandler(PropertyDefinition propDef)
        {
            if (this.m_hotCellHandlers == null)
            {
                return null;
            }

            IHotCellHandler handler = null;
            // TryGetValue leaves handler null when nothing is registered for the name.
            this.m_hotCellHandlers.TryGetValue(propDef.SystemName, out handler);

            return handler;
        }

        private bool IsAttachmentsHotCell(PropertyDefinition propDef, object currentValue)
        {
            // Matches by text: a value whose ToString gives "True", such as a boxed true, counts;
            // false, null or other text does not.
            return (propDef.SystemName == "Entity!HasAttachments" &&
                currentValue != null && currentValue.ToString() == bool.TrueString);
        }

        /// <summary>
        /// Unlike the other two members, a registered handler does not end the call: the
        /// attachments check still runs afterwards, so a true attachments cell also runs
        /// RevAttachmentsCommand.
        /// </summary>
        public void OnHotCellClicked(IExplorerObject row, PropertyDefinition propDef, object currentValue, bool shiftKeyDown)
        {
            IHotCellHandler handler = getExternalHandler(propDef);
            if (handler != null)
            {
                handler.OnHotCellClicked(row, propDef, currentValue, shiftKeyDown);
            }

            if (IsAttachmentsHotCell(propDef, currentValue))
            {
                RevAttachmentsCommand comm = new RevAttachmentsCommand();
                comm.Execute();
            }
        }

        #endregion

        /// <summary>
        /// The getter creates an empty FolderViewData without subscribing to DataChange; the setter
        /// subscribes only when the field was null, so repeated sets between Deactivate calls add a
        /// single subscription.
        /// </summary>
        public FolderViewData FolderViewData
        {
            get
            {
                if (m_folderViewData == null)
                    m_folderViewData = new FolderViewData();

                return m_folderViewData;
            }
            set
            {
                if (m_folderViewData == null)
                    ExplorerApp.Application.DataChange += OnDataChange;

                m_folderViewData = value;
            }
        }

        /// <summary>
        /// Set to true by Populate when the loaded version's file is cloaked and reset only by
        /// Deactivate.
        /// </summary>
        bool m_fileCloaked;
        public bool FileCloaked
        {
            get
            {
                return m_fileCloaked;
            }
        }

        /// <summary>
        /// The versions list is keyed by version number: if GetLatestVersionNumberFromList returns
        /// 7, versions[7] is found by that key, not by position, and its FileVersion seeds the
        /// drop-down.
        /// </summary>
        void PopulateWithSelectedFile(Connectivity.Services.Document.File file)
        {
            SortedList<Int32, FileVersionExplorerObject> versions = FolderViewData.GetFileVersions(file);
            // A missing or empty version list shows the not-found error and leaves the tree and
            // drop-down untouched.
            if (versions == null || versions.Count ==0  )
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(Resource.ItemNotFoundOnServer, Resource.ErrorPropulateFolderViewTitle);
                return;
            }

            m_initializingGetLatestOption = true;

            int lastVersionIndex = FolderViewData.GetLatestVersionNumberFromList(versions);
            FileVersion emptyVersion = versions[lastVersionIndex].FileVersion;
            // The helper fills the drop-down from the latest version and returns the position to
            // select unless the saved preference overrides it.
            int index = FileRevisionUtils.SetRevisionControlDataSourceShort(this.m_revisionSelectionControl, emptyVersion, true);

            if (m_revisionSelectionControl.DataSource == null || m_revisionSelectionControl.DataSource.Count <= 0)
            {
                return;
            }

            // A file without a real revision gets entry 0 and a disabled drop-down, so no other
            // revision can be picked.
            if (emptyVersion.RevisionInfo.IsNullRevision)
            {
                index = 0;
                m_revisionSelectionControl.Enabled = false;
            }
            else
            {
                m_revisionSelectionControl.Enabled = true;
            }

            // A saved true, written by SaveGetLatestOption when the last choice was not a version
            // row, reselects entry 0.
            if (Autodesk.DataManagement.Client.Framework.Forms.Library.ApplicationPreferences.Get(RevisionUses, GetLatestOption, false))
            {
                m_revisionSelectionControl.SelectDataSourceByIndex(0);
            }
            else
            {
                m_revisionSelectionControl.SelectDataSourceByIndex(index);
            }

            m_initializingGetLatestOption = false;
            
            // Makes Populate give the check button its default for this file and keeps the
            // button's CheckedChanged from loading a second time.
            m_defaultReleaseBiasedOption = true;

            Populate();

            m_defaultReleaseBiasedOption = false;

        }

        private void Populate()
        {
            if (m_revisionSelectionControl.DataSource == null || m_revisionSelectionControl.DataSource.Count <= 0)
            {
                return;
            }

            bool isLatest = false;
            RevisionSelectionDropDownControl.FileVersionsDataRow row = m_revisionSelectionControl.SelectedDataSource as RevisionSelectionDropDownControl.FileVersionsDataRow;
            // A selected entry that is not a version row means the latest was chosen; its version
            // then comes from the row at position 1, so the data source must hold at least two
            // entries here.
            if (row == null)
            {
                isLatest = true;
                row = m_revisionSelectionControl.DataSource[1] as RevisionSelectionDropDownControl.FileVersionsDataRow;
            }

            FileVersion selectedVersion = row.FileVersion;

            using (new ControlCursorChanger(Cursors.WaitCursor, this))
            {
                // Setting Checked raises m_releasedBiased_CheckedChanged, which restyles the
                // button and returns because the flag is set.
                if (m_defaultReleaseBiasedOption)
                {
                    m_releasedBiased.Checked = FileRevisionUtils.GetDefaultReleasedBiasedOption(selectedVersion, isLatest);
                }

                bool releaseBiased = m_releasedBiased.Checked;

                PropertyProvider propProvider = new FileVersionObjectTypePropertyProvider(Resource.allFileVersionFields, this.FolderViewData);
                (propProvider as FileVersionObjectTypePropertyProvider).AllowVaultStatus = true;

                this.m_usesTreeList.LoadEntity_RevisionBased(
                    selectedVersion,
                    propProvider,
                    this.FolderViewData,
                    isLatest,
                    releaseBiased);

                // This only ever sets the flag; loading a later uncloaked version does not clear
                // it before Deactivate.
                if (selectedVersion.File.Cloaked)
                {
                    m_fileCloaked = true;
                }
            }
        }

        private void Initialize()
        {
            //set the selection set of tree list
            m_usesTreeList.SelectionSet = m_selectionSet;

            //set the hot cell handler of tree list
            m_usesTreeList.HotCellHandler = this;

            m_usesTreeList.UpdateDockedPropertiesGrid = true;

            // StatsChanged keeps the info icon's tooltip in step with the tree's child counts, and
            // SelectionChanged reloads the tree for each revision picked.
            m_usesTreeList.StatsChanged += new EventHandler(m_usesTreeList_StatsChanged);
            m_revisionSelectionControl.SelectionChanged += new EventHandler(m_revisionSelectionControl_SelectionChanged);
        }

        void m_usesTreeList_StatsChanged(object sender, EventArgs e)
        {
            // The direct children count is format argument 0 and the total count argument 1.
            string tooltip = String.Format(Resource.RevisionUsesTabToolTip,
                                           m_usesTreeList.DirectChildrenCount,
                                           m_usesTreeList.TotalChildrenCount);
            m_toolTip.SetToolTip(this.m_infoPictureBox, tooltip);
        }

        private void SaveGetLatestOption()
        {
            // Any selection that is not a version row, none included, is stored as true, so the
            // next file opens on entry 0.
            if (m_revisionSelectionControl.SelectedDataSource is RevisionSelectionDropDownControl.FileVersionsDataRow)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ApplicationPreferences.Set(RevisionUses, GetLatestOption, false);
            }
            else
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ApplicationPreferences.Set(RevisionUses, GetLatestOption, true);
            }
        }

        /// <summary>
        /// Also called once from the constructor with null arguments, so it must not rely on sender
        /// or e.
        /// </summary>
        private void Instance_OnApplyTheme(object sender, EventArgs e)
        {
            FileRevisionUtils.SetReleasedBiasedCheckbox(m_releasedBiased, m_toolTip);
            m_infoPictureBox.Image = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.Info);
        }

        /// <summary>
        /// Each user change of revision reloads with the check button reset to the default for that
        /// revision.
        /// </summary>
        private void m_revisionSelectionControl_SelectionChanged(object sender, EventArgs e)
        {
            if (m_initializingGetLatestOption == true)
            {
                return;
            }

            m_defaultReleaseBiasedOption = true;

            Populate();

            m_defaultReleaseBiasedOption = false;
        }

        private void m_releasedBiased_CheckedChanged(object sender, EventArgs e)
        {
            // The button is restyled on every change, but only a user click reloads; changes made
            // while Populate sets the default return here.
            FileRevisionUtils.SetReleasedBiasedCheckbox(m_releasedBiased, m_toolTip);
            if (m_defaultReleaseBiasedOption == true)
            {
                return;
            }
            Populate();
        }
        /// <summary> A command changed data the views show: the tab loads its file again while it is shown. </summary>
        private void OnDataChange(object sender, DataChangeEventArgs e)
        {
            if (m_isActived)
                Populate();
        }

        /// <summary>
        /// Clears the tree's rows when the user signs out of the application.
        /// </summary>
        private void Instance_AppSignout(object sender, EventArgs e)
        {
            this.m_usesTreeList.ClearContents(false);
        }

        private bool IsLatestSelected()
        {
            // Counts only GenericDataRow entries as latest, whereas Populate and
            // SaveGetLatestOption treat any selection that is not a version row, null included,
            // that way.
            return m_revisionSelectionControl.SelectedDataSource is RevisionSelectionDropDownControl.GenericDataRow;
        }

        #region IHotCellHandlerRegister Members

        /// <summary>
        /// A null map is ignored; each entry is copied in, so a key registered again replaces its
        /// earlier handler and keys absent from the map stay registered.
        /// </summary>
        public void Register(Dictionary<string, IHotCellHandler> keyToHandlerMap)
        {
            if (keyToHandlerMap == null)
            {
                return;
            }

            foreach (KeyValuePair<string, IHotCellHandler> pair in keyToHandlerMap)
            {
                m_hotCellHandlers[pair.Key] = pair.Value;
            }
        }

        /// <summary>
        /// Keyed by PropertyDefinition.SystemName, as getExternalHandler looks it up.
        /// </summary>
        private Dictionary<string, IHotCellHandler> m_hotCellHandlers = new Dictionary<string, IHotCellHandler>();  

        #endregion
    }
}
