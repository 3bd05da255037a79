/*
 * Presents a dialog where the user picks new revision numbers and revision schemes for the
 * selected entities and their related files, then checks those choices before accepting. The
 * constructor connects a relationship grid to a gatherer made by the view model, adds editable
 * revision-number and revision-scheme columns, and seeds the restriction manager with checked-out
 * and cloaked entities. The bulk combo, the browse button and the per-row cell editors all write
 * through the view model's ChangeRevisionNumber and ChangeRevisionDefinition. Restrictions are
 * then recomputed and the grid refreshed. The OK handler sorts restricted from unrestricted
 * entities, may show a restrictions dialog, and passes the changed set to the view model's
 * ClosingUI before accepting.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Forms;

using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.DocumentPS.ViewModel;
using Connectivity.Explorer.Document.ViewModel;
using Connectivity.Request.Runtime;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Explorer.Framework;
using Connectivity.Common;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using System.Linq;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Connectivity.Common.Utils;
using DevExpress.XtraEditors.Controls;

namespace Connectivity.Explorer.DocumentPS
{
    public partial class ChangeRevisionDialog : XtraExplorerDialog
    {
        /// <summary>
        /// The combo's entries are added in the order primary, secondary, tertiary,
        /// from-properties, so indices 0 to 2 are the scheme levels and 3 is the property mode. A
        /// level index is also passed straight to the view model and used to index a helper's
        /// NextRevisionNumbers.
        /// </summary>
        private const int PRIMARY_INDEX = 0;
        private const int TERTIERY_INDEX = 2;
        /// <summary>
        /// Property definition caches for the from-properties mode. m_allProps is filled once from
        /// the server. m_availableProps and m_selectedProps are replaced by the selection dialog's
        /// results, so reopening the dialog restores the previous choice.
        /// </summary>
        private List<PropertyDefinition> m_allProps = new List<PropertyDefinition>();
        private List<PropertyDefinition> m_availableProps = new List<PropertyDefinition>();
        private List<PropertyDefinition> m_selectedProps = new List<PropertyDefinition>();
        private ChangeRevision m_viewModel;
        /// <summary>
        /// Set only by the browse button. Until then it is null. Once set, it is also applied to
        /// entities added to the grid later, in the collection-changed handler.
        /// </summary>
        private RevisionScheme m_changedRevisionScheme;
        /// <summary>
        /// Cell editors created in the constructor and shared by the same column instances in the
        /// design, folder and list views.
        /// </summary>
        private RepositoryItemComboBox m_revNumComboBox;
        private RepositoryItemButtonEdit m_revSchmButton;
        private MessageBarController m_messageBarController;
        /// <summary>
        /// Keyed by entity version id. Feeds the message bar and the grid customizer, and the OK
        /// handler reads it to decide which entities may be revised.
        /// </summary>
        private EntityRestrictionManager m_restrictionMgr = new EntityRestrictionManager();
        /// <summary>
        /// Built by InitializeControlDisabler and toggled around grid view updates.
        /// </summary>
        private Common.Utils.ControlsEnabledChanger m_controlDisabler;
        /// <summary>
        /// Given to the grid at StartUp and passed again to OkToContinueToRevise when OK is
        /// pressed.
        /// </summary>
        private IEntityRelationshipGatherer m_gatherer;
                
        /// <summary>
        /// InitializeComponent must run first because every later step touches the designer's
        /// controls. ShowingUI is called before any other view-model query made here.
        /// </summary>
        public ChangeRevisionDialog(ChangeRevision viewModel)
        {
            InitializeComponent();
            this.Shown += new EventHandler(ChangeRevisionDialog_Shown);

            m_viewModel = viewModel;
            m_viewModel.ShowingUI();

            InitializeControlDisabler();

            m_txtBoxReviseFrom.Text = m_viewModel.ReviseFrom;

            // The placeholder text is set before the four entries are added, and the entries keep
            // the order PRIMARY_INDEX..TERTIERY_INDEX followed by the from-properties entry.
            m_comboBoxEdit.Text = DocumentPS.Resource.ChangeRevisionDialog_NextRevNumberText;
            m_comboBoxEdit.Properties.Items.AddRange(new string[] { DocumentPS.Resource.ChangeRevisionDialog_Primary, DocumentPS.Resource.ChangeRevisionDialog_Secondary, DocumentPS.Resource.ChangeRevisionDialog_Tertiary, DocumentPS.Resource.ChangeRevisionDialog_FromProperties });

            //initialize revision change comments
            string[] revSchmComments = m_viewModel.QueryRevisionComments(m_viewModel.OriginalSelectedEntities);
            // Comments are offered only when the view model returns any for the original
            // selection.
            if (revSchmComments.Length > 0)
                m_commentCtrl.Items.AddRange(revSchmComments);

            // With exactly one entity, the title gets its name and the first comment is
            // preselected. With several, the title comes from a resource template and the comment
            // field starts empty.
            if (m_viewModel.OriginalSelectedEntities.Count == 1)
            {
                //update the title and help keyword based on the selection
                Text = string.Format("{0} - '{1}'", Text, m_viewModel.OriginalSelectedEntities[0].EntityName);
                this.HelpKeyword = "ID_rev_revise.htm";

                if (revSchmComments.Length > 0)
                    m_commentCtrl.Text = revSchmComments[0];
            }
            else
            {
                // The appended resource text acts as a format template; its placeholder receives
                // the view model's Title for the first selected entity.
                string titleTemplate = this.Text + DocumentPS.Resource.ChangeBehaviorForMultipleEntitiesTitle;
                Text = string.Format(titleTemplate, m_viewModel.Title(m_viewModel.OriginalSelectedEntities.First()));
                this.HelpKeyword = "ID_REVISEMULTIPLEFILES.htm";
            }

            //create repository item for revision number cell
            m_revNumComboBox = new RepositoryItemComboBox();
            // QueryPopUp rebuilds the drop-down list for the focused row each time it opens. Enter
            // resets the in-place editor's colours.
            m_revNumComboBox.QueryPopUp += m_revNumComboBox_QueryPopUp;
            m_revNumComboBox.Enter += m_revNumComboBox_Enter;

            //create repository item for revision scheme cell
            m_revSchmButton = new RepositoryItemButtonEdit();
            // The scheme cell cannot be typed into. It changes only through its button, which
            // opens the scheme dialog.
            m_revSchmButton.TextEditStyle = TextEditStyles.DisableTextEditor;
            m_revSchmButton.ButtonClick += m_revSchmButton_ButtonClick;

            // The message bar reads the same restriction manager that the grid and the OK handler
            // use.
            m_messageBarController = new MessageBarController(this.PopupMessageBarControl, m_restrictionMgr, DocumentPS.Resource.ChangeRevisionDialog_ReviseErrorInfoText);

            // The gatherer takes its GetLatest and ReleasedBiased settings from the view model, so
            // the grid gathers versions the same way the view model does.
            m_gatherer = m_viewModel.CreateRelationshipGatherer() as IEntityRelationshipGatherer;
            m_gatherer.GetLatest = m_viewModel.GetLatest;
            m_gatherer.ReleasedBiased = m_viewModel.ReleasedBiased;

            //Create relationship configuration
            var relationshipConfiguration =
                   new RelationshipConfiguration(RelationshipOptions.ATTACH_ITEM);

            // Stored relationship options are read under this key, with an ATTACH_ITEM
            // configuration as the fallback. The options-changed handler writes back under the
            // same key, so the user's choice persists between openings.
            m_relationshipGrid.SetDefaultSettings(RelationshipOptionsPreferences.Get("ChangeRevision Dialog RelationshipOptions", relationshipConfiguration, false));
            m_relationshipGrid.EntityCheckStateChanged += new FileRelationshipGrid.EntityCheckStateChangedDelegate(m_relationshipGrid_EntityCheckStateChanged);
            m_relationshipGrid.EntityCollectionChanged += new FileRelationshipGrid.EntityCollectionChangedDelegate(m_relationshipGrid_EntityCollectionChanged);
            m_relationshipGrid.UpdateViewStarted += m_relationshipGrid_UpdateViewStarted;
            m_relationshipGrid.UpdateViewCompleted += m_relationshipGrid_UpdateViewCompleted;
            m_relationshipGrid.RelationshipOptionsChangedEvent += m_relationshipGrid_RelationshipOptionsChangedEvent;

            // The customizer gets the view model and the restriction manager, so rows can be
            // styled from revision data and restriction state.
            ReviseLookAndFeelCustomizer themed = new ReviseLookAndFeelCustomizer(m_viewModel, m_restrictionMgr);
            themed.IsThemed = true;

            //customize the relationship grid
            m_relationshipGrid.Context = "CustomizableDialogChangeRevision";

            // StartUp runs after the cell editors and Context are set, because CreateExtraColumns
            // assigns m_revNumComboBox and m_revSchmButton as column editors.
            m_relationshipGrid.StartUp(m_gatherer, CreateExtraColumns(), themed);

            // The Begin/End pair batches the per-entity additions below into one update.
            m_restrictionMgr.BeginUpdate();

            foreach (IEntity entity in m_viewModel.OriginalSelectedEntities)
            {
                // A checked-out entity gets a blocking restriction. A cloaked one gets only a
                // warning. If an entity is both, only the checked-out restriction is added.
                if (m_viewModel.CheckedOut(entity))
                {
                    m_restrictionMgr.AddOrUpdateRestriction(entity, DocumentPS.Resource.ChangeRevisionDialog_FileCheckedOutError, RestrictionType.Restriction);
                }
                else if (entity.IsCloaked)
                {
                    m_restrictionMgr.AddOrUpdateRestriction(entity, DocumentPS.Resource.ChangeRevisionDialog_ObjectCloakedError, RestrictionType.Warning);
                }
            }

            m_restrictionMgr.EndUpdate();

            // set the color of the controls
            Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.WinFormsTheme.Instance.ApplyThemeToForm(this);
            // After theming, the read-only text box takes the form's background. With the default
            // theme, the combo gets back the window colour.
            m_txtBoxReviseFrom.BackColor = this.BackColor;
            if (Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.WinFormsTheme.Instance.IsDefault)
            {
                // default colors -> restore white background
                m_comboBoxEdit.BackColor = Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ThemeState.WindowColor;
            }
        }

        /// <summary>
        /// When a revision-number cell enters edit mode, its editor takes the grid's foreground
        /// colour and the system window background. Senders that are not TextEdit are ignored.
        /// </summary>
        private void m_revNumComboBox_Enter(object sender, EventArgs e)
        {
            TextEdit textEdit = sender as TextEdit;
            if (textEdit == null)
            {
                return;
            }

            textEdit.ForeColor = m_relationshipGrid.ForeColor;
            textEdit.BackColor = SystemColors.Window;
        }

        /// <summary>
        /// Builds the revision-number, history and scheme columns in that order. Each instance is
        /// added to all three views. The history column is included only when the view model is not
        /// getting latest.
        /// </summary>
        private RelationshipGridColumns CreateExtraColumns()
        {
            RelationshipGridColumns extraColumns = new RelationshipGridColumns();

            //Revision number column appears in all views
            ReviseDialogRevisionColumn revNumColumn = new ReviseDialogRevisionColumn(m_viewModel);
            revNumColumn.ColumnEditor = m_revNumComboBox;
            // After a single row's revision number is edited, the unavailable-number restriction
            // is re-evaluated for that entity id only.
            revNumColumn.ColumnValueChangedCallback = UpdateNextRevisionUnavailableError;
            extraColumns.DesignViewColumns.Add(revNumColumn);
            extraColumns.FolderViewColumns.Add(revNumColumn);
            extraColumns.ListViewColumns.Add(revNumColumn);

            if (!m_viewModel.GetLatest)
            {
                //History column appears in all views when not getting latest
                ReadonlyHistoryColumn historyColumn = new ReadonlyHistoryColumn();
                extraColumns.DesignViewColumns.Add(historyColumn);
                extraColumns.FolderViewColumns.Add(historyColumn);
                extraColumns.ListViewColumns.Add(historyColumn);
            }

            //Revision scheme column appears in all views
            ReviseDialogRevisionDefColumn revDefColumn = new ReviseDialogRevisionDefColumn(m_viewModel);
            revDefColumn.ColumnEditor = m_revSchmButton;
            extraColumns.DesignViewColumns.Add(revDefColumn);
            extraColumns.FolderViewColumns.Add(revDefColumn);
            extraColumns.ListViewColumns.Add(revDefColumn);

            return extraColumns;
        }

        /// <summary>
        /// Each read copies the grid's checked entities into a new list. The OK handler reads it
        /// several times and gets a fresh list each time.
        /// </summary>
        public List<IEntity> CheckedEntityVersions
        {
            get { return new List<IEntity>(m_relationshipGrid.CheckedEntities); }
        }

        /// <summary>
        /// Every version the view model collected, checked or not. Bulk scheme and property changes
        /// use this, so unchecked rows are updated too.
        /// </summary>
        private List<IEntity> AllEntityVersions
        {
            get { return m_viewModel.CollectedEntityVersions; }
        }

        /// <summary>
        /// Changes the scheme of every collected version. The query reports one common scheme
        /// through its out parameter for the caption, or null when there is none. After a choice,
        /// revision numbers are recomputed for the current combo mode, errors and restrictions are
        /// refreshed, and the comment list is replaced with the new scheme's comments.
        /// </summary>
        private void m_btnBrowse_Click(object sender, EventArgs e)
        {
            RevisionScheme sameRevSchm = null;
            IEnumerable<RevisionScheme> allRevSchms = null;

            try
            {
                allRevSchms = m_viewModel.QueryAvailableRevisionSchemes(AllEntityVersions, out sameRevSchm);
            }
            catch (Exception ex)
            {
                Library.ShowError(ex);
            }

            try
            {
                using (ChangeRevisionDefDialog revSchmDlg = new ChangeRevisionDefDialog(allRevSchms))
                {
                    revSchmDlg.Text = GetChangeDefDialogCaption(sameRevSchm);

                    // Cancelling, or confirming without a scheme, leaves all numbers, schemes and
                    // comments unchanged.
                    if (revSchmDlg.ShowDialog() != DialogResult.OK || revSchmDlg.SelectedRevisionScheme == null)
                        return;
                    else
                    {
                        //keep track of changed revision scheme
                        m_changedRevisionScheme = revSchmDlg.SelectedRevisionScheme;

                        m_viewModel.ChangeAllEntitiesRevisionDefinition(revSchmDlg.SelectedRevisionScheme);
                        if (revSchmDlg.SelectedRevisionScheme == RevisionScheme.NullRevisionScheme)
                        {
                            // the revisioning style is NullRevisionScheme, just call to perform the changes made on GUI elements
                            m_viewModel.ChangeRevisionNumber();
                        }
                        else if (m_comboBoxEdit.SelectedItem.ToString() == DocumentPS.Resource.ChangeRevisionDialog_FromProperties)
                        {
                            //if bulk updating revision number with selected properties (Revise using property)
                            //switch back to the 'next rev number' state to prompt to select properties
                            m_comboBoxEdit.Text = DocumentPS.Resource.ChangeRevisionDialog_NextRevNumberText;
                            // In from-properties mode the combo goes back to its prompt text, so
                            // the user must choose properties again for the new scheme.
                            m_viewModel.ChangeRevisionNumber();
                        }
                        else if (m_comboBoxEdit.SelectedIndex >= PRIMARY_INDEX && m_comboBoxEdit.SelectedIndex <= TERTIERY_INDEX)
                        {
                            ChangeRevisionNumberOfAllFilesBasedOnCombo();
                        }

                        UpdateAllNextRevisionUnavailableErrors();
                        m_relationshipGrid.RefreshAllEntities();

                        //revert revision comments
                        m_commentCtrl.Items.Clear();
                        m_commentCtrl.Text = string.Empty;
                        // The new scheme's comments replace the old ones. The first comment, if
                        // any, becomes the current text; otherwise the field stays empty.
                        m_commentCtrl.Items.AddRange(m_changedRevisionScheme.Comments.ToArray());
                        if (m_changedRevisionScheme.Comments.Count > 0)
                            m_commentCtrl.Text = m_changedRevisionScheme.Comments[0];

                        // Runs last so bulk restrictions see the final numbers and schemes.
                        UpdateBulkRestrictions();
                    }
                }
            }
            catch (Exception ex)
            {
                Library.ShowError(ex);
            }
        }

        /// <summary>
        /// Only checked versions whose revision the view model reports as changed take part in the
        /// bulk restriction update.
        /// </summary>
        private void UpdateBulkRestrictions()
        {
            m_viewModel.UpdateBulkRestrictions(m_restrictionMgr, m_viewModel.GetEntitiesOfRevisionChanged(this.CheckedEntityVersions));
        }

        /// <summary>
        /// The combo index 0, 1 or 2 is passed unchanged to the view model as the scheme level.
        /// </summary>
        private void ChangeRevisionNumberOfAllFilesBasedOnCombo()
        {
            int selectedRevNum = this.m_comboBoxEdit.SelectedIndex;
            m_viewModel.ChangeRevisionNumber(selectedRevNum);
        }
        
        /// <summary>
        /// Every early exit sets DialogResult to None so the dialog stays open. The one exception
        /// is a non-OK result from ClosingUI, which is passed through. Only the full path sets OK.
        /// </summary>
        private void m_btnOK_Click(object sender, EventArgs e)
        {
            // Invalid cell values block closing without any message.
            if (m_relationshipGrid.HasColumnErrors)
            {
                DialogResult = DialogResult.None;
                return;
            }

            try
            {
                //check if there is any revision number changed at all, don't need to proceed if result is no
                List<long> inQueueEntIds = m_viewModel.GetEntityVersionIdsOfRevisionChanged(CheckedEntityVersions);
                
                // No checked version with a changed revision means there is nothing to do, so the
                // user is told and the dialog stays open.
                if (inQueueEntIds.Count == 0)
                {
                    Library.ShowMessage(DocumentPS.Resource.ChangeRevisionDialog_NoNumberChangedText, ExplorerApp.Application.Title, ButtonConfiguration.Ok);
                    DialogResult = DialogResult.None;
                    return;
                }

                // Restriction/reason pairs are copied for the restrictions dialog before the loop
                // below reads the manager's entries.
                ArrayList restrictions = new ArrayList(m_restrictionMgr.GetRestrictionReasonPairs(false, false));

                //store the entity id's with restrictions in a list
                List<long> restrictionEntIds = new List<long>();

                // Every restricted entity id is collected, whether it is a blocking restriction or
                // a warning, and its id is dropped from the changed-revision list.
                foreach (EntityRestrictionManager.EntityRestriction erPair in m_restrictionMgr.Restrictions)
                {
                    restrictionEntIds.Add(erPair.EntityId);

                    if (inQueueEntIds.Contains(erPair.EntityId))
                    {
                        //don't change revision number if the file displays restriction
                        inQueueEntIds.Remove(erPair.EntityId);
                    }
                }

                //indicates if there is at least 1 checked entity without a restriction
                bool missingRevisions = CheckedEntityVersions.Exists(ent => !restrictionEntIds.Contains(ent.EntityIterationId));

                if (restrictions.Count > 0)
                {
                    RestrictionsDialog dlg = new RestrictionsDialog(restrictions);

                    // When something can still be revised, the dialog offers Cancel and is shown
                    // as a restriction. Otherwise it offers only Continue and is shown as a
                    // warning.
                    if (missingRevisions)
                    {
                        dlg.Buttons = RestrictionsDialog.ButtonConfiguration.CanCancel;
                        dlg.Type = RestrictionsDialog.DialogType.Restriction;
                    }
                    else
                    {
                        dlg.Buttons = RestrictionsDialog.ButtonConfiguration.CanContinue;
                        dlg.Type = RestrictionsDialog.DialogType.Warning;
                    }

                    // disambiguate restrictions for this dialog
                    string prompt = DocumentPS.Resource.ChangeRevisionDialog_PromptItem;
                    string misMatchTitle = DocumentPS.Resource.ChangeRevisionDialog_ReviseErrorInfoText;
                    // The missing-revision title is shown only when some entities can still
                    // proceed.
                    string missingTitle = missingRevisions ? DocumentPS.Resource.ChangeRevisionDialog_ReviseErrorText : string.Empty;
                    string suppressLabel = DocumentPS.Resource.RestrictionsDialog_promptText;
                    dlg.SetMessagesExplicit(prompt, misMatchTitle, missingTitle, suppressLabel);

                    DialogResult dlgResult = dlg.ShowDialog();

                    // If no checked version is free of restrictions, the dialog always stays open
                    // after the restrictions dialog. Otherwise Cancel or No keeps it open, and any
                    // other answer proceeds.
                    if (!missingRevisions || dlgResult == DialogResult.Cancel || dlgResult == DialogResult.No)
                    {
                        dlg.Dispose();
                        DialogResult = DialogResult.None;
                        return;
                    }
                }

                // ClosingUI receives only the checked versions whose revision changed. A non-OK
                // answer becomes the dialog's own result.
                DialogResult res = m_viewModel.ClosingUI(m_viewModel.GetEntitiesOfRevisionChanged(this.CheckedEntityVersions));

                if (res != DialogResult.OK)
                {
                    DialogResult = res;
                    return;
                }

                // The trimmed comment is stored before OkToContinueToRevise runs.
                m_viewModel.RevSchmComment = m_commentCtrl.Text.Trim();

                // OkToContinueToRevise receives the restricted ids, the checked versions and the
                // gatherer. A false result asks Yes/No; Yes proceeds and No keeps the dialog open.
                if (!m_viewModel.OkToContinueToRevise(restrictionEntIds, CheckedEntityVersions, m_gatherer))
                {
                    if (Library.ShowMessage(
                         DocumentPS.Resource.changeRevision_Restriction_NotChangeParent + "\r\n\r\n" +
                         DocumentPS.Resource.changeRevision_Restriction_Continue,
                         DocumentPS.Resource.changeRevision_Restriction_Title, ButtonConfiguration.YesNo) == DialogResult.No)
                    {
                        DialogResult = DialogResult.None;
                        return;
                    }
                }

                // DialogResult is set to OK first. Then the helper of every entity that still has
                // a restriction is removed from the view model's helper collection.
                DialogResult = DialogResult.OK;

                //remove the entity restriction
                foreach (EntityRestrictionManager.EntityRestriction entRestrictionPair in m_restrictionMgr.Restrictions)
                {
                    if (m_viewModel.CollectedChangeRevisionHelpers.ContainsKey(entRestrictionPair.EntityId))
                    {
                        m_viewModel.CollectedChangeRevisionHelpers.Remove(entRestrictionPair.EntityId);
                    }
                }
                PerformanceLoggingUtil.LogPerformanceMessage("ChangeRevisionDialog_OKButtonClicked");
            }
            catch(Exception ex) 
            {
                // Any failure in the steps above is reported and the dialog stays open.
                Library.ShowError(ex);
                DialogResult = DialogResult.None;
                return;
            }
        }

        void ChangeRevisionDialog_Shown(object sender, EventArgs e)
        {
            // Paired with the marker logged when OK succeeds.
            PerformanceLoggingUtil.LogPerformanceMessage("ChangeRevisionDialog_Shown");
        }

        private void m_btnHelp_Click(object sender, EventArgs e)
        {
            this.ShowHelp();
        }

        private void m_comboBoxEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            //catch unintended System.ArgumentOutOfRangeException for index -1 or 5
            try
            {
                ChangeRevisionNumbers();
            }
            catch (Exception exp)
            {
                Library.ShowError(exp);
            }
        }

        /// <summary>
        /// From-properties opens the property selection. Indices 0 to 2 apply that level to every
        /// collected version, then refresh errors, the grid and bulk restrictions. Any other index
        /// changes nothing.
        /// </summary>
        private void ChangeRevisionNumbers()
        {
            if (this.m_comboBoxEdit.SelectedItem.ToString() == DocumentPS.Resource.ChangeRevisionDialog_FromProperties)
            {
                ChangeRevisionNumbersFromEntityProperties();
            }
            else if (m_comboBoxEdit.SelectedIndex >= PRIMARY_INDEX && m_comboBoxEdit.SelectedIndex <= TERTIERY_INDEX)
            {
                ChangeRevisionNumberOfAllFilesBasedOnCombo();
                UpdateAllNextRevisionUnavailableErrors();
                m_relationshipGrid.RefreshAllEntities();

                UpdateBulkRestrictions();
            }
        }

        /// <summary>
        /// Definitions are fetched for the entity class of the first original entity and limited to
        /// active, user-defined, non-internal ones, then filtered by the view model and sorted. If
        /// the server returns none, m_allProps stays empty and the request is repeated on the next
        /// selection.
        /// </summary>
        private void ChangeRevisionNumbersFromEntityProperties()
        {
            //only get properties definition once
            if (m_allProps.Count == 0)
            {
                GetPropertyDefinitions request = new GetPropertyDefinitions(ConnectionManager.Instance.Connection, m_viewModel.OriginalSelectedEntities[0].EntityClassId);
                request.FilterByActive = true;
                request.FilterByUserDefinedOnly = true;
                request.OmitInternalPropdefs = true;

                // The result is read right after Execute returns.
                RequestRuntimeManager.Instance.RequestExecutor.Execute(request);

                foreach (PropertyDefinition propDef in request.Result.Values)
                {
                    m_allProps.Add(propDef);
                }
                
                m_availableProps = m_viewModel.FilterProperties(m_allProps);                
                m_availableProps.Sort(new PropertyDefinitionComparer());
            }
                        
            // The dialog opens with the previous selection. Cancelling leaves the revision numbers
            // as they were.
            using (PropertiesSelectionDialog dlg = new PropertiesSelectionDialog(m_availableProps, m_selectedProps))
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    m_selectedProps = dlg.SelectedProperties;
                    m_availableProps = dlg.AvailableProperties;

                    // Maps each collected version id to its property items, then to the next
                    // revision string derived from them, and applies those strings per id.
                    Dictionary<long, List<PropertyItem>> idMapToPropItems = m_viewModel.GetEntityPropItems(m_selectedProps, AllEntityVersions);
                    Dictionary<long, string> revNums = m_viewModel.GetNextRevNumbersFromPropItems(idMapToPropItems);

                    m_viewModel.ChangeRevisionNumber(revNums);

                    UpdateAllNextRevisionUnavailableErrors();
                    m_relationshipGrid.RefreshAllEntities();

                    UpdateBulkRestrictions();
                }
            }
        }

        private void m_relationshipGrid_RelationshipOptionsChangedEvent(object sender, EventArgs e)
        {
            // Writes under the same key the constructor reads, so the grid opens with these
            // options next time.
            RelationshipOptionsPreferences.Set("ChangeRevision Dialog RelationshipOptions", m_relationshipGrid.CurrentRelationshipConfiguration, false);
        }

        /// <summary>
        /// Unchecking a row suppresses its restriction and checking it again lifts the suppression.
        /// Ids with no helper are ignored. Bulk restrictions are updated inside the same batch.
        /// </summary>
        private void m_relationshipGrid_EntityCheckStateChanged(object sender, FileRelationshipGrid.EntityCheckStateChangedEventArgs e)
        {
            m_restrictionMgr.BeginUpdate();

            foreach (KeyValuePair<long, bool> entIdCheckedPair in e.EntityCheckStates)
            {
                if (m_viewModel.CollectedChangeRevisionHelpers.ContainsKey(entIdCheckedPair.Key))
                {
                    ChangeRevisionHelper helper = m_viewModel.CollectedChangeRevisionHelpers[entIdCheckedPair.Key];
                    m_restrictionMgr.UpdateSuppression(helper.Entity, !entIdCheckedPair.Value);
                }
            }

            UpdateBulkRestrictions();

            m_restrictionMgr.EndUpdate();
        }
                
        /// <summary>
        /// Added entities get the same checked-out and cloaked checks as in the constructor, and
        /// removed ones lose their restriction. After the view model is told, added entities
        /// receive any browse-chosen scheme and a revision number for the current combo mode. If
        /// the view model or the scheme change fails, the rest is skipped.
        /// </summary>
        private void m_relationshipGrid_EntityCollectionChanged(object sender, FileRelationshipGrid.EntityCollectionChangedEventArgs e)
        {
            // copy collections as they may be cleared when the view model is refreshed
            List<IEntity> addedEntities = new List<IEntity>(e.AddedEntities);
            List<IEntity> removedEntities = new List<IEntity>(e.RemovedEntities);

            m_restrictionMgr.BeginUpdate();
            foreach (IEntity entity in e.AddedEntities)
            {
                if (m_viewModel.CheckedOut(entity))
                {
                    m_restrictionMgr.AddOrUpdateRestriction(entity, DocumentPS.Resource.ChangeRevisionDialog_FileCheckedOutError, RestrictionType.Restriction);
                }
                else if (entity.IsCloaked)
                {
                    m_restrictionMgr.AddOrUpdateRestriction(entity, DocumentPS.Resource.ChangeRevisionDialog_ObjectCloakedError, RestrictionType.Warning);
                }
            }

            foreach (IEntity entity in e.RemovedEntities)
            {
                m_restrictionMgr.RemoveRestriction(entity);
            }

            m_restrictionMgr.EndUpdate();

            try
            {
                m_viewModel.OnRelationshipChanged(addedEntities, removedEntities);
            }
            catch (Exception ex)
            {
                Library.ShowError(ex);
                return;
            }

            // Ids of the added versions, used for the level-based numbering below.
            List<long> addedEntIds = new List<long>();
            foreach(IEntity addedEnt in e.AddedEntities)
            {
                addedEntIds.Add(addedEnt.EntityIterationId);
            }

            if (m_changedRevisionScheme != null)
            {
                if (addedEntities.Count > 0)
                {
                    try
                    {
                        m_viewModel.ChangeRevisionDefinition(addedEntities, m_changedRevisionScheme);
                    }
                    catch (Exception ex)
                    {
                        Library.ShowError(ex);
                        return;
                    }
                }
            }

            // From-properties numbering applies to added entities only once properties were
            // chosen. For example, with two chosen properties and one added file, only that file's
            // number is derived; existing rows keep theirs.
            if (m_comboBoxEdit.SelectedItem.ToString() == DocumentPS.Resource.ChangeRevisionDialog_FromProperties && m_selectedProps.Count > 0 && addedEntities.Count > 0)
            {
                Dictionary<long, List<PropertyItem>> idMapToPropItems = m_viewModel.GetEntityPropItems(m_selectedProps, addedEntities);
                Dictionary<long, string> revNums = m_viewModel.GetNextRevNumbersFromPropItems(idMapToPropItems);

                m_viewModel.ChangeRevisionNumber(revNums);
            }
            else if (m_comboBoxEdit.SelectedIndex >= PRIMARY_INDEX && m_comboBoxEdit.SelectedIndex <= TERTIERY_INDEX && addedEntities.Count > 0)
            {
                //causes the added entities to be assigned a revision number according to the one selected in the GUI
                m_viewModel.ChangeRevisionNumber(addedEntIds, m_comboBoxEdit.SelectedIndex);
            }

            UpdateBulkRestrictions();
        }

        private void m_relationshipGrid_UpdateViewStarted(object sender, EventArgs e)
        {
            // Disables the combo, browse, comment, OK and help controls while the grid rebuilds.
            m_controlDisabler.SetControlsEnabledProperty(false);
        }

        private void m_relationshipGrid_UpdateViewCompleted(object sender, EventArgs e)
        {
            // Restores the Enabled state that the disabler held before the update started.
            m_controlDisabler.ResetControlsEnabledProperty();
        }

        /// <summary>
        /// Changes the scheme of the focused row only. The caption names that entity's current
        /// scheme. The new number is empty for the null scheme, the helper's entry for the chosen
        /// level, or empty in any other mode. m_changedRevisionScheme is not touched, so later
        /// added entities do not inherit this per-row choice.
        /// </summary>
        private void m_revSchmButton_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            IEntity ent = m_relationshipGrid.FocusedEntity;
            RevisionScheme currSchm = null;
            IEnumerable<RevisionScheme> schms = null;

            try
            {
                schms = m_viewModel.QueryAvailableRevisionSchemes(new List<IEntity>() { ent } , out currSchm);
            }
            catch (Exception ex)
            {
                Library.ShowError(ex);
            }

            try
            {
                using (ChangeRevisionDefDialog revSchmDlg = new ChangeRevisionDefDialog(schms))
                {
                    revSchmDlg.Text = GetChangeDefDialogCaption(currSchm);

                    if (revSchmDlg.ShowDialog() != DialogResult.OK || revSchmDlg.SelectedRevisionScheme == null)
                        return;
                    else
                    {
                        //change revision scheme
                        m_viewModel.ChangeRevisionDefinition(new List<IEntity>() { ent }, revSchmDlg.SelectedRevisionScheme);

                        //if the selected method is the NullRevisionScheme
                        if (revSchmDlg.SelectedRevisionScheme == RevisionScheme.NullRevisionScheme)
                        {
                            //change the next rev to empty string
                            m_viewModel.ChangeRevisionNumber(ent.EntityIterationId, String.Empty);
                        }
                        //change the next rev according to the selected combobox index if it is one of the alpha-numeric schemes (Primary, Secondary, Tertiary)
                        else if (m_comboBoxEdit.SelectedIndex >= PRIMARY_INDEX && m_comboBoxEdit.SelectedIndex <= TERTIERY_INDEX)
                        {
                            //if new rev scheme value is available use it, otherwise assign it to empty string
                            string newRevNum = m_viewModel.CollectedChangeRevisionHelpers[ent.EntityIterationId].NextRevisionNumbers[m_comboBoxEdit.SelectedIndex];
                            m_viewModel.ChangeRevisionNumber(ent.EntityIterationId, newRevNum);
                        }
                        //for any other combobox option, clear the file's next rev number
                        else
                        {
                            string newRevNum = m_viewModel.CollectedChangeRevisionHelpers[ent.EntityIterationId].CurrentRevisionNumber;
                            m_viewModel.ChangeRevisionNumber(ent.EntityIterationId, String.Empty);
                        }

                        // Only the focused entity is re-checked and redrawn, not the whole grid.
                        UpdateNextRevisionUnavailableError(ent.EntityIterationId);
                        m_relationshipGrid.RefreshFocusedEntity();
                    }
                }
            }
            catch (Exception ex)
            {
                Library.ShowError(ex);
            }
        }

        /// <summary>
        /// The list is cleared and refilled from the focused entity's helper each time it opens, so
        /// it always shows that row's values. Null or empty entries are skipped. With no focused
        /// entity or no helper, the list stays empty.
        /// </summary>
        private void m_revNumComboBox_QueryPopUp(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                ComboBoxEdit comboBox = sender as ComboBoxEdit;

                //remove previously list options
                comboBox.Properties.Items.Clear();

                IEntity entity = m_relationshipGrid.FocusedEntity;

                if (entity != null && m_viewModel.CollectedChangeRevisionHelpers.ContainsKey(entity.EntityIterationId))
                {
                    //get what revision numbers are available from the DB
                    foreach (string newRevNum in m_viewModel.CollectedChangeRevisionHelpers[entity.EntityIterationId].NextRevisionNumbers)
                    {
                        if (!StringUtils.IsNullOrEmpty(newRevNum))
                            comboBox.Properties.Items.Add(newRevNum);
                    }
                }
            }
            catch (Exception ex)
            {
                Library.ShowError(ex);
            }
        }
                
        /// <summary>
        /// A single common scheme gives a caption with its name. Null, meaning no single common
        /// scheme was reported, gives the generic multiple caption.
        /// </summary>
        private string GetChangeDefDialogCaption(RevisionScheme sameRevSchm)
        {
            if (sameRevSchm != null)
            {
                return string.Format(DocumentPS.Resource.ChangeRevisionDefDialog_SingleCaption, sameRevSchm.Name);
            }
            else
            {
                return DocumentPS.Resource.ChangeRevisionDefDialog_MultipleCaption;
            }
        }

        /// <summary>
        /// Cancel is not in this list, so it stays usable while the grid is updating.
        /// </summary>
        private void InitializeControlDisabler()
        {
            Control[] controlsToDisable = new Control[] {  
                this.m_comboBoxEdit,
                this.m_btnBrowse,
                this.m_commentCtrl,
                this.m_btnOK,
                this.m_btnHelp };
            m_controlDisabler = new Common.Utils.ControlsEnabledChanger(controlsToDisable);
        }

        /// <summary>
        /// Acts only in level modes 0 to 2, and skips ids with no helper and locked entities. It
        /// adds the used-up restriction when the effective scheme is a real scheme and
        /// NextRevisionNumber is empty. The effective scheme is the next one, or the current one
        /// when next is null. A restriction is added only if the entity has none, so a checked-out
        /// restriction is never replaced. Otherwise only a restriction carrying exactly the used-up
        /// message is removed.
        /// </summary>
        private void UpdateNextRevisionUnavailableError(long entityVersionId)
        {
            // determine if we need to apply error message that the next revision changes are unavailable
            if (!m_viewModel.CollectedChangeRevisionHelpers.ContainsKey(entityVersionId))
            {
                // entity version is probably being removed, nothing to do
                return;
            }

            ChangeRevisionHelper entityRevisionHelper = m_viewModel.CollectedChangeRevisionHelpers[entityVersionId];
            if (entityRevisionHelper.Entity.Locked)
            {
                // don't muddy the state for locked entities, don't participate
                return;
            }

            if (this.m_comboBoxEdit.SelectedIndex >= PRIMARY_INDEX && this.m_comboBoxEdit.SelectedIndex <= TERTIERY_INDEX)
            {
                //check if the entity already has an non-revision number available message in the restriction manager
                bool isRestrictionSet = m_restrictionMgr.ContainsRestriction(entityVersionId);

                if (entityRevisionHelper.NextRevisionScheme != null && entityRevisionHelper.NextRevisionScheme != RevisionScheme.NullRevisionScheme && StringUtils.IsNullOrEmpty(entityRevisionHelper.NextRevisionNumber))
                {
                    if (!isRestrictionSet)
                        m_restrictionMgr.AddOrUpdateRestriction(entityRevisionHelper.Entity, DocumentPS.Resource.ChangeRevisionDialog_RevisionNumberUsedUpError, RestrictionType.Restriction);
                }
                else if (entityRevisionHelper.NextRevisionScheme == null && entityRevisionHelper.CurrentRevisionScheme != RevisionScheme.NullRevisionScheme && StringUtils.IsNullOrEmpty(entityRevisionHelper.NextRevisionNumber))
                {
                    //if nextRevSchm == null, fall back to check current rev scheme, prompt for error if it is not a nullSchm.
                    if (!isRestrictionSet)
                        m_restrictionMgr.AddOrUpdateRestriction(entityRevisionHelper.Entity, DocumentPS.Resource.ChangeRevisionDialog_RevisionNumberUsedUpError, RestrictionType.Restriction);
                }
                else
                {
                    EntityRestrictionManager.EntityRestriction erp = m_restrictionMgr.GetRestriction(entityVersionId);

                    if (erp != null && erp.RestrictionMessage == DocumentPS.Resource.ChangeRevisionDialog_RevisionNumberUsedUpError)
                        m_restrictionMgr.RemoveRestriction(entityVersionId);
                }
            }
        }

        /// <summary>
        /// Re-evaluates every collected helper inside one Begin/End batch, so the message bar and
        /// grid update once rather than per entity.
        /// </summary>
        private void UpdateAllNextRevisionUnavailableErrors()
        {
            m_restrictionMgr.BeginUpdate();

            foreach (KeyValuePair<long, ChangeRevisionHelper> helperPair in m_viewModel.CollectedChangeRevisionHelpers)
            {
                UpdateNextRevisionUnavailableError(helperPair.Key);
            }

            m_restrictionMgr.EndUpdate();
        }
    }
}
