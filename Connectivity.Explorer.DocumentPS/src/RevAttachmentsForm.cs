/*
 * Shows and edits the attachments of one file version picked from a revision drop-down, with the
 * pending changes held in a RevAttachments view model. Changing the revision reloads the view
 * model's dependencies, refills the grid, records cloaked attachments as permission restrictions
 * and refreshes the buttons. Attach, detach and in-grid revision edits all go through the view
 * model and then repeat that refresh. The form sets itself as the grid's property editor, so a
 * combo box in a row can switch an attachment to another revision. On OK it checks restrictions
 * and, if the user agrees, removes the restricted attachments before closing with OK.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Results;

using Connectivity.Explorer.Framework;
using AMCurrency = Autodesk.DataManagement.Client.Framework.Vault.Currency;
using FMControls = Autodesk.DataManagement.Client.Framework.Forms.Controls;
using FMLibrary = Autodesk.DataManagement.Client.Framework.Forms.Library;
using AMProperties = Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using DEN = Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using V65CORE = Autodesk.Connectivity.WebServices;
using Connectivity.Application.VaultBase;
using Connectivity.Services.Document;
using Connectivity.Explorer.Document.ViewModel.Attachments;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.DocumentPS.ViewModel;
using Connectivity.Request.Foundation.Currency;
using System.Linq;
using AMForms = Autodesk.DataManagement.Client.Framework.Vault.Forms;

namespace Connectivity.Explorer.DocumentPS
{
    /// <summary>
    /// Summary description for RevAttachmentsForm.
    /// </summary>
    public class RevAttachmentsForm : XtraExplorerDialog, IPropertyEditor
    {
        /// <summary>
        /// Holds the selected file, its latest file and folder, and the pending attachment changes;
        /// every add and remove in this form goes through it.
        /// </summary>
        private ViewModel.RevAttachments m_viewModel;
        /// <summary>
        /// Fills and refreshes the attachment grid; UpdateGridDriver reloads it from the view
        /// model.
        /// </summary>
        private GridDriver m_gridDriver;
        /// <summary>
        /// Holds the cloaked-attachment restrictions; UpdateRestrictions rebuilds it from scratch
        /// after each grid reload.
        /// </summary>
        private Explorer.Document.EntityRestrictionManager m_restrictionManager;
        /// <summary>
        /// Receives the restriction manager and the cloaked-objects message, so the popup message
        /// bar can report the restrictions that UpdateRestrictions adds.
        /// </summary>
        private MessageBarController m_messageBarController;
        /// <summary>
        /// Maps each revision label offered in a row's combo box to its file version.
        /// InitializePropertyEdit fills it and ValidatePropertyEdit looks up the chosen label in
        /// it, so the two calls must come in that order.
        /// </summary>
        private Dictionary<string, FileVersion> m_dictRevVersion;
        /// <summary>
        /// Set as an out value by UpdateGridDriver and read by UpdateRestrictions, which therefore
        /// has to run after a grid reload.
        /// </summary>
        private List<FileVersion> m_cloakedFileVersions;
        /// <summary>
        /// Used as the grid driver key, the form's Name and the persistence key of the file
        /// selection dialog.
        /// </summary>
        public const string SERVICE_NAME = "RevAttachmentsForm";

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SimpleButton m_buttonOK;
        private DevExpress.XtraEditors.SimpleButton m_buttonCancel;
        private DevExpress.XtraEditors.SimpleButton m_buttonHelp;
        private DevExpress.XtraGrid.GridControl m_gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridView;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraEditors.SimpleButton m_buttonAttach;
        private DevExpress.XtraEditors.SimpleButton m_buttonDetach;
        private RevisionSelectionDropDownControl m_revisionSelectionDropDownControl;
        private System.Windows.Forms.Label lblAttachedFiles;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;


        public RevAttachmentsForm(ViewModel.RevAttachments viewModel)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            
            m_viewModel = viewModel;

            // The grid only lists attachments, so the double-click default command and the
            // explorer object menus are turned off.
            m_gridDriver = new GridDriver(m_gridControl, SERVICE_NAME);
            m_gridDriver.ExecuteDefaultCommandOnDblClk = false;
            m_gridDriver.EnableExplorerObjectMenus = false;
            // Editor buttons, such as the revision combo box arrow, show only while a cell is
            // being edited.
            m_gridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;

            m_restrictionManager = new EntityRestrictionManager();
            // The message bar gets the same restriction manager that UpdateRestrictions fills.
            m_messageBarController = new MessageBarController(base.PopupMessageBarControl, m_restrictionManager, Explorer.Document.Resource.permissionsCloakedObjects);

            this.Text = String.Format(Resource.RevAttachments_Title, m_viewModel.SelectedFile.Name);

            m_dictRevVersion = new Dictionary<string, FileVersion>();
            // Fills the drop-down with the revisions of the selected file's version and returns
            // the row index of that version, or -1 if it is not among them.
            int index = FileRevisionUtils.SetRevisionControlDataSourceShort(m_revisionSelectionDropDownControl, m_viewModel.SelectedFile.FileVersion, false);
            // If the version is not in the list, the first row is selected instead.
            if (index != -1)
                this.m_revisionSelectionDropDownControl.SelectDataSourceByIndex(index);
            else
                this.m_revisionSelectionDropDownControl.SelectDataSourceByIndex(0);

            // Sets the buttons for the revision that is selected at this point.
            SetButtonStatus();
        }

        #region EventHandler
        /// <summary>
        /// Refreshes in a fixed order: dependencies first, then the grid, which also sets the
        /// cloaked list, then the restrictions that read that list, then the buttons.
        /// </summary>
        private void m_revisionSelectionDropDownControl_SelectionChanged(object sender, EventArgs e)
        {
            this.InitVersionDependencies();
            this.UpdateGridDriver(this.GetDropdownFileVersion());
            this.UpdateRestrictions();
            this.SetButtonStatus();
        }

        private void InitVersionDependencies()
        {
            // A failure is shown to the user instead of being thrown, and the grid refresh that
            // follows still runs.
            try
            {
                m_viewModel.InitVersionDependencies(this.GetDropdownFileVersion());
            }
            catch (Exception ex)
            {
                FMLibrary.ShowError(ex);
            }
        }

        /// <summary>
        /// Detach needs at least one selected row, so the buttons are checked again after every
        /// change of selection.
        /// </summary>
        private void m_gridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            this.SetButtonStatus();
        }

        private void m_gridView_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cell editing is allowed only when the drop-down version is the latest version of the
            // latest revision; if no version is selected, editing is not blocked.
            FileVersion children_version = this.GetDropdownFileVersion();
            //If the file is not latest, dont allow editing
            if (children_version != null && !children_version.File.RevisionInfo.IsTipVersionOfTipRevision)
            {
                e.Cancel = true;
            }
        }

        private void m_buttonHelp_Click(object sender, EventArgs e)
        {
            this.ShowHelp();
        }

        /// <summary>
        /// The dialog closes with Cancel when nothing changed, stays open when the user declines at
        /// the restrictions prompt, and otherwise closes with OK.
        /// </summary>
        private void m_buttonOK_Click(object sender, EventArgs e)
        {
            if (!this.IsDependenciesChanged())
            {
                // can just close dialog as there was no change
                this.DialogResult = DialogResult.Cancel;
                return;
            }

            // check restrictions - not allow to save dependencies if any requirement is violated (cancel changes in legacy case, grey icon for plm case). 
            ArrayList rrList;
            // When verification fails, rrList holds one DependencyRestrictionGroup per restricted
            // attachment.
            if (!m_viewModel.VerifyDependencies(out rrList))
            {
                if (rrList.Count > 0)
                {
                    // can't save if there is a restriction
                    DialogResult dlgRes = this.ShowRestrictions(m_viewModel.GetFileVersionDependencies().Count, rrList);
                    // Setting DialogResult to None keeps the dialog open, so the user can go on
                    // editing.
                    if (dlgRes == DialogResult.Cancel || dlgRes == DialogResult.No)
                    {
                        this.DialogResult = DialogResult.None;
                        return;
                    }
                }

                // After the user accepts with Yes, each restricted version is removed from the
                // drop-down version's attachments, so only attachments without restrictions remain
                // for the caller. If verification failed with an empty list, nothing is removed.
                List<FileVersion> dependenciesToRestore = new List<FileVersion>();
                foreach (DependencyRestrictionGroup group in rrList)
                {
                    dependenciesToRestore.Add(group.GetRestrictedVersion());
                }

                FileVersion rootParent = GetDropdownFileVersion();
                m_viewModel.RemoveAttachments(rootParent, dependenciesToRestore);
            }

            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// private method to validate items selected
        /// </summary>
        private bool ValidateHandler(SelectEntityResults results)
        {
            // Rejects the whole selection if any chosen entity is a design document; it is only
            // set as the selection dialog's handler when a design document is open in the office
            // client.
            foreach (AMCurrency.Entities.IEntity entity in results.SelectedEntities)
            {
                if (ExplorerApp.IsDesiginDocument(entity.EntityName))
                {
                    FMLibrary.ShowError(Resource.attachFilesVOError,
    Resource.attachFilesVOTitle);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Runs the file picker, collects local and server restrictions for the picked files, asks
        /// the user to confirm if there are any, then attaches the allowed files to the drop-down
        /// version and refreshes the grid.
        /// </summary>
        private void m_buttonAttach_Click(object sender, EventArgs e)
        {
            SelectVaultEntityWrapper.Settings settings = new SelectVaultEntityWrapper.Settings();

            settings.Title = Explorer.Document.Resource.attachFilesTitle;
            settings.CurrentFolder = m_viewModel.SelectedFolder;
            // The picker opens on the folder and latest version of the file whose attachments are
            // being edited.
            settings.CurrentFile = m_viewModel.LatestFile;
            settings.HelpContext = "ID_attachments.htm";
            settings.DisplayRestrictionsFormAction = DuplicateFileUtil.DisplayRestrictionsForm;
            settings.PersistenceKey = SERVICE_NAME;

            // if the calling app is vault office, and selected file is a design doc, show some warning
            if (settings.CurrentFile != null && ExplorerApp.IsVaultOffice && ExplorerApp.IsDesiginDocument(settings.CurrentFile.Name))
            {
                settings.ValidateHandler = ValidateHandler;
            }

            // show select file dialog
            SelectVaultEntityWrapper.Results ret = new SelectVaultEntityWrapper().SelectVaultFiles(settings);

            // A cancelled picker leaves the attachments unchanged.
            if (ret.Cancelled)
            {
                return;
            }

            // Each picked file becomes its own file version, and the checks below work on these
            // versions.
            FileVersion[] selFileVersions = ret.SelectedFiles.ConvertAll<FileVersion>(delegate(Connectivity.Services.Document.File x) { return x.FileVersion; }).ToArray();

            // Check restrictions for making dependencies of the selected files
            // 1. Check if we already have restrictions for the children files with a property that doesn't allow you to attach a child (local restrictions)
            Dictionary<long, bool> clockedFiles = new Dictionary<long, bool>();
            IEnumerable<FileVersion.Dependency> existingDependencies = this.m_viewModel.GetFileVersionDependencies();

            ArrayList rrList = new ArrayList();
            // Adds local restrictions to rrList and records entries in clockedFiles, checked
            // against the attachments already present.
            m_viewModel.GetNotManualAddRestrictions(selFileVersions, clockedFiles, existingDependencies, rrList);

            // 2. Check the server for restrictions we might have with the selected children
            // must call with the latest revision
            List<long> serverFileId = new List<long>();
            List<FileVersion.Dependency> nLinksDependencies = new List<FileVersion.Dependency>();
            foreach (FileVersion fvI in selFileVersions)
            {
                // Each candidate dependency points from the latest version of the edited file, as
                // the server check requires, to a picked version. Its path is the first parent
                // folder's full name, a '/' separator, and the version name, so each picked file
                // needs at least one parent folder.
                nLinksDependencies.Add(new FileVersion.Dependency(m_viewModel.LatestFile.FileVersion, fvI, true, null, null, false /*Checkout Must False */,
                    fvI.File.ParentFolders[0].FullName + System.IO.Path.AltDirectorySeparatorChar + fvI.VersionName));
            }
            List<FileVersion.DependencyRestriction> dependRestrictions = RequestWrapper.GetChildDependencyRestrictionsRequestWrapper(m_viewModel.LatestFile.FileVersion, nLinksDependencies.ToArray());

            Dictionary<long, FileVersion> serverFileToFileVersion = new Dictionary<long, FileVersion>();
            foreach (FileVersion fv in selFileVersions)
            {
                // Keyed by version id so that server restrictions can be matched back to the
                // picked versions; a duplicate id overwrites the earlier entry.
                serverFileToFileVersion[fv.VersionId] = fv;
            }
            m_viewModel.GetlocalRestrictionsFromServerRestrictions(rrList, serverFileId, dependRestrictions, serverFileToFileVersion);

            // now we have built the list of restrictions, display extra dialog
            if (rrList.Count > 0)
            {
                // can't save if there is a restriction
                DialogResult dlgRes = ShowRestrictions(selFileVersions.Length, rrList);
                // No or Cancel stops here, before anything is attached; Yes goes on and attaches
                // the allowed files.
                if (dlgRes == DialogResult.Cancel || dlgRes == DialogResult.No)
                {
                    return;
                }
            }

            FileVersion parent = GetDropdownFileVersion();
            List<FileVersion> childrenToAttach = new List<FileVersion>();

            // A true result means some children are restricted, and the error names the latest
            // file. The attach below still runs with whatever ended up in childrenToAttach.
            if (m_viewModel.GetChildrenToAttach(childrenToAttach, parent, selFileVersions, serverFileId, clockedFiles))
            {
                    FMLibrary.ShowError(String.Format(Explorer.Document.Resource.attachRestrictDependantswFile, m_viewModel.LatestFile.Name), 
                        Explorer.Document.Resource.errorDlgTitle);
            }
            m_viewModel.AddAttachments(parent, childrenToAttach);

            // update gridDriver
            this.UpdateGridDriver(parent);
            this.UpdateRestrictions();
            this.SetButtonStatus();
        }

        /// <summary>
        /// Detaches every selected grid row from the drop-down version; with no rows selected it
        /// returns without changing anything.
        /// </summary>
        private void m_buttonDetach_Click(object sender, EventArgs e)
        {
            List<FileVersion> detachFileVersions = new List<FileVersion>();
            foreach (FileVersionExplorerObject fvObj in m_gridDriver.GetSelectedObjects())
            {
                detachFileVersions.Add(fvObj.FileVersion);

            }
            if (detachFileVersions.Count == 0)
                return;

            FileVersion dropDoenFileVersion = this.GetDropdownFileVersion();
            m_viewModel.RemoveAttachments(dropDoenFileVersion, detachFileVersions);

            // update grid
            this.UpdateGridDriver(this.GetDropdownFileVersion());
            this.UpdateRestrictions();
            this.SetButtonStatus();
        }
        #endregion

        #region IPropertyEditor
        /// <summary>
        /// Editability depends only on the drop-down version, so the object and property arguments
        /// are ignored.
        /// </summary>
        public bool IsPropertyEditable(IExplorerObject explorerObject, PropertyDefinition propDef)
        {
            return m_viewModel.IsPropertyEditable(GetDropdownFileVersion());
        }

        public void InitializePropertyEdit(IExplorerObject explorerObject, PropertyDefinition propDef, DevExpress.XtraEditors.BaseEdit editor)
        {
            // Only file version rows shown with a combo box editor get a revision list; any other
            // editor is left unchanged.
            FileVersionExplorerObject fvExplorerObj = explorerObject as FileVersionExplorerObject;
            if (fvExplorerObj == null)
                return;

            DevExpress.XtraEditors.ComboBoxEdit comboEditor = editor as DevExpress.XtraEditors.ComboBoxEdit;
            if (comboEditor == null)
                return;

            // Replaces the label-to-version map with the revisions available for this attachment
            // under the drop-down version, then shows the labels as the combo box items.
            m_dictRevVersion = m_viewModel.GetAllRevisionsForFileVersion(GetDropdownFileVersion(), fvExplorerObj.FileVersion);

            comboEditor.Properties.Items.Clear();
            comboEditor.Properties.Items.AddRange(m_dictRevVersion.Keys.ToArray());
        }

        /// <summary>
        /// Turns the chosen label back into a file version through the map filled in
        /// InitializePropertyEdit. If the row or label does not match, it returns false; otherwise
        /// it adds that version as an attachment and swaps the row in place.
        /// </summary>
        public bool ValidatePropertyEdit(IExplorerObject explorerObject, PropertyDefinition propDef, object editValue, ref string errorText)
        {
            FileVersionExplorerObject fvExplorerObj = explorerObject as FileVersionExplorerObject;
            if (fvExplorerObj == null)
                return false;

            FileVersion selectedFileVersion = m_viewModel.GetChildFileVersionInEdit(editValue.ToString(), m_dictRevVersion);
            if (selectedFileVersion == null)
                return false;

            m_viewModel.AddAttachments(this.GetDropdownFileVersion(), new List<FileVersion>() { selectedFileVersion });

            // update gridDriver
            m_gridDriver.ReplaceObject(fvExplorerObj, new FileVersionExplorerObject(selectedFileVersion), true);
            return true;
        }

        public void UpdateDisplayValue(PropertyDefinition propDef, ref object editValue)
        {
            // nothing to do
        }
        #endregion

        #region private method
        /// <summary>
        /// get the file selected in the dropdown
        /// </summary>
        private FileVersion GetDropdownFileVersion()
        {
            // Returns null when no row is selected or the selected row does not carry a file
            // version; callers check for null where it matters.
            FileVersion selectedFileVersion = null;

            var dataRow = m_revisionSelectionDropDownControl.SelectedDataSource as RevisionSelectionDropDownControl.FileVersionsDataRow;
            if (dataRow != null)
            {
                selectedFileVersion = dataRow.FileVersion;
            }
            
            return selectedFileVersion;
        }

        /// <summary>
        /// Attach is enabled only for the latest version of the latest revision. Detach also needs
        /// a selected row, and it stays disabled when the office client has a design document as
        /// the drop-down version.
        /// </summary>
        private void SetButtonStatus()
        {
            // always disable first
            m_buttonAttach.Enabled = false;
            m_buttonDetach.Enabled = false;

            FileVersion dropDoenFileVersion = this.GetDropdownFileVersion();
            if (dropDoenFileVersion != null && dropDoenFileVersion.File.RevisionInfo.IsTipVersionOfTipRevision)
            {
                m_buttonAttach.Enabled = true;
                if (m_gridView.SelectedRowsCount > 0)
                {
                    m_buttonDetach.Enabled = true;

                    // if the calling app is vault office, and selected file is a design doc, don't allow detaching
                    if (ExplorerApp.IsVaultOffice && ExplorerApp.IsDesiginDocument(dropDoenFileVersion.Name))
                    {
                        m_buttonDetach.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Makes this form the property editor of the shared provider for file version objects, so
        /// grid edits come back to the IPropertyEditor methods here. It then reloads the grid with
        /// the view model's attachments for the given version.
        /// </summary>
        private void UpdateGridDriver(FileVersion fileVersion)
        {
            PropertyProvider explorerProvider = ExplorerApp.PropertyManager.GetProviderCache(typeof(FileVersionExplorerObject));
            explorerProvider.ValueProvider.PropertyEditor = this;
            m_gridDriver.SetContext(explorerProvider, null, true);
            // This call also sets m_cloakedFileVersions, which UpdateRestrictions reads.
            m_gridDriver.AddObjects(m_viewModel.GetAttachments(fileVersion, out m_cloakedFileVersions));
            m_gridDriver.Apply();
        }

        private void UpdateRestrictions()
        {
            // Old restrictions are cleared first so that ones from an earlier revision do not
            // remain; the additions are batched between BeginUpdate and EndUpdate.
            m_restrictionManager.RemoveAllRestrictions();
            m_restrictionManager.BeginUpdate();

            foreach (FileVersion fv in m_cloakedFileVersions)
            {
                m_restrictionManager.AddOrUpdateRestriction(fv, Explorer.Document.Resource.permissionsCloakedObjects, RestrictionType.Permission);
            }

            m_restrictionManager.EndUpdate();
        }


        /// <summary>
        /// Displays restriction notification if there are any restrictions
        /// </summary>
        private DialogResult ShowRestrictions(int numSelections, ArrayList rrList)
        {
            using (RestrictionsDialog dlg = new RestrictionsDialog(rrList))
            {
                // if you select a group, the equal case is true - label is used
                dlg.ItemsDisplay = (rrList.Count != numSelections) || (rrList.Count > 1);

                string dlgTitle, dlgLine1, dlgLine2, dlgLine3;
                // A single restriction gets a singular title and a message naming it; any other
                // count uses the plural texts.
                if (rrList.Count == 1)
                {
                    
                    dlgTitle = Explorer.Document.Resource.attachRestrictionTitle;

                    RestrictionsDialog.IRestrictionReasonPair restReason = rrList[0] as RestrictionsDialog.IRestrictionReasonPair;
                    dlgLine1 = String.Format(Explorer.Document.Resource.attachRestrictionInfo, restReason.Restriction);
                }
                else
                {
                    dlgTitle = Explorer.Document.Resource.attachRestrictionTitlePlural;
                    dlgLine1 = Explorer.Document.Resource.attachRestrictionInfoPlural;
                }

                dlgLine2 = Explorer.Document.Resource.attachRestrictionWarning;
                dlgLine3 = Explorer.Document.Resource.attachRestrictionListing;

                dlg.Buttons = RestrictionsDialog.ButtonConfiguration.YesNo;
                dlg.Type = RestrictionsDialog.DialogType.Warning;
                dlg.SetMessagesExplicit(dlgTitle, dlgLine1, dlgLine2, dlgLine3);

                // Yes/No warning; callers treat No or Cancel as a decision to abort.
                return dlg.ShowDialog();
            }
        }

        /// <summary>
        /// If reading the change flag throws, the error is shown and false is returned, so OK then
        /// closes the dialog as if nothing changed.
        /// </summary>
        private bool IsDependenciesChanged()
        {
            // get all properties on form and compare
            try
            {
                return m_viewModel.IsDependenciesChanged;
            }
            catch (Exception ex)
            {
                FMLibrary.ShowError(ex);
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RevAttachmentsForm));
            this.m_buttonOK = new DevExpress.XtraEditors.SimpleButton();
            this.m_buttonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.m_buttonHelp = new DevExpress.XtraEditors.SimpleButton();
            this.m_gridControl = new DevExpress.XtraGrid.GridControl();
            this.m_gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_buttonAttach = new DevExpress.XtraEditors.SimpleButton();
            this.m_buttonDetach = new DevExpress.XtraEditors.SimpleButton();
            this.m_revisionSelectionDropDownControl = new Connectivity.Explorer.DocumentPS.RevisionSelectionDropDownControl();
            this.lblAttachedFiles = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_revisionSelectionDropDownControl.Properties)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_buttonOK
            // 
            resources.ApplyResources(this.m_buttonOK, "m_buttonOK");
            this.m_buttonOK.MinimumSize = new System.Drawing.Size(75, 23);
            this.m_buttonOK.Name = "m_buttonOK";
            this.m_buttonOK.Click += new System.EventHandler(this.m_buttonOK_Click);
            // 
            // m_buttonCancel
            // 
            resources.ApplyResources(this.m_buttonCancel, "m_buttonCancel");
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.MinimumSize = new System.Drawing.Size(75, 23);
            this.m_buttonCancel.Name = "m_buttonCancel";
            // 
            // m_buttonHelp
            // 
            resources.ApplyResources(this.m_buttonHelp, "m_buttonHelp");
            this.m_buttonHelp.MinimumSize = new System.Drawing.Size(75, 23);
            this.m_buttonHelp.Name = "m_buttonHelp";
            this.m_buttonHelp.Click += new System.EventHandler(this.m_buttonHelp_Click);
            // 
            // m_gridControl
            // 
            resources.ApplyResources(this.m_gridControl, "m_gridControl");
            this.m_gridControl.MainView = this.m_gridView;
            this.m_gridControl.Name = "m_gridControl";
            this.m_gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridView,
            this.gridView2});
            // 
            // m_gridView
            // 
            this.m_gridView.GridControl = this.m_gridControl;
            this.m_gridView.Name = "m_gridView";
            this.m_gridView.OptionsNavigation.UseTabKey = false;
            this.m_gridView.OptionsSelection.MultiSelect = true;
            this.m_gridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.m_gridView_SelectionChanged);
            this.m_gridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.m_gridView_ShowingEditor);
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this.m_gridControl;
            this.gridView2.Name = "gridView2";
            // 
            // m_buttonAttach
            // 
            resources.ApplyResources(this.m_buttonAttach, "m_buttonAttach");
            this.m_buttonAttach.MinimumSize = new System.Drawing.Size(75, 23);
            this.m_buttonAttach.Name = "m_buttonAttach";
            this.m_helpProviderDialog.SetShowHelp(this.m_buttonAttach, ((bool)(resources.GetObject("m_buttonAttach.ShowHelp"))));
            this.m_buttonAttach.Click += new System.EventHandler(this.m_buttonAttach_Click);
            // 
            // m_buttonDetach
            // 
            resources.ApplyResources(this.m_buttonDetach, "m_buttonDetach");
            this.m_buttonDetach.MinimumSize = new System.Drawing.Size(75, 23);
            this.m_buttonDetach.Name = "m_buttonDetach";
            this.m_helpProviderDialog.SetShowHelp(this.m_buttonDetach, ((bool)(resources.GetObject("m_buttonDetach.ShowHelp"))));
            this.m_buttonDetach.Click += new System.EventHandler(this.m_buttonDetach_Click);
            // 
            // m_revisionSelectionDropDownControl
            // 
            resources.ApplyResources(this.m_revisionSelectionDropDownControl, "m_revisionSelectionDropDownControl");
            this.m_revisionSelectionDropDownControl.DataSource = ((System.Collections.Generic.List<Connectivity.Explorer.DocumentPS.RevisionSelectionDropDownControl.IDataRow>)(null));
            this.m_revisionSelectionDropDownControl.Name = "m_revisionSelectionDropDownControl";
            this.m_revisionSelectionDropDownControl.Properties.NullText = global::Connectivity.Explorer.DocumentPS.Resource.DeleteCommand_DeleteMessage_2;
            this.m_revisionSelectionDropDownControl.Properties.PopupFormMinSize = new System.Drawing.Size(252, 120);
            this.m_revisionSelectionDropDownControl.SelectionChanged += new System.EventHandler(this.m_revisionSelectionDropDownControl_SelectionChanged);
            // 
            // lblAttachedFiles
            // 
            resources.ApplyResources(this.lblAttachedFiles, "lblAttachedFiles");
            this.lblAttachedFiles.Name = "lblAttachedFiles";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblAttachedFiles, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_gridControl, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel4, 0, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.m_revisionSelectionDropDownControl, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel3, 1, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.m_buttonAttach, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.m_buttonDetach, 1, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.m_buttonOK, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.m_buttonHelp, 3, 0);
            this.tableLayoutPanel4.Controls.Add(this.m_buttonCancel, 2, 0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // RevAttachmentsForm
            // 
            this.AcceptButton = this.m_buttonOK;
            this.Appearance.Options.UseFont = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCancel;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.HelpKeyword = "ID_attachments.htm";
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.Name = RevAttachmentsForm.SERVICE_NAME;
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            ((System.ComponentModel.ISupportInitialize)(this.m_gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_revisionSelectionDropDownControl.Properties)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
