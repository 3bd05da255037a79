/*
 * Drives a dialog that changes the lifecycle state, and optionally the lifecycle definition, of
 * the entities listed in a relationship grid, with an optional comment. Every user action is
 * forwarded to the ChangeLifecycleState view model, and the dialog then rebuilds its view from it.
 * Actions come from grid check boxes, collection changes, the per-row state and definition
 * editors, the definition filter combo, the new-state combo and the select-definition button. The
 * rebuild recomputes entity restrictions in m_restrictionManager, which the message bar and the
 * grid customizer also read, then refills the definition filter combo and the state combo, then
 * refreshes grid rows. m_currentFilterDef is the shared selection that decides which definition's
 * common states the state combo offers. On OK, restricted entities are reported and removed from
 * the change set before the view model gets a final chance to accept or veto closing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using SkinUtils = Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Controls;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
using Connectivity.Common.Utils;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.ViewModel;
using Connectivity.Explorer.DocumentPS.Services;
using Connectivity.Explorer.DocumentPS.ViewModel;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Shared;
using Connectivity.Services.Document;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;


namespace Connectivity.Explorer.DocumentPS
{
    public class ChangeStateDialog : XtraExplorerDialog
    {
        /// <summary>
        /// Outline color of the custom-drawn tooltip; SetToolTipAppearance strokes it as a
        /// one-pixel border around the hint.
        /// </summary>
        private static readonly Color BoundColorForToolTip = Color.FromArgb(149, 179, 215);

        /// <summary>
        /// Bottom color of the tooltip's vertical gradient fill, whose top color is white.
        /// </summary>
        private static readonly Color FilledColorForToolTip = Color.FromArgb(198, 197, 215);

        /// <summary>
        /// Tooltip text for the select-definition button; CalcSize measures this same string to
        /// size the hint, so the text and the size stay in step.
        /// </summary>
        private static readonly string SelectNewLifecycleDefinition =
            Resource.selectNewLifecycleDefinition;

        /// <summary>
        /// Holds the per-entity change-state information; handlers change it first and then re-read
        /// it to refresh combos, restrictions and rows.
        /// </summary>
        private ChangeLifecycleState m_viewModel;
        /// <summary>
        /// Definition chosen in the filter combo, or null when none is chosen; null leaves the
        /// state combo empty and disabled, and it is forced to the only definition when exactly one
        /// is available.
        /// </summary>
        private LifecycleDefinition m_currentFilterDef;
        /// <summary>
        /// State last applied through the new-state combo; used only to tell whether the current
        /// comment text is one of that state's default comments.
        /// </summary>
        private LifecycleState m_currentLifecycleState;
        /// <summary>
        /// Per-entity restrictions with suppression flags; the same instance is handed to the
        /// message bar and the grid look-and-feel customizer, so changes here show in both.
        /// </summary>
        private readonly EntityRestrictionManager m_restrictionManager = new EntityRestrictionManager();
        /// <summary>
        /// Disables the top-level controls while the grid rebuilds its view and restores them
        /// afterwards.
        /// </summary>
        private ControlsEnabledChanger m_controlDisabler;

        /// <summary>
        /// Drop-down editor placed in the grid's lifecycle state column.
        /// </summary>
        private RepositoryItemComboBox m_lfStateComboBox;
        /// <summary>
        /// Button editor placed in the grid's lifecycle definition column; clicking it opens the
        /// definition picker for the focused row.
        /// </summary>
        private RepositoryItemButtonEdit m_lfDefinitionButton;

        private MessageBarController m_messageBarController;

        /// <summary>
        /// Comments the user typed, kept across state changes so they stay in the comment drop-down
        /// after the new state's default comments.
        /// </summary>
        private readonly List<string> m_userComments = new List<string>();

        private IContainer components;
        private GroupControl groupBox1;
        private ComboBoxEdit m_changeStateComboBoxEdit;
        private SimpleButton m_selectNewDefButton;
        private LabelControl m_newStateLabel;
        private Panel m_panel;
        private LabelControl label2;
        private MultilinedComboBox m_commentMultilinedComboBox;
        private SimpleButton m_okButton;
        private SimpleButton m_cancelButton;
        private SimpleButton m_helpButton;
        private ToolTipController m_toolTipController;
        private TableLayoutPanel m_tableLayoutPanel;
        private Panel panel1;
        private ComboBoxEdit m_defFilterComboBoxEdit;
        private FileRelationshipGrid m_relationshipGrid;
        private ToolTipController m_gridToolTipController;

        /// <summary>
        /// Initialize must run first because it builds the controls that the theming and color code
        /// below touch.
        /// </summary>
        public ChangeStateDialog(ChangeLifecycleState viewModel)
        {
            Initialize(viewModel);
            Shown += ChangeStateDialog_Shown;
            SkinUtils.WinFormsTheme.Instance.ApplyThemeToForm(this);

            // set different background color
            // for non themed windows only
            // because themed windows have less control
            // over controls colors
            if (SkinUtils.WinFormsTheme.Instance.IsDefault)
            {
                // This cannot be done in theme settings.  For some reason it shows the BaseColor instead of the given value.
                m_changeStateComboBoxEdit.BackColor = ThemeState.BrowserBackgroundColor;
                m_defFilterComboBoxEdit.BackColor = ThemeState.BrowserBackgroundColor;
            }
        }

        /// <summary>
        /// Text currently in the comment box, typed or picked; the state-change handler reads it to
        /// remember user comments.
        /// </summary>
        public string Comment
        {
            get { return m_commentMultilinedComboBox.Text; }
        }

        /// <summary>
        /// When true, pressing OK with nothing to change closes the dialog with OK; when false, a
        /// warning is shown and the dialog stays open.
        /// </summary>
        public bool NoChangesOnOK { get; set; }

        private void ChangeStateDialog_Shown(object sender, EventArgs e)
        {
            // Only records a performance marker when the form first appears.
            PerformanceLoggingUtil.LogPerformanceMessage("ChangeStateDialog_Shown");
        }

        private void m_lfDefinitionButton_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Disposing the changer at the end of the using block restores the previous cursor
            // even if the handler throws.
            using (var currentCursorChanger = new CurrentCursorChanger(Cursors.WaitCursor))
            {
                m_lfDefinitionButton_ButtonClick_UsingWaitCursor(sender, e);
            }
        }

        /// <summary>
        /// Lets the user pick a definition for the focused row only; nothing happens without a
        /// focused entity or when the picker is cancelled.
        /// </summary>
        private void m_lfDefinitionButton_ButtonClick_UsingWaitCursor(object sender, ButtonPressedEventArgs e)
        {
            // Get currently focused column
            var entity = m_relationshipGrid.FocusedEntity;
            if (entity == null)
            {
                return;
            }

            // Returns null when the picker is cancelled, and the method then leaves everything
            // unchanged.
            var newDefinition = GetAndSelectLifecycleDefinition(entity);
            if (newDefinition == null)
            {
                return;
            }

            // The view model changes first because the filter combo, the restrictions and the row
            // refresh below all read the updated change-state info.
            m_viewModel.ChangeToDefinition(entity, newDefinition);

            // update lifecycle definition filter combo if necessary
            UpdateFilterDefinitionCombo();

            // update restrictions if necessary
            UpdateRestrictions(entity);

            // Updates to the new state for the entity...
            m_relationshipGrid.RefreshFocusedEntity();

            // Clears the focused column of the main grid view after the row refresh; both type
            // checks just skip this when the grid is not a GridControl with a GridView.
            if (m_relationshipGrid.ViewControl != null && m_relationshipGrid.ViewControl is GridControl)
            {
                var gridControl = m_relationshipGrid.ViewControl as GridControl;
                if (gridControl != null && gridControl.MainView is GridView)
                {
                    var mainView = gridControl.MainView as GridView;
                    if (mainView != null)
                    {
                        mainView.FocusedColumn = null;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the drop-down list each time it opens, so it always reflects the focused
        /// entity's current options; clearing first means an entity with no states gets an empty
        /// list.
        /// </summary>
        private void m_lfStateComboBox_QueryPopUp(object sender, CancelEventArgs e)
        {
            var comboBoxEdit = sender as ComboBoxEdit;
            comboBoxEdit.Properties.Items.Clear();

            var entity = m_relationshipGrid.FocusedEntity;

            var states = m_viewModel.GetAvailableStates(entity);

            // If available states is empty, then do not show combo drop down
            if (!states.Any())
            {
                return;
            }

            // Sorts by DisplayOrder before filling, e.g. states with orders 3, 1, 2 are listed as
            // 1, 2, 3.
            states = states.OrderBy(state => state.DisplayOrder);
            comboBoxEdit.Properties.Items.AddRange(states.ToArray());
        }

        /// <summary>
        /// Handles a state picked in a grid cell; index -1 means the selection was cleared and
        /// there is nothing to apply.
        /// </summary>
        private void m_lfStateComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var cbEdit = (ComboBoxEdit) sender;
            if (cbEdit.SelectedIndex == -1)
            {
                return;
            }

            var newState = (LifecycleState) cbEdit.SelectedItem;

            // Get currently focused column
            var entity = m_relationshipGrid.FocusedEntity;
            // Applies the state to this entity only, then refreshes the top state combo because
            // the common target state of the affected entities may have changed.
            m_viewModel.ChangeToStateForEntity(entity, newState);

            // Update lifecycle state combo to reflect current selection
            UpdateStateComboBox();

            // Update all entities if necessary
            UpdateRestrictions(entity);

            m_relationshipGrid.RefreshFocusedEntity();
        }

        private void m_relationshipGrid_RelationshipOptionsChangedEvent(object sender, EventArgs e)
        {
            // Persists the grid's relationship options under the view model's category, the same
            // category InitializeRelationshipGrid reads them from.
            RelationshipOptionsPreferences.Set(
                m_viewModel.RelationshipPreferencesCategoryName,
                m_relationshipGrid.CurrentRelationshipConfiguration,
                false);
        }

        /// <summary>
        /// Syncs check boxes with restriction suppression and the affected set: a checked entity's
        /// restriction is unsuppressed and an unchecked one is suppressed. For example {5: true, 7:
        /// false} makes 5 affected and 7 not, and suppresses 7's restriction if it has one.
        /// </summary>
        private void m_relationshipGrid_EntityCheckStateChanged(object sender, FileRelationshipGrid.EntityCheckStateChangedEventArgs e)
        {
            var entityCheckStates = e.EntityCheckStates;
            var affectedEntityIds = new List<long>();
            var nonAffectedEntityIds = new List<long>();

            // Batches the suppression changes so listeners are updated once at EndUpdate rather
            // than per entity.
            m_restrictionManager.BeginUpdate();
            
            foreach (var key in entityCheckStates.Keys)
            {
                // Only entities that already have a restriction get their suppression changed;
                // others are just sorted into the two lists.
                if (m_restrictionManager.ContainsRestriction(key))
                {
                    m_restrictionManager.UpdateSuppression(key, !entityCheckStates[key]);
                }

                if (entityCheckStates[key])
                {
                   affectedEntityIds.Add(key);
                } else
                {
                   nonAffectedEntityIds.Add(key);
                }
                
            }

            m_restrictionManager.EndUpdate();

            // Both lists are applied before the filter combo is rebuilt, since the combo lists
            // definitions of the affected entities only.
            m_viewModel.SetAffectedEntities(affectedEntityIds, true);
            m_viewModel.SetAffectedEntities(nonAffectedEntityIds, false);
            UpdateFilterDefinitionCombo();

            // bulk process
            UpdateBulkRestrictions();
        }

        /// <summary>
        /// Collects the entities that are valid, chosen and actually changed, and lets the view
        /// model apply restrictions that depend on the whole set rather than on one entity.
        /// </summary>
        private void UpdateBulkRestrictions()
        {
            var entities = m_viewModel.ChangeStateInfos.GetValidAndChosenAndChanged().Select(i => i.Entity).ToList();
            m_viewModel.UpdateBulkRestrictions(m_restrictionManager, entities);
        }

        /// <summary>
        /// Keeps the view model and restrictions in step when the grid adds or removes entities,
        /// for example after relationship options change.
        /// </summary>
        private void m_relationshipGrid_EntityCollectionChanged(object sender,
            FileRelationshipGrid.EntityCollectionChangedEventArgs args)
        {
            try
            {
                // The grid's collection is untyped, so OfType keeps only IEntity items and skips
                // anything else.
                m_viewModel.ChangeEntityCollection(((IEnumerable)args.NewEntityCollection).OfType<IEntity>());

                var added = args.AddedEntities;
                var removed = args.RemovedEntities;

                // Both added and removed entities are re-evaluated; an entity whose change-state
                // info is gone has its restriction removed by UpdateRestrictions.
                var sum = added.Concat(removed);
                UpdateRestrictions(sum);

                // update lifecycle definition filter combo if necessary
                UpdateFilterDefinitionCombo();
            }
            catch (Exception ex)
            {
                // Any failure is shown to the user and the dialog stays open instead of the
                // exception propagating out of the event.
                Library.ShowError(ex, null);
            }
        }

        private void m_relationshipGrid_UpdateViewStarted(object sender, EventArgs e)
        {
            // Blocks user input on the top controls for the duration of the grid update.
            m_controlDisabler.SetControlsEnabledProperty(false);
        }

        private void m_relationshipGrid_UpdateViewCompleted(object sender, EventArgs e)
        {
            // Restores the enabled states that were in effect before UpdateViewStarted disabled
            // them.
            m_controlDisabler.ResetControlsEnabledProperty();

            // Comments are not supported for design doc change state
            if (!m_viewModel.ChangeStateService().SupportsComments())
            {
                m_commentMultilinedComboBox.Visible = false;
                label2.Visible = false;
                // adjust the height of group box
                groupBox1.Height = m_commentMultilinedComboBox.Bottom - groupBox1.Top;
            }
        }

        /// <summary>
        /// Sets the window title from the selected entities, sets the button tooltip and starts
        /// with an empty comment box.
        /// </summary>
        private void ChangeStateDialog_Load(object sender, EventArgs e)
        {
            try
            {
                var selected = m_viewModel.OriginalSelectedEntities;
                // With one entity the title becomes "Title - 'name'"; otherwise a format resource
                // is appended and filled with the service's text for multiple objects, based on
                // the first entity.
                if (selected.Count() == 1)
                {
                    Text = string.Format("{0} - '{1}'", Text, selected.First().EntityName);
                }
                else
                {
                    string title = Text + Resource.ChangeBehaviorForMultipleEntitiesTitle;
                    Text = string.Format(title, m_viewModel.ChangeStateService().MultipleObjectsTitle(selected.First()));
                }

                var selectNewDefToolTip = string.Format("{0}", SelectNewLifecycleDefinition);

                m_toolTipController.SetToolTip(m_selectNewDefButton, selectNewDefToolTip);

                // Passing null clears both the list and the text of the comment box.
                ResetComment(null);
            }
            catch (Exception ex)
            {
                // Only the exception message is shown, and the dialog continues to load.
                Library.ShowError(ex.Message, null);
            }
        }

        /// <summary>
        /// Applies the picked state to every affected entity in the current filter definition, then
        /// refreshes the combo, the restrictions of the entities that changed and all grid rows
        /// before rebuilding the comment list.
        /// </summary>
        private void m_changeStateComboBoxEdit_SelectedIndexChanged_UsingWaitCursor(object sender, EventArgs e)
        {        
            // Resets the gray placeholder color now that a real state is chosen.
            StateComboProperties.Appearance.ForeColor = ThemeState.WindowTextColor;
            var newState = GetSelectedLifecycleState();

            var updatedEntities = m_viewModel.ChangeToStateForAffectedEntitiesInDefinition(m_currentFilterDef, newState);
            UpdateStateComboBox();
            UpdateRestrictions(updatedEntities);
            m_relationshipGrid.RefreshAllEntities();

            // A non-empty comment is remembered only if it is new and is not a default comment of
            // the previously applied state, so switching states does not turn defaults into user
            // comments.
            if (Comment.Length > 0)
            {
                // if user entered comment, add it to the list unless it already exists
                if (!m_userComments.Contains(Comment))
                {
                    // if current lifecycle state does is null or does not have current comments then add it
                    if ( m_currentLifecycleState == null || m_currentLifecycleState.Comments == null || !m_currentLifecycleState.Comments.Contains(Comment))
                    {
                        m_userComments.Add(Comment);
                    }
                }
            }

            // Builds the comment list with the new state's defaults first and user comments after;
            // e.g. 2 defaults and 1 user comment give length 3 with the user comment at index 2,
            // and ResetComment shows index 0.
            var comments = new string[newState.Comments.Count + m_userComments.Count];
            if (comments.Length > 0)
            {
                if (newState.Comments.Count > 0)
                {
                    newState.Comments.CopyTo(comments, 0);
                }

                if (m_userComments.Count > 0)
                {
                    m_userComments.CopyTo(comments, newState.Comments.Count);
                }
            }

            ResetComment(comments);

            // Stored after the list is built so the next state change compares the comment text
            // against this state's defaults.
            m_currentLifecycleState = newState;
            UpdateStateComboBoxAppearance();
        }

        /// <summary>
        /// Shows the selected state in italics when it is a released state and in the regular style
        /// otherwise, matching how the drop-down draws it.
        /// </summary>
        private void UpdateStateComboBoxAppearance()
        {
            if (m_changeStateComboBoxEdit.SelectedItem is LifecycleState state)
            {
                var style = state.ReleasedState ? FontStyle.Italic : FontStyle.Regular;

                // Changes combo box edit to Italic if item is Released State...
                var fontText = new Font(m_changeStateComboBoxEdit.Font, style);
                    
                m_changeStateComboBoxEdit.Font = fontText;
            }
        }

        private void m_selectNewDefButton_Click(object sender, EventArgs e)
        {
            // Same wait-cursor pattern as the per-row definition button.
            using (var currentCursorChanger = new CurrentCursorChanger(Cursors.WaitCursor))
            {
                m_selectNewDefButton_Click_UsingWaitCursor(sender, e);
            }
        }

        /// <summary>
        /// Applies one definition to all checked entities and resets the comment box for it.
        /// </summary>
        private void m_selectNewDefButton_Click_UsingWaitCursor(object sender, EventArgs e)
        {
            // Returns null when the picker is cancelled, leaving the current definitions
            // untouched.
            LifecycleDefinition newDef = GetAndSelectLifecycleDefinitionForAffectedEntities();
            if (newDef == null)
            {
                return;
            }

            // Must initialize with the states comment if selected state has a comment.
            // this is done called so the UI is reset.
            List<string> comments = null;
            // When the new definition's Id is nonzero, the comment box is seeded with its default
            // state's comments; otherwise it is cleared.
            if (newDef.Id != 0)
            {
                comments = newDef.GetDefaultState().Comments;
            }

            ResetComment(comments);

            // The filter is moved to the new definition so the state combo offers its states;
            // UpdateFilterDefinitionCombo may still clear it if it is not among the affected
            // target definitions.
            m_viewModel.ChangeToDefinitionForAllAffectedEntities(newDef);
            m_currentFilterDef = newDef;

            // update view
            UpdateFilterDefinitionCombo();
            // Restrictions are recomputed for every entity because any of them may have changed
            // definition.
            UpdateRestrictions(m_viewModel.Entities);
            m_relationshipGrid.RefreshAllEntities();
        }

        /// <summary>
        /// Confirms the change: stops early when nothing valid is to change, reports restrictions,
        /// removes restricted entities from the change set, then lets the view model veto closing.
        /// </summary>
        void m_okButton_Click(object sender, EventArgs e)
        {
            // The set excludes checked entities whose restrictions are suppressed, so an
            // all-restricted selection counts as no changes.
            var validAndChosenAndChanged = m_viewModel.ChangeStateInfos.GetValidAndChosenAndChanged();
            
            // checked entities with suppresison are not included
            if (!validAndChosenAndChanged.Any())
            {
                if (NoChangesOnOK)
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
                else
                {
                    NoChangesOnOK = false;
                    Library.ShowMessage(Resource.ChangeStateDialog_NoChangesWarning, ExplorerApp.Application.Title, ButtonConfiguration.Ok);
                }

                return;
            }

            NoChangesOnOK = false;

            // Snapshot of the restriction reasons shown in the restrictions dialog; an empty list
            // skips that dialog entirely.
            var restrictionReasons = new ArrayList(m_restrictionManager.GetRestrictionReasonPairs(false, false));
            var suppressedRestrictionEntityIds = new List<long>();
            var entitiesWithSuppressesMatching = new List<IEntity>();
            var entitiesToBeChangedLessRestricted =
                validAndChosenAndChanged.Select(i => i.Entity).ToList();

            // Records every restricted entity id and collects the changed entities whose iteration
            // id matches a restriction.
            foreach (var restriction in m_restrictionManager.Restrictions)
            {
                suppressedRestrictionEntityIds.Add(restriction.EntityId);

                // find out if the restriction has a suppress defined for it
                var restrictionSuppressedOfValidChecked =
                    validAndChosenAndChanged.Where(c => c.Entity.EntityIterationId == restriction.EntityId);

                if (restrictionSuppressedOfValidChecked != null &&
                    restrictionSuppressedOfValidChecked.Count() > 0)
                {
                    entitiesWithSuppressesMatching.AddRange(
                        restrictionSuppressedOfValidChecked.Select(c => c.Entity));
                }
            }

            // Removes those entities from what ClosingUI receives; e.g. changed entities with ids
            // 10 and 11 and a restriction on 11 leave only entity 10.
            entitiesWithSuppressesMatching.ForEach(r => entitiesToBeChangedLessRestricted.Remove(r));

            // True when at least one checked entity has no restriction, which decides whether the
            // user may proceed past the restrictions dialog.
            var existsNotRestrictedCheckedLatestVersionEntity =
                m_relationshipGrid.CheckedEntities.Exists(
                    ent => !suppressedRestrictionEntityIds.Contains(ent.EntityIterationId));

            // With unrestricted entities the user gets a Yes/No/Cancel warning; without any, only
            // an OK notice, after which the dialog stays open.
            if (restrictionReasons.Count > 0)
            {
                var restrictionsDialog = new RestrictionsDialog(restrictionReasons);
                if (existsNotRestrictedCheckedLatestVersionEntity)
                {
                    restrictionsDialog.Buttons = RestrictionsDialog.ButtonConfiguration.YesNoCancel;
                    restrictionsDialog.Type = RestrictionsDialog.DialogType.Warning;
                }
                else
                {
                    restrictionsDialog.Buttons = RestrictionsDialog.ButtonConfiguration.OKOnly;
                    restrictionsDialog.Type = RestrictionsDialog.DialogType.Default;
                }

                var operationDescription = Resource.ChangeStateCommandContext;
                var restrictionsTitle = Resource.popUpMessage_intransitableObjects;
                var warning = (existsNotRestrictedCheckedLatestVersionEntity)
                    ? Resource.ChangeStateDialog_WarningText
                    : string.Empty;
                var promptText = Resource.RestrictionsDialog_promptText;

                restrictionsDialog.SetMessagesExplicit(operationDescription, restrictionsTitle, warning,
                    promptText);
                var result = restrictionsDialog.ShowDialog();

                // return if: .1 there is a yes or no choice to be made and Cancel or No is selected OR ,2 the user selects OK
                if (!existsNotRestrictedCheckedLatestVersionEntity ||
                    result == DialogResult.Cancel || result == DialogResult.No)
                {
                    restrictionsDialog.Dispose();
                    DialogResult = DialogResult.None;
                    return;
                }
            }

            // allow the helpers to do post processing or block the Dialog's OK if they choose...
            var resultDialogClosing = m_viewModel.ClosingUI(entitiesToBeChangedLessRestricted);

            if (resultDialogClosing != DialogResult.OK)
            {
                DialogResult = resultDialogClosing;
                return;
            }

            DialogResult = DialogResult.OK;
            PerformanceLoggingUtil.LogPerformanceMessage("ChangeStateDialog_OKButtonClicked");
            Close();
        }

        void m_helpButton_Click(object sender, EventArgs e)
        {
            // Opens help for the dialog using the help keyword set in InitializeComponent.
            ShowHelp();
        }

        void m_toolTipController_CustomDraw(object sender, ToolTipControllerCustomDrawEventArgs e)
        {
            // Paints the tooltip background using the cache's graphics and the hint bounds.
            var g = e.Cache.Graphics;
            SetToolTipAppearance(g, e.Bounds);
        }

        /// <summary>
        /// Sizes the hint only when the hovered control is a Button: the width is the measured text
        /// of the select-definition string in the label's font, and the height is 1.25 times the
        /// font height rounded up, e.g. 13 px gives 17.
        /// </summary>
        private void m_toolTipController_CalcSize(object sender, ToolTipControllerCalcSizeEventArgs e)
        {
            var selectedControl = e.SelectedControl;
            if (selectedControl is Button)
            {
                // Sets tool tip controller size for tool tip of Select New Def Button 
                Size stringSize = TextRenderer.MeasureText(SelectNewLifecycleDefinition, m_newStateLabel.Font);
                var widthOffset = stringSize.Width;
                var heightOffset = (int)Math.Ceiling(1.25*m_newStateLabel.Font.Height);
                e.Size = new Size(widthOffset, heightOffset);
            }
        }

        private void m_panel_MouseLeave(object sender, EventArgs e)
        {
            // Hides the explanation hint when the mouse leaves the panel while the state combo is
            // disabled.
            if (!m_changeStateComboBoxEdit.Enabled)
            {
                m_toolTipController.HideHint();
            }
        }

        private void m_panel_MouseHover(object sender, EventArgs e)
        {
            // A disabled combo raises no mouse events, so hovering over the panel that hosts it
            // shows the hint explaining why no state can be chosen.
            if (!m_changeStateComboBoxEdit.Enabled)
            {
                m_toolTipController.ShowHint(Resource.selectNewStateWarning);
            }
        }

        private void m_defFilterComboBoxEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores changes made by code inside a ControlChangingProgrammatically scope, so only
            // user picks reach the handler.
            if (ControlChangingProgrammatically.Contains(m_defFilterComboBoxEdit))
            {
                return;
            }

            OnDefinitionFilterComboSelectionChanged();
        }

        private void m_changeStateComboBoxEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index -1 comes from clearing the combo, which must not apply a state.
            if (m_changeStateComboBoxEdit.SelectedIndex == -1)
            {
                return;
            }

            // Skips selections set by SetAvailableStates, which would otherwise re-apply the
            // common state to every affected entity.
            if (ControlChangingProgrammatically.Contains(m_changeStateComboBoxEdit))
            {
                return;
            }

            using (var currentCursorChanger = new CurrentCursorChanger(Cursors.WaitCursor))
            {
                m_changeStateComboBoxEdit_SelectedIndexChanged_UsingWaitCursor(sender, e);
            }
        }

        /// <summary>
        /// Order matters: controls must exist before the disabler and the editors, ShowingUI runs
        /// before any view model queries, and both cell editors must exist before
        /// InitializeRelationshipGrid attaches them to columns.
        /// </summary>
        private void Initialize(ChangeLifecycleState viewModel)
        {
            InitializeComponent();
            m_viewModel = viewModel;
            InitializeControlDisabler();
            m_viewModel.ShowingUI();
            InitializeLifecycleStateItemComboBox();
            InitializeLifecycleDefinitionItemButton();
            InitializeDefinitionFilterCombo();
            InitializeMessageBar();
            InitializeRelationshipGrid();
        }

        private void InitializeLifecycleStateItemComboBox()
        {
            // Hiding the text editor means a state can only be picked from the list, not typed.
            m_lfStateComboBox = new RepositoryItemComboBox {TextEditStyle = TextEditStyles.HideTextEditor};
            m_lfStateComboBox.QueryPopUp += m_lfStateComboBox_QueryPopUp;
            m_lfStateComboBox.SelectedIndexChanged += m_lfStateComboBox_SelectedIndexChanged;
            // The same draw handler serves the cell editor and the top combo so released states
            // are italic in both lists.
            m_lfStateComboBox.DrawItem += lfStateComboBox_DrawItem;

            m_changeStateComboBoxEdit.DrawItem += lfStateComboBox_DrawItem;
            m_changeStateComboBoxEdit.MouseHover += m_changeStateComboBoxEdit_MouseHover;
            m_changeStateComboBoxEdit.MouseLeave += m_changeStateComboBoxEdit_MouseLeave;
        }

        /// <summary>
        /// Hides tool tip when m_changeStateComboBoxEdit is enabled
        /// </summary>
        private void m_changeStateComboBoxEdit_MouseLeave(object sender, EventArgs e)
        {
            if (!m_changeStateComboBoxEdit.Enabled)
            {
                return;
            }

            m_toolTipController.HideHint();            
        }

        /// <summary>
        /// Shows tool tip for Released State and Obsolete State item inside m_changeStateComboBoxEdit
        /// </summary>
        private void m_changeStateComboBoxEdit_MouseHover(object sender, EventArgs e)
        {
            if (!m_changeStateComboBoxEdit.Enabled)
            {
                return;
            }

            // Only released and obsolete states show an explanatory hint; other states show none.
            if (m_changeStateComboBoxEdit.SelectedItem is LifecycleState state)
            {
                if (state.ReleasedState)
                {
                    m_toolTipController.ShowHint(Resource.InfoReleasedState);
                }
                else if (state.ObsoleteState)
                {
                    m_toolTipController.ShowHint(Resource.InfoObsoleteState);
                }
            }
        }

        /// <summary>
        /// Draws released states in italics and marks them handled; other items keep default
        /// drawing because Handled stays false.
        /// </summary>
        private void lfStateComboBox_DrawItem(object sender, ListBoxDrawItemEventArgs e)
        {
            var state = e.Item as LifecycleState;
            // Only when it is Released State
            if (state.ReleasedState)
            {
                // Gets color of the item being highlighted
                if (e.State == DrawItemState.Selected)
                {
                    e.Cache.FillRectangle(new SolidBrush(ThemeState.FocusedStateSelectionColor),
                        e.Bounds);
                }

                var textColor = e.State != DrawItemState.Selected
                    ? new SolidBrush(e.Appearance.ForeColor)
                    : new SolidBrush(ThemeState.FocusedStateSelectionTextColor);

                // Gets the font value and change it to italic when it is Released State
                var fontText = new Font(e.Appearance.Font, FontStyle.Italic);
                e.Cache.DrawString(e.Item.ToString(), fontText, textColor, e.Bounds, e.Appearance.GetStringFormat());
                e.Handled = true;
            }
        }

        private void InitializeLifecycleDefinitionItemButton()
        {
            // Hiding the text editor leaves only the button, which opens the definition picker.
            m_lfDefinitionButton = new RepositoryItemButtonEdit {TextEditStyle = TextEditStyles.HideTextEditor};
            m_lfDefinitionButton.ButtonClick += m_lfDefinitionButton_ButtonClick;
        }

        private void InitializeDefinitionFilterCombo()
        {
            // Placeholder text shown while no definition is chosen in the filter combo.
            DefinitionComboProperties.NullText = Resource.selectedNewFilterDefinition;
        }

        private void InitializeMessageBar()
        {
            // The message bar reports intransitable objects from the shared restriction manager.
            m_messageBarController = new MessageBarController(PopupMessageBarControl, m_restrictionManager, Resource.popUpMessage_intransitableObjects);
        }

        private void InitializeRelationshipGrid()
        {
            // The view model supplies the gatherer that decides which related entities the grid
            // loads.
            IRelationshipGatherer helper = m_viewModel.CreateRelationshipGatherer();

            RelationshipConfiguration defaultSettngs = new RelationshipConfiguration(RelationshipOptions.AllowEmptyV);
            // Saved relationship options are read from the same category that the options-changed
            // handler writes, with AllowEmptyV as the fallback.
            m_relationshipGrid.SetDefaultSettings(RelationshipOptionsPreferences.Get(
                m_viewModel.RelationshipPreferencesCategoryName,
                defaultSettngs,
                false));

            m_relationshipGrid.EntityCheckStateChanged += m_relationshipGrid_EntityCheckStateChanged;
            m_relationshipGrid.EntityCollectionChanged += m_relationshipGrid_EntityCollectionChanged;
            m_relationshipGrid.UpdateViewStarted += m_relationshipGrid_UpdateViewStarted;
            m_relationshipGrid.UpdateViewCompleted += m_relationshipGrid_UpdateViewCompleted;
            m_relationshipGrid.RelationshipOptionsChangedEvent +=
                m_relationshipGrid_RelationshipOptionsChangedEvent;

            // Renders state cells from the view model and the shared restriction manager in themed
            // mode.
            var lifecycleStateCustomizer = new LifecycleLookAndFeelCustomizer(m_viewModel, m_restrictionManager);
            lifecycleStateCustomizer.IsThemed = true;
            m_relationshipGrid.Context = "CustomizableDialogChangeState";

            var columns = CreateExtraColumns();
            // StartUp runs after all handlers are attached so the events from the initial load are
            // processed by this dialog.
            m_relationshipGrid.StartUp(helper as IEntityRelationshipGatherer, columns,
                lifecycleStateCustomizer);
        }

        private void InitializeControlDisabler()
        {
            // These six controls are disabled and restored together around grid view updates.
            m_controlDisabler = new ControlsEnabledChanger(new Control[]
            {
                m_selectNewDefButton,
                m_okButton,
                m_helpButton,
                m_defFilterComboBoxEdit,
                m_changeStateComboBoxEdit,
                m_commentMultilinedComboBox
            });
        }

        #region Columns Creation

        /// <summary>
        /// Adds the same column instance to the design, folder and list views so each view shows
        /// it.
        /// </summary>
        private void AddColumnToAllViews(RelationshipGridColumns columns, RelationshipGridColumn column)
        {
            columns.DesignViewColumns.Add(column);
            columns.FolderViewColumns.Add(column);
            columns.ListViewColumns.Add(column);
        }

        /// <summary>
        /// Builds the extra columns in order: state, then history for file change state only, then
        /// definition; the cell editors from Initialize are attached here.
        /// </summary>
        private RelationshipGridColumns CreateExtraColumns()
        {
            var columns = new RelationshipGridColumns();

            // Lifecycle states
            var lfStateColumn = new LifecycleStateColumn(m_viewModel);
            lfStateColumn.ColumnEditor = m_lfStateComboBox;

            // Lifecycle definitions
            var lfDefColumn = new LifecycleDefinitionColumn(m_viewModel);
            lfDefColumn.ColumnEditor = m_lfDefinitionButton;

            var historyColumn = new ReadonlyHistoryColumn();

            AddColumnToAllViews(columns, lfStateColumn);

            // only show and add History Column for the Single File Change State dialog
            if (m_viewModel.ChangeStateService() is FileChangeStateService)
            {
                AddColumnToAllViews(columns, historyColumn);
            }

            AddColumnToAllViews(columns, lfDefColumn);

            return columns;
        }

        #endregion

        #region Get/Select LifecycleDefinition

        private LifecycleDefinition SelectLifecycleDefinitionDialog(
            IEnumerable<LifecycleDefinition> lifecycleDefs, LifecycleDefinition defToSelect)
        {
            // Returns the picked definition on OK and null otherwise; the form is disposed either
            // way.
            using (ChangeLifecycleDefinitionForm dlg = new ChangeLifecycleDefinitionForm(lifecycleDefs, defToSelect))
            {
                return (dlg.ShowDialog() == DialogResult.OK) ? dlg.SelectedDefinition : null;
            }
        }

        /// <summary>
        /// Preselects the first checked entity's current definition only if every checked entity
        /// has that same definition under the != comparison; e.g. definitions A, A, B give no
        /// preselection.
        /// </summary>
        private LifecycleDefinition GetAndSelectLifecycleDefinitionForAffectedEntities()
        {
            var entities = m_relationshipGrid.CheckedEntities;

            LifecycleDefinition toSelect = null;
            if (entities.Count > 0)
            {
                toSelect = m_viewModel.GetChangeStateInfo(entities[0]).FromDefinition;
            }

            bool hasSameDef = true;
            if (entities.Count > 1)
            {
                foreach (IEntity entity in entities)
                {
                    if (m_viewModel.GetChangeStateInfo(entity).FromDefinition != toSelect)
                    {
                        hasSameDef = false;
                        break;
                    }
                }
            }

            if (!hasSameDef)
            {
                toSelect = null;
            }

            // Offers only definitions available to all affected entities.
            IEnumerable<LifecycleDefinition> defs = m_viewModel.FindCommonAvailableDefinitionsForAffectedEntities();
            return SelectLifecycleDefinitionDialog(defs, toSelect);
        }

        private LifecycleDefinition GetAndSelectLifecycleDefinition(IEntity entity)
        {
            // Preselects the entity's current definition among the ones available to it.
            var lifecycle = m_viewModel.GetChangeStateInfo(entity).FromDefinition;

            IEnumerable<LifecycleDefinition> defs = m_viewModel.GetAvailableDefinitions(entity);
            return SelectLifecycleDefinitionDialog(defs, lifecycle);
        }

        #endregion

        #region Lifecycle State combobox

        private RepositoryItemComboBox StateComboProperties
        {
            get { return m_changeStateComboBoxEdit.Properties; }
        }

        private ComboBoxItemCollection StateComboItems
        {
            get { return StateComboProperties.Items; }
        }

        private void SetStateComboBoxItems(IEnumerable<LifecycleState> states)
        {
            // Replaces the combo items wholesale so no state from an earlier filter remains.
            StateComboItems.Clear();
            StateComboItems.AddRange(states.ToArray());
        }

        private void UpdateStateComboBox()
        {
            // The scope marks the combo so its SelectedIndexChanged handler ignores the updates
            // made here.
            using (new ControlChangingProgrammatically(m_changeStateComboBoxEdit))
            {
                UpdateStateCombBox_UsingControlChangingProgramatically();
            }
        }

        private void UpdateStateCombBox_UsingControlChangingProgramatically()
        {
            // With no filter definition the state list is empty, which disables the combo.
            IEnumerable<LifecycleState> states = m_currentFilterDef == null
                ? Enumerable.Empty<LifecycleState>()
                : m_viewModel.GetCommonAvailableStatesForAffectedEntities(m_currentFilterDef);

            SetAvailableStates(states);
        }

        /// <summary>
        /// Three outcomes: no states disables the combo with a no-common-states placeholder; a
        /// common target state is selected; otherwise the combo is cleared with a choose-a-state
        /// placeholder in gray.
        /// </summary>
        private void SetAvailableStates(IEnumerable<LifecycleState> states)
        {
            SetStateComboBoxItems(states);

            if (!states.Any())
            {
                m_changeStateComboBoxEdit.EditValue = null;
                StateComboProperties.NullText = Resource.selectNewStateWithoutCommonStates;
                StateComboProperties.Appearance.ForeColor = ThemeState.GrayTextColor;
                m_changeStateComboBoxEdit.Enabled = false;

            }
            else
            {
                // if there are multiple affected entities, check to see if there 
                // is a common tostate and if so, need to show new state
                m_changeStateComboBoxEdit.Enabled = true;
                // Selecting the common target state is only safe inside a programmatic scope,
                // since a user-driven selection would apply it to all affected entities.
                LifecycleState common_tostate =
                    m_viewModel.HasCommonToStateForAllAffectedEntitiesInDefinition(m_currentFilterDef);
                if (common_tostate != null)
                {
                     StateComboProperties.Appearance.ForeColor = ThemeState.WindowTextColor;
                    m_changeStateComboBoxEdit.SelectedItem = common_tostate;
                    UpdateStateComboBoxAppearance();
                }
                else
                {
                    StateComboProperties.Appearance.ForeColor = ThemeState.GrayTextColor;
                    m_changeStateComboBoxEdit.EditValue = null;
                    StateComboProperties.NullText = Resource.selectNewStateWithCommonStates;
                }
            }
        }
        #endregion

        #region Lifecycle Definition Filter combobox

        private RepositoryItemComboBox DefinitionComboProperties
        {
            get { return m_defFilterComboBoxEdit.Properties; }
        }

        private ComboBoxItemCollection DefinitionComboItems
        {
            get { return DefinitionComboProperties.Items; }
        }

        private void SetLifecycleDefinitionComboItems(IEnumerable<LifecycleDefinition> defs)
        {
            DefinitionComboItems.Clear();
            DefinitionComboItems.AddRange(defs.ToArray());
        }

        private void UpdateLifecycleDefinitionComboSelectedItem(IEnumerable<LifecycleDefinition> defs)
        {
            // Wraps the update in a programmatic scope so the filter combo's handler does not
            // treat it as a user pick.
            using (new ControlChangingProgrammatically(m_defFilterComboBoxEdit))
            {
                UpdateLifecycleDefinitionComboSelectedItem_UsingControlChangingProgrammatically(defs);
            }
        }

        /// <summary>
        /// One definition is selected automatically; with several, the current one is kept only if
        /// still listed; with none it is cleared. E.g. defs {A, B} and current C give null and a
        /// gray placeholder.
        /// </summary>
        private void UpdateLifecycleDefinitionComboSelectedItem_UsingControlChangingProgrammatically(IEnumerable<LifecycleDefinition> defs)
        {
            // if there is only one definition it should be
            // selected regardless
            int defCount = defs.Count();
            if (defCount == 1)
            {
                m_currentFilterDef = defs.First();
            }
            else
            {
                // lifecycle definition may be null
                if (m_currentFilterDef != null && defs.Contains(m_currentFilterDef) == false)
                {
                    m_currentFilterDef = null;
                }
            }

            if (m_currentFilterDef == null)
            {
                m_defFilterComboBoxEdit.EditValue = null;
            }
            else
            {
                LifecycleDefinitionComboSelectedItem = m_currentFilterDef;
            }

            DefinitionComboProperties.Appearance.ForeColor = m_currentFilterDef == null ? ThemeState.GrayTextColor : ThemeState.WindowTextColor;

            // The combo is disabled when no definitions exist, and the state combo is refreshed
            // for the possibly new filter.
            m_defFilterComboBoxEdit.Enabled = defCount > 0;
            UpdateStateComboBox();
        }

        private void UpdateNewDefinitionBtn(IEnumerable<LifecycleDefinition> defs)
        {
            // Selecting a new definition only makes sense when there are affected target
            // definitions.
            m_selectNewDefButton.Enabled = defs.Any();
        }

        private void UpdateFilterDefinitionCombo()
        {
            // Items, selection and button state all derive from the definitions the affected
            // entities will move to.
            IEnumerable<LifecycleDefinition> defs = m_viewModel.GetAllAffectedToDefinitions();
            SetLifecycleDefinitionComboItems(defs);
            UpdateLifecycleDefinitionComboSelectedItem(defs);

            UpdateNewDefinitionBtn(defs);
        }

        #endregion

        #region Comment

        /// <summary>
        /// Clears the comment list, shows the first comment as the text or an empty string for null
        /// or empty input, and lists all given comments.
        /// </summary>
        private void ResetComment(IEnumerable<string> comments)
        {
            m_commentMultilinedComboBox.Items.Clear();
            var hasComments = comments != null && comments.Any();
            m_commentMultilinedComboBox.Text = hasComments ? comments.First() : string.Empty;
            if (hasComments)
            {
                m_commentMultilinedComboBox.Items.AddRange(comments.ToArray());
            }
        }

        #endregion

        #region Helper Methods

        private void SetToolTipAppearance(Graphics graphics, Rectangle bound)
        {
            // The outline points start at 0,0 rather than the bounds' location, tracing the hint's
            // edge inside a width-1 by height-1 rectangle.
            using (var pen = new Pen(BoundColorForToolTip))
            {
                // Creates boundary of white rectangle for tool tip    
                graphics.DrawLines(pen, new[]
                {
                    new Point(0, 0),
                    new Point(0, bound.Height - 1),
                    new Point(bound.Width - 1, bound.Height - 1),
                    new Point(bound.Width - 1, 0),
                    new Point(0, 0)
                });
            }

            // Creates white rectangle for tool tip     
            using (Brush brush = new LinearGradientBrush(bound, Color.White,
                       FilledColorForToolTip, LinearGradientMode.Vertical))
            {
                // The gradient fill is inset by one pixel on every side so the outline stays
                // visible.
                graphics.FillRectangle(brush, new Rectangle(1, 1, bound.Width - 2, bound.Height - 2));
            }
        }

        /// <summary>
        /// Picks the first matching reason in order: cloaked, checked-out file, non-latest version,
        /// design visualization file. Returns null with the type unchanged when none match, e.g. a
        /// checked-out entity that is not a FileVersion.
        /// </summary>
        private string GetInvalidMessage(IEntityChangeStateInfo_Const info, ref RestrictionType restrictionType)
        {
            if (info.IsCloaked)
            {
                restrictionType = RestrictionType.SetReadOnly;
                return Resource.ObjectCloakedMessage;
            }

            if (info.IsCheckedOut)
            {
                if (info.Entity is FileVersion fileVersion)
                {
                    restrictionType = RestrictionType.SetUnselectable;
                    return string.Format(Resource.fileCheckedOutMessage, fileVersion.CreateUserName);
                }
            }

            if (info.IsNonTipFileVersion)
            {
                restrictionType = RestrictionType.SetUnselectable;
                return Resource.fileNotLatestMessage;
            }

            if (info.IsDesignVisualizationFile)
            {
                restrictionType = RestrictionType.SetUnselectable;
                return Resource.DesignVisualizationRestriction;
            }

            return null;
        }

        private void UpdateRestrictions(params IEntity[] entities)
        {
            // Lets callers pass one entity or a few without building a collection.
            UpdateRestrictions(entities.AsEnumerable());
        }

        private void UpdateRestrictions(IEnumerable<IEntity> entities)
        {
            // Entities without change-state info or with valid info lose their restriction; others
            // get one with the message and type from GetInvalidMessage, defaulting to
            // unselectable.
            m_restrictionManager.BeginUpdate();
            foreach (var entity in entities)
            {
                var info = m_viewModel.GetChangeStateInfo(entity);
                if (info == null || info.IsValid())
                {
                    m_restrictionManager.RemoveRestriction(entity);
                }
                else
                {
                    RestrictionType restrictionType = RestrictionType.SetUnselectable;
                    string message = GetInvalidMessage(info, ref restrictionType);
                    m_restrictionManager.AddOrUpdateRestriction(entity, message, restrictionType);
                }
            }

            // Bulk restrictions are recomputed inside the same batch so listeners see a single
            // consistent update.
            UpdateBulkRestrictions();

            m_restrictionManager.EndUpdate();
        }

        private void UpdateRestrictionSuppressions(List<long> entityIds, bool suppressed)
        {
            // Returns at once for a null or empty list; otherwise only entities that already have
            // a restriction get the new suppression flag.
            if (entityIds == null || entityIds.Count <= 0)
            {
                return;
            }

            m_restrictionManager.BeginUpdate();
            foreach (var id in entityIds)
            {
                if (m_restrictionManager.ContainsRestriction(id))
                {
                    m_restrictionManager.UpdateSuppression(id, suppressed);
                }
            }

            m_restrictionManager.EndUpdate();
        }

        private LifecycleDefinition LifecycleDefinitionComboSelectedItem
        {
            // Casts the filter combo's selection, whose items are all set from LifecycleDefinition
            // values.
            get { return (LifecycleDefinition)m_defFilterComboBoxEdit.SelectedItem; }
            set { m_defFilterComboBoxEdit.SelectedItem = value; }
        }

        private void OnDefinitionFilterComboSelectionChanged()
        {
            // A user pick becomes the new filter; the text returns to the normal color and the
            // state combo is rebuilt for it.
            m_currentFilterDef = LifecycleDefinitionComboSelectedItem;
            DefinitionComboProperties.Appearance.ForeColor = ThemeState.WindowTextColor;
            UpdateStateComboBox();
        }

        private LifecycleState GetSelectedLifecycleState()
        {
            // Returns the state picked in the top combo, or null when nothing is selected.
            return (LifecycleState)m_changeStateComboBoxEdit.SelectedItem;
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns both tooltip controllers.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls from localized resources inside paired
        /// BeginInit/SuspendLayout and EndInit/ResumeLayout calls, and wires the handlers for the
        /// top combos, the buttons, panel hovering, the tooltips and Load.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ChangeStateDialog));
            groupBox1 = new GroupControl();
            m_relationshipGrid = new FileRelationshipGrid();
            m_changeStateComboBoxEdit = new ComboBoxEdit();
            m_selectNewDefButton = new SimpleButton();
            m_newStateLabel = new LabelControl();
            m_panel = new Panel();
            label2 = new LabelControl();
            m_okButton = new SimpleButton();
            m_cancelButton = new SimpleButton();
            m_helpButton = new SimpleButton();
            m_toolTipController = new ToolTipController(components);
            m_tableLayoutPanel = new TableLayoutPanel();
            panel1 = new Panel();
            m_defFilterComboBoxEdit = new ComboBoxEdit();
            m_commentMultilinedComboBox = new MultilinedComboBox();
            m_gridToolTipController = new ToolTipController(components);
            ((ISupportInitialize)groupBox1).BeginInit();
            groupBox1.SuspendLayout();
            ((ISupportInitialize)m_changeStateComboBoxEdit.Properties).BeginInit();
            m_panel.SuspendLayout();
            m_tableLayoutPanel.SuspendLayout();
            panel1.SuspendLayout();
            ((ISupportInitialize)m_defFilterComboBoxEdit.Properties).BeginInit();
            SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Controls.Add(m_relationshipGrid);
            groupBox1.GroupStyle = GroupStyle.Light;
            groupBox1.Name = "groupBox1";
            m_helpProviderDialog.SetShowHelp(groupBox1, (bool)resources.GetObject("groupBox1.ShowHelp"));
            // 
            // m_relationshipGrid
            // 
            resources.ApplyResources(m_relationshipGrid, "m_relationshipGrid");
            m_relationshipGrid.BindDesignVisualizationFilesToParent = false;
            m_relationshipGrid.IsIncludeAttachmentsOptionEnabled = false;
            m_relationshipGrid.IsIncludeDependentsButtonVisible = true;
            m_relationshipGrid.IsIncludeLibraryFilesSettingEnabled = false;
            m_relationshipGrid.IsIncludeParentsButtonVisible = true;
            m_relationshipGrid.IsIncludeRelatedDocsSettingEnabled = false;
            m_relationshipGrid.IsSettingsButtonVisible = true;
            m_relationshipGrid.IsStatusInfoVisible = true;
            m_relationshipGrid.Name = "m_relationshipGrid";
            m_relationshipGrid.ShowCheckboxes = true;
            m_relationshipGrid.ShowElementsContextMenu = true;
            m_helpProviderDialog.SetShowHelp(m_relationshipGrid, (bool)resources.GetObject("m_relationshipGrid.ShowHelp"));
            m_relationshipGrid.StatusInfo = "";
            m_relationshipGrid.ViewControl = null;
            // 
            // m_changeStateComboBoxEdit
            // 
            resources.ApplyResources(m_changeStateComboBoxEdit, "m_changeStateComboBoxEdit");
            m_changeStateComboBoxEdit.Name = "m_changeStateComboBoxEdit";
            m_changeStateComboBoxEdit.Properties.Appearance.ForeColor = SystemColors.WindowText;
            m_changeStateComboBoxEdit.Properties.Appearance.Options.UseForeColor = true;
            m_changeStateComboBoxEdit.Properties.Buttons.AddRange(new EditorButton[]
            {
                new EditorButton((ButtonPredefines)resources.GetObject("m_changeStateComboBoxEdit.Properties.Buttons"))
            });
            m_changeStateComboBoxEdit.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
            m_helpProviderDialog.SetShowHelp(m_changeStateComboBoxEdit, (bool)resources.GetObject("m_changeStateComboBoxEdit.ShowHelp"));
            m_changeStateComboBoxEdit.SelectedIndexChanged += m_changeStateComboBoxEdit_SelectedIndexChanged;
            // 
            // m_selectNewDefButton
            // 
            resources.ApplyResources(m_selectNewDefButton, "m_selectNewDefButton");
            m_selectNewDefButton.Name = "m_selectNewDefButton";
            m_helpProviderDialog.SetShowHelp(m_selectNewDefButton, (bool)resources.GetObject("m_selectNewDefButton.ShowHelp"));
            m_selectNewDefButton.Click += m_selectNewDefButton_Click;
            // 
            // m_newStateLabel
            // 
            resources.ApplyResources(m_newStateLabel, "m_newStateLabel");
            m_newStateLabel.Name = "m_newStateLabel";
            m_helpProviderDialog.SetShowHelp(m_newStateLabel, (bool)resources.GetObject("m_newStateLabel.ShowHelp"));
            // 
            // m_panel
            // 
            m_panel.Controls.Add(m_changeStateComboBoxEdit);
            resources.ApplyResources(m_panel, "m_panel");
            m_panel.Name = "m_panel";
            m_helpProviderDialog.SetShowHelp(m_panel, (bool)resources.GetObject("m_panel.ShowHelp"));
            m_panel.MouseLeave += m_panel_MouseLeave;
            m_panel.MouseHover += m_panel_MouseHover;
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            m_helpProviderDialog.SetShowHelp(label2, (bool)resources.GetObject("label2.ShowHelp"));
            // 
            // m_okButton
            // 
            resources.ApplyResources(m_okButton, "m_okButton");
            m_okButton.Name = "m_okButton";
            m_helpProviderDialog.SetShowHelp(m_okButton, (bool)resources.GetObject("m_okButton.ShowHelp"));
            m_okButton.Click += m_okButton_Click;
            // 
            // m_cancelButton
            // 
            resources.ApplyResources(m_cancelButton, "m_cancelButton");
            m_cancelButton.DialogResult = DialogResult.Cancel;
            m_cancelButton.Name = "m_cancelButton";
            m_helpProviderDialog.SetShowHelp(m_cancelButton, (bool)resources.GetObject("m_cancelButton.ShowHelp"));
            // 
            // m_helpButton
            // 
            resources.ApplyResources(m_helpButton, "m_helpButton");
            m_helpButton.Name = "m_helpButton";
            m_helpProviderDialog.SetShowHelp(m_helpButton, (bool)resources.GetObject("m_helpButton.ShowHelp"));
            m_helpButton.Click += m_helpButton_Click;
            // 
            // m_toolTipController
            // 
            m_toolTipController.CalcSize += m_toolTipController_CalcSize;
            m_toolTipController.CustomDraw += m_toolTipController_CustomDraw;
            // 
            // m_tableLayoutPanel
            // 
            resources.ApplyResources(m_tableLayoutPanel, "m_tableLayoutPanel");
            m_tableLayoutPanel.Controls.Add(panel1, 0, 0);
            m_tableLayoutPanel.Controls.Add(m_panel, 1, 0);
            m_tableLayoutPanel.Name = "m_tableLayoutPanel";
            m_helpProviderDialog.SetShowHelp(m_tableLayoutPanel, (bool)resources.GetObject("m_tableLayoutPanel.ShowHelp"));
            // 
            // panel1
            // 
            panel1.Controls.Add(m_defFilterComboBoxEdit);
            panel1.Controls.Add(m_selectNewDefButton);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            m_helpProviderDialog.SetShowHelp(panel1, (bool)resources.GetObject("panel1.ShowHelp"));
            // 
            // m_defFilterComboBoxEdit
            // 
            resources.ApplyResources(m_defFilterComboBoxEdit, "m_defFilterComboBoxEdit");
            m_defFilterComboBoxEdit.Name = "m_defFilterComboBoxEdit";
            m_defFilterComboBoxEdit.Properties.Appearance.ForeColor = SystemColors.WindowText;
            m_defFilterComboBoxEdit.Properties.Appearance.Options.UseForeColor = true;
            m_defFilterComboBoxEdit.Properties.Buttons.AddRange(new EditorButton[]
            {
                new EditorButton((ButtonPredefines)resources.GetObject("m_defFilterComboBoxEdit.Properties.Buttons"))
            });
            m_defFilterComboBoxEdit.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
            m_helpProviderDialog.SetShowHelp(m_defFilterComboBoxEdit, (bool)resources.GetObject("m_defFilterComboBoxEdit.ShowHelp"));
            m_defFilterComboBoxEdit.SelectedIndexChanged += m_defFilterComboBoxEdit_SelectedIndexChanged;
            // 
            // m_commentMultilinedComboBox
            // 
            resources.ApplyResources(m_commentMultilinedComboBox, "m_commentMultilinedComboBox");
            m_commentMultilinedComboBox.Name = "m_commentMultilinedComboBox";
            m_commentMultilinedComboBox.SelectedIndex = -1;
            m_helpProviderDialog.SetShowHelp(m_commentMultilinedComboBox, (bool)resources.GetObject("m_commentMultilinedComboBox.ShowHelp"));
            // 
            // ChangeStateDialog
            // 
            AcceptButton = m_okButton;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = m_cancelButton;
            Controls.Add(m_tableLayoutPanel);
            Controls.Add(m_helpButton);
            Controls.Add(m_cancelButton);
            Controls.Add(m_okButton);
            Controls.Add(m_commentMultilinedComboBox);
            Controls.Add(label2);
            Controls.Add(m_newStateLabel);
            Controls.Add(groupBox1);
            FormBorderStyle = FormBorderStyle.Sizable;
            m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            HelpKeyword = "ID_CHANGE_STATE";
            m_helpProviderDialog.SetHelpNavigator(this, (HelpNavigator)resources.GetObject("$this.HelpNavigator"));
            Name = "ChangeStateDialog";
            PersistLocation = true;
            m_helpProviderDialog.SetShowHelp(this, (bool)resources.GetObject("$this.ShowHelp"));
            Load += ChangeStateDialog_Load;
            ((ISupportInitialize)groupBox1).EndInit();
            groupBox1.ResumeLayout(false);
            ((ISupportInitialize)m_changeStateComboBoxEdit.Properties).EndInit();
            m_panel.ResumeLayout(false);
            m_tableLayoutPanel.ResumeLayout(false);
            panel1.ResumeLayout(false);
            ((ISupportInitialize)m_defFilterComboBoxEdit.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
