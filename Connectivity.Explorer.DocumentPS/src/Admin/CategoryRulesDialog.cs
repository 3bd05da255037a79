/*
 * Edits the ordered category assignment rules of one entity class at a time, held in a single
 * CategoryRules model that is reloaded when the class changes. Selecting a class loads that
 * class's rules and property definitions, binds the grid to the model's CategoryRuleSets and shows
 * the focused rule's conditions in the AdvancedConditionBuilder. Toolbar commands change the
 * model, then call RefreshGridControlDataSource, which rebinds the grid and sets the Apply button
 * from IsDirty. A change of focused row refills the condition builder and resets which commands
 * are enabled. Condition edits are written back to the focused rule. Apply and OK send the rules,
 * with the tracked default category, through UpdateRules.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Autodesk.DataManagement.Client.Framework.Forms.Internal;
using Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Application.VaultBase;
using Connectivity.ClientShared.Doc.Presentation.API;
using Connectivity.ClientShared.Doc.Presentation.API.Utils;
using Connectivity.Common;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.DocumentPS.Admin.ViewModel;
using Connectivity.Explorer.Foundation;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using DevExpress.Utils.Drawing;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Customization;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using EntityClass = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass;
using PropertyDefinition = Connectivity.Request.Foundation.Currency.PropertyDefinition;
using SkinUtils = Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;

namespace Connectivity.Explorer.DocumentPS.Admin
{
  /// <summary>
  /// Dialog that edits the ordered category rules for one entity class at a time. The last row of
  /// CategoryRuleSets is always the fixed default rule: it cannot be moved, copied or deleted, and
  /// its conditions cannot be edited.
  /// </summary>
  public class CategoryRulesDialog : XtraExplorerDialog
  {
    /// <summary>
    /// Rebuilt on each class selection from the server's property definitions, leaving out
    /// attachments. It converts stored conditions to search conditions in PopulateCondition and
    /// converts them back in the ConditionsChanged handler. It is null until the first selection
    /// loads.
    /// </summary>
    private PropertyProvider m_provider;

    //track the changes for default category. when we cancel the changes, don't want to save the default category changes
    private EntityCategory m_updatedDefaultCategory;

    /// <summary>
    /// Owns the bar manager and tooltip, which Dispose releases through it.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.SplitContainer m_splitContainer;
    private DevExpress.XtraBars.BarManager m_barManager;
    private DevExpress.XtraBars.Bar m_bar;
    private DevExpress.XtraBars.BarButtonItem m_newBarButtonItem;
    private DevExpress.XtraBars.BarDockControl barDockControlTop;
    private DevExpress.XtraBars.BarDockControl barDockControlBottom;
    private DevExpress.XtraBars.BarDockControl barDockControlLeft;
    private DevExpress.XtraBars.BarDockControl barDockControlRight;
    private DevExpress.XtraBars.BarButtonItem m_copyBarButtonItem;
    private DevExpress.XtraBars.BarButtonItem m_editBarButtonItem;
    private DevExpress.XtraBars.BarButtonItem m_deleteBarButtonItem;
    private DevExpress.XtraBars.BarButtonItem m_moveUpBarButtonItem;
    private DevExpress.XtraBars.BarButtonItem m_moveDownBarButtonItem;
    private DevExpress.XtraBars.BarButtonItem m_separatorBarButtonItem;
    private DevExpress.XtraEditors.SimpleButton m_helpButton;
    private DevExpress.XtraEditors.SimpleButton m_cancelButton;
    private DevExpress.XtraEditors.SimpleButton m_okButton;
    private DevExpress.XtraEditors.SimpleButton m_applyButton;
    private System.Windows.Forms.ToolTip m_toolTip;
    /// <summary>
    /// Its EditValue is an EntityClassCategoryFilter. Every change of that value reloads the whole
    /// dialog for the new class.
    /// </summary>
    private DevExpress.XtraBars.BarEditItem m_entityClassBarItem;
    private DevExpress.XtraEditors.Repository.RepositoryItemComboBox m_entityClassRepositoryItem;
    private DevExpress.XtraBars.BarEditItem barEditItem1;
    private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
    private DevExpress.XtraBars.BarButtonItem barButtonItem1;
    private DevExpress.XtraGrid.GridControl m_gridControl;
    /// <summary>
    /// Row handles are used directly as indexes into CategoryRuleSets. This works because
    /// InitializeComponent turns off sorting, filtering, grouping and column moving on this view.
    /// </summary>
    private DevExpress.XtraGrid.Views.Grid.GridView m_gridView;
    private DevExpress.XtraGrid.Columns.GridColumn m_ruleGridColumn;
    private DevExpress.XtraGrid.Columns.GridColumn m_glyphGridColumn;
    private DevExpress.XtraGrid.Columns.GridColumn m_categoryGridColumn;
    private DevExpress.XtraEditors.GroupControl groupBox1;
    private Connectivity.Explorer.Framework.AdvancedConditionBuilder m_advancedConditionBuilder;
    private DevExpress.XtraEditors.CheckEdit m_applyCheckBox;

    /// <summary>
    /// One instance serves every entity class. InitializeRulesData replaces its contents, and it
    /// carries IsDirty and ApplyToNewEntity between the handlers.
    /// </summary>
    private CategoryRules m_ruleViewModel = new CategoryRules();

    /// <summary>
    /// Init runs after InitializeComponent because it fills controls created there. Selecting the
    /// initial entity class in Init fires EditValueChanged, which loads the rules.
    /// </summary>
    public CategoryRulesDialog()
    {
      this.InitializeComponent();
      this.Init();
      // The theme is applied after Init, so it also covers the glyphs and items added there.
      WinFormsTheme.Instance.ApplyThemeToForm(this);
      this.BarManager = this.m_barManager;
    }

    private void m_newBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
    {
      // The rule set is created before the dialog opens but is inserted only on OK, so Cancel
      // leaves the list unchanged.
      CategoryRuleSet ruleSet = this.m_ruleViewModel.CreateNewCategoryRuleSet(CommandName.New);
      using (var dialog = new EditCategoryRuleDialog(this.m_ruleViewModel, ruleSet, CommandName.New))
      {
        if (dialog.ShowDialog() == DialogResult.OK)
        {
          // Example: with two custom rules and the default, the insert makes four rows, so Count -
          // 2 = 2 is the new rule's row and row 3 stays the default.
          this.m_ruleViewModel.InsertNewRule(ruleSet);
          this.RefreshGridControlDataSource();
          // Focuses the row just above the default rule, where the new rule is expected. If the
          // handle was already that value, FocusedRowChanged does not fire, so the conditions are
          // populated explicitly on the next line.
          this.m_gridView.FocusedRowHandle = this.m_ruleViewModel.CategoryRuleSets.Count - 2;
          this.PopulateCondition(this.m_ruleViewModel.GetCategoryRuleSetByIndex(this.m_gridView.FocusedRowHandle));
          // Called after focus is set, so the move-down button is disabled for the new rule on the
          // row above the default.
          this.ResetControlEnablement();
        }
      }
    }

    private void m_copyBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
    {
      // Copy is disabled on the default row, so the source is always a custom rule.
      CategoryRuleSet sourceRuleSet = this.m_ruleViewModel.GetCategoryRuleSetByIndex(this.m_gridView.FocusedRowHandle);
      CategoryRuleSet ruleSet = this.m_ruleViewModel.CreateNewCategoryRuleSet(CommandName.Copy, sourceRuleSet);
      using (var dialog = new EditCategoryRuleDialog(this.m_ruleViewModel, ruleSet, CommandName.Copy))
      {
        if (dialog.ShowDialog() == DialogResult.OK)
        {
          // The copy is inserted after its source, so focus moves down one row and lands on it.
          this.m_ruleViewModel.InsertCopiedRule(ruleSet, this.m_gridView.FocusedRowHandle);
          this.RefreshGridControlDataSource();
          // Example: copying the rule on row 1 inserts the copy at row 2, and focus goes from 1 to
          // 2. The handle always changes here, so FocusedRowChanged refreshes the conditions and
          // buttons.
          this.m_gridView.FocusedRowHandle = this.m_gridView.FocusedRowHandle + 1;
        }
      }
    }
    private void m_gridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
    {
      //the row was deleted. don't draw it
      if (e.RowHandle < 0 || e.RowHandle >= this.m_ruleViewModel.CategoryRuleSets.Count)
      {
        return;
      }
      // The default rule's name is drawn in bold.
      if ((e.RowHandle == this.m_ruleViewModel.CategoryRuleSets.Count - 1) && (e.Column.FieldName == "RuleName"))
      {
        e.Appearance.Font = FontUtils.CreateDerivativeFont(e.Appearance.Font, FontStyle.Bold);
      }
      // Rules whose category is disabled are drawn gray and italic in every column. Like the guard
      // above, this reads the model by row handle.
      if (!this.m_ruleViewModel.GetCategoryRuleSetByIndex(e.RowHandle).CategoryEnabled)
      {
        // Gray text is skipped when the cell background is InactiveCaption; italics still apply.
        if (e.Appearance.BackColor != System.Drawing.SystemColors.InactiveCaption)
        {
          e.Appearance.ForeColor = SkinUtils.ThemeState.GrayTextColor;
        }
        e.Appearance.Font = FontUtils.CreateDerivativeFont(e.Appearance.Font, FontStyle.Italic);
      }
    }

    private void m_gridView_CustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e)
    {
      // The glyph column header shows a swatch image instead of a caption. If drawing throws,
      // Handled stays false and the grid draws the header normally.
      if ((e.Column != null) && (e.Column == m_glyphGridColumn))
      {
        try
        {
          Image colorSwatchImage = SkinUtils.ImageResources.GetImage(SkinUtils.ImageResources.ImageIds16.AddSwatch);
          // The caption is cleared so the background that DrawObject paints carries no text under
          // the swatch image drawn over it.
          e.Column.Caption = String.Empty;
          e.Painter.DrawObject(e.Info);
          FrameworkUtils.DrawCenteredImage(e.Graphics, e.Bounds, colorSwatchImage, false);
          e.Handled = true;
        }
        catch (Exception)
        {
          e.Handled = false;
        }
      }
    }

    private void m_gridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
    {
      // Handles outside the list are ignored, so the model is never indexed out of range.
      if (e.FocusedRowHandle < 0 || e.FocusedRowHandle >= this.m_ruleViewModel.CategoryRuleSets.Count)
      {
        return;
      }
      this.PopulateCondition(this.m_ruleViewModel.GetCategoryRuleSetByIndex(e.FocusedRowHandle));
      this.ResetControlEnablement();
    }

    private void m_editBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
    {
      // Unlike New and Copy, the focused rule set itself is passed to the dialog, and nothing is
      // inserted afterwards.
      CategoryRuleSet ruleSet = this.m_ruleViewModel.GetCategoryRuleSetByIndex(this.m_gridView.FocusedRowHandle);
      using (var dialog = new EditCategoryRuleDialog(this.m_ruleViewModel, ruleSet, CommandName.Edit))
      {
        if (dialog.ShowDialog() == DialogResult.OK)
        {
          // Editing the default rule to a different category moves the IsDefault flag to that
          // category. This changes only the tracked copy, which is passed to UpdateRules on Apply
          // or OK.
          if ((this.m_gridView.FocusedRowHandle == this.m_ruleViewModel.CategoryRuleSets.Count - 1)
            && ruleSet.CategoryId != this.m_updatedDefaultCategory.ID)
          {
            // Example: the default rule pointed at category A and is edited to B. A loses
            // IsDefault, the tracked field becomes B, and B gains IsDefault.
            this.m_updatedDefaultCategory.IsDefault = false;
            this.m_updatedDefaultCategory = this.m_ruleViewModel.GetEntityCategoryById(ruleSet.CategoryId);
            this.m_updatedDefaultCategory.IsDefault = true;
          }
          // OK marks the rules dirty whether or not any value changed.
          this.m_ruleViewModel.IsDirty = true;
          this.RefreshGridControlDataSource();
        }
      }
    }

    /// <summary>
    /// After the delete, the same handle points at the rule that followed, or at the default rule,
    /// so the conditions are repopulated from it.
    /// </summary>
    private void m_deleteBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
    {
      CategoryRuleSet ruleSet = this.m_ruleViewModel.GetCategoryRuleSetByIndex(this.m_gridView.FocusedRowHandle);
      // The confirmation text includes the rule's name.
      DialogResult dialogResult = Library.ShowMessage(String.Format(Resource.AssignmentRule_DeleteRuleWarning, ruleSet.RuleName),
        Resource.AssignmentRule_DeleteRuleTitle, ButtonConfiguration.YesNo);
      if (dialogResult == DialogResult.Yes)
      {
        // Delete is disabled on the default row, so the handle here is never the last. Example:
        // deleting row 1 of four leaves three, and handle 1 then holds the former row 2.
        this.m_ruleViewModel.DeleteRule(this.m_gridView.FocusedRowHandle);
        this.RefreshGridControlDataSource();
        this.PopulateCondition(this.m_ruleViewModel.GetCategoryRuleSetByIndex(this.m_gridView.FocusedRowHandle));
        this.ResetControlEnablement();
      }
    }

    private void m_moveUpBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
    {
      // Move up is enabled only from row 1 up to the row above the default, so the model always
      // receives a handle with a row above it that can be swapped.
      this.m_ruleViewModel.MoveUpRule(this.m_gridView.FocusedRowHandle);
      this.RefreshGridControlDataSource();
      // Focus follows the moved rule to its new position.
      this.m_gridView.MovePrev();
    }

    private void m_moveDownBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
    {
      // Example: the rule on row 1 of four swaps with row 2. MoveNext then moves focus to row 2,
      // and FocusedRowChanged refreshes the conditions and buttons.
      this.m_ruleViewModel.MoveDownRule(this.m_gridView.FocusedRowHandle);
      this.RefreshGridControlDataSource();
      this.m_gridView.MoveNext();
    }

    /// <summary>
    /// This handler is also called directly by the entity-class changing handler when the user
    /// chooses to save before switching. On that path an error 303 also closes the dialog.
    /// </summary>
    private void m_applyButton_Click(object sender, EventArgs e)
    {
      try
      {
        // The checkbox counts only when it is visible. For other entity classes the value is
        // always false.
        this.m_ruleViewModel.ApplyToNewEntity = this.m_applyCheckBox.Visible ? this.m_applyCheckBox.Checked : false;
        // The tracked default category is passed so that a default moved by Edit is sent with the
        // rules.
        this.m_ruleViewModel.UpdateRules(this.m_updatedDefaultCategory);
      }
      catch (VaultServiceErrorException ex)
      {
        Library.ShowError(ex, null);
        // For error 303 the dialog closes. For any other error it stays open with the local edits
        // kept.
        if (ex.ErrorCode == 303)
        {
          this.Close();
        }
      }
      // These lines also run after a failed update. The tracked default category is reset to the
      // model's original value either way.
      this.RefreshGridControlDataSource();
      this.m_updatedDefaultCategory = this.m_ruleViewModel.OriginalDefaultCategory;
    }

    /// <summary>
    /// The OK button sets no DialogResult, so the dialog closes only through the Close calls below.
    /// Cancel has DialogResult.Cancel and no handler, so it closes without calling UpdateRules.
    /// </summary>
    private void m_okButton_Click(object sender, EventArgs e)
    {
      // When nothing is dirty, OK closes without calling the server. A failed update other than
      // 303 keeps the dialog open.
      if (this.m_ruleViewModel.IsDirty)
      {
        this.m_ruleViewModel.ApplyToNewEntity = this.m_applyCheckBox.Visible ? this.m_applyCheckBox.Checked : false;
        try
        {
          // Close runs only if UpdateRules returns without throwing.
          this.m_ruleViewModel.UpdateRules(this.m_updatedDefaultCategory);
          this.Close();
        }
        catch (VaultServiceErrorException ex)
        {
          Library.ShowError(ex, null);
          if (ex.ErrorCode == 303)
          {
            this.Close();
          }
        }
      }
      else
      {
        this.Close();
      }
    }

    private void m_helpButton_Click(object sender, EventArgs e)
    {
      this.ShowHelp();
    }

    private void m_splitContainer_SplitterMoved(object sender, SplitterEventArgs e)
    {
      // The left pane is capped at 350 pixels wide.
      if (this.m_splitContainer.SplitterDistance > 350)
      {
        this.m_splitContainer.SplitterDistance = 350;
      }
    }

    private void m_girdControl_ProcessGridKey(object sender, KeyEventArgs e)
    {
      // The grid's UseTabKey is off, so Tab and Shift+Tab move focus out of the grid. Any open
      // editor is closed first so its value is committed.
      if (e.KeyCode == Keys.Tab)
      {
        var gridControl = sender as DevExpress.XtraGrid.GridControl;
        var view = gridControl.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
        if (e.Modifiers == Keys.None || e.Modifiers == Keys.Shift)
        {
          if (view.IsEditing)
            view.CloseEditor();
          SelectNextControl(gridControl, (e.Modifiers == Keys.None), true, true, true);
          e.Handled = true;
        }
      }
    }

    private void m_applyCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      // Guards against the checkbox being set from the model, as EditValueChanged does. Without
      // it, loading an entity class would mark the rules dirty.
      if (this.m_ruleViewModel.ApplyToNewEntity == this.m_applyCheckBox.Checked)
      {
        return;
      }
      this.m_ruleViewModel.ApplyToNewEntity = this.m_applyCheckBox.Checked;
      this.m_ruleViewModel.IsDirty = true;
      this.RefreshGridControlDataSource();
    }

    private void m_advancedConditionBuilder_ConditionsChanged(object sender, EventArgs e)
    {
      // The sender is the condition builder, because this handler is attached only to
      // m_advancedConditionBuilder.
      var searchCriterias = (sender as AdvancedConditionBuilder).AdvancedSearchCriteria;

      // The builder always edits the focused rule. PopulateCondition disables it on the default
      // row, so the default rule's conditions are never written here.
      this.m_ruleViewModel.GetCategoryRuleSetByIndex(this.m_gridView.FocusedRowHandle).RuleSet.Conditions =
        CategoryUtils.ConvertToConditonList(this.m_provider, searchCriterias);
      this.m_ruleViewModel.IsDirty = true;
      this.RefreshGridControlDataSource();

    }

    private void OnCreateCustomizationForm(object sender, CreateCustomizationFormEventArgs e)
    {
      var barManager = sender as BarManager;
      // Supplies ToolBarCustomizationForm in place of the bar manager's own form. It gets a clone
      // of the active localizer's customization strings and the controller's active look and feel.
      e.CustomizationForm = new ToolBarCustomizationForm(DevExpress.XtraBars.Localization.BarLocalizer.Active.Customization.Clone(), barManager.GetController().LookAndFeel.ActiveLookAndFeel);
    }

    private void Init()
    {
      // The selector cannot be cleared, so EditValue always holds an EntityClassCategoryFilter,
      // which the EditValueChanged handler casts and dereferences.
      this.m_entityClassRepositoryItem.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
      var entityClassCategories = FoundationRequestWrapper.GetEntityClassesThatSupportCategories();
      // Each class that supports categories becomes one selector entry, labeled with the same
      // rules filter text.
      entityClassCategories.ForEach((eclass) =>
        this.m_entityClassRepositoryItem.Items.Add(new EntityClassCategoryFilter(eclass, Resource.EntityClassRulesFilter)));

      EntityClass selectedEntityClass;
      // Without a stored selection, the first class is used. The list must then hold at least one
      // entry.
      if (!CommonApp.Instance.TryGetProperty<EntityClass>("SelectedEntityClass", out selectedEntityClass))
      {
        selectedEntityClass = entityClassCategories[0];
      }
      // A stored class is wrapped in a new filter object here, separate from the entries added to
      // the list above.
      this.m_entityClassBarItem.EditValue = new EntityClassCategoryFilter(selectedEntityClass, Resource.EntityClassRulesFilter);
      // The changing handler is attached after the initial value is set, so the initial selection
      // never triggers the unsaved-changes prompt.
      this.m_entityClassRepositoryItem.EditValueChanging += entityClassRepositoryItem_EditValueChanging;
      // Runs after the assignment above has loaded and shown the first class's rules.
      // ConditionsChanged is subscribed only inside it, so that first population happens before
      // the handler is attached.
      this.IntiConditionControl();

      // The glyph column shows the CategoryColor value through an image combo from the shared
      // category image list.
      var repositoryItemImageComboBox = CategoryImageList.Instance().CreateRepositoryItem();
      this.m_gridControl.RepositoryItems.Add(repositoryItemImageComboBox);

      this.m_glyphGridColumn.ColumnEdit = repositoryItemImageComboBox;
      this.m_glyphGridColumn.OptionsColumn.ShowCaption = false;

      this.m_newBarButtonItem.Glyph = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.New);
      this.m_copyBarButtonItem.Glyph = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Copy);
      this.m_deleteBarButtonItem.Glyph = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Delete);
      this.m_editBarButtonItem.Glyph = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.Edit);
      this.m_moveUpBarButtonItem.Glyph = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.ArrowUp);
      this.m_moveDownBarButtonItem.Glyph = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.ArrowDown);
      // With only one entity class there is nothing to choose, so the selector is hidden.
      if (this.m_entityClassRepositoryItem.Items.Count <= 1)
        this.m_entityClassBarItem.Visibility = BarItemVisibility.Never;
    }

    private void IntiConditionControl()
    {
      this.m_advancedConditionBuilder.DuplicateConditionErrorMessage = Resource.DuplicateConditionErrorMessage;
      // Overrides the -1 set in InitializeComponent.
      this.m_advancedConditionBuilder.MaxNumberOfTextChars = 256;

      // The first insert at index 2 needs the text list to hold at least two entries, because
      // IList.Insert rejects an index greater than Count.
      var stringComparers = this.m_advancedConditionBuilder.GetSearchComparerList(ConditionType.Text);
      // The indexes 2 to 5 assume that each earlier insert succeeded. A comparer that is already
      // present is skipped, which shifts where the later ones land.
      this.InsertConditionToControl(stringComparers, 2,
        SearchType.ValueIsEmpty);
      this.InsertConditionToControl(stringComparers, 3,
        SearchType.ValueIsNotEmpty);
      this.InsertConditionToControl(stringComparers, 4,
        SearchType.ValueIsUnset);
      this.InsertConditionToControl(stringComparers, 5,
        SearchType.ValueIsNotUnset);
      // The NotContainAnyOf and NotContainAllOf comparers are taken off text properties. Removing
      // one that is absent does nothing.
      this.RemoveConditionFromControl(stringComparers, SearchType.NotContainAnyOf);
      this.RemoveConditionFromControl(stringComparers, SearchType.NotContainAllOf);

      var numericComparers = this.m_advancedConditionBuilder.GetSearchComparerList(ConditionType.Numeric);
      // Numeric properties lose the ordering comparers and the IsUnset, IsEmpty and IsNotEmpty
      // checks.
      this.RemoveConditionFromControl(numericComparers, SearchType.Less);
      this.RemoveConditionFromControl(numericComparers, SearchType.LessOrEqual);
      this.RemoveConditionFromControl(numericComparers, SearchType.Greater);
      this.RemoveConditionFromControl(numericComparers, SearchType.GreaterOrEqual);
      this.RemoveConditionFromControl(numericComparers, SearchType.IsUnset);
      this.RemoveConditionFromControl(numericComparers, SearchType.IsEmpty);
      this.RemoveConditionFromControl(numericComparers, SearchType.IsNotEmpty);

      var dateTimeComparers = this.m_advancedConditionBuilder.GetSearchComparerList(ConditionType.DateTime);
      // Date properties get no comparers at all.
      dateTimeComparers.Clear();

      this.m_advancedConditionBuilder.ConditionsChanged += new EventHandler(this.m_advancedConditionBuilder_ConditionsChanged);
      // Sets the initial button state for the row focused by the first load.
      this.ResetControlEnablement();
    }

    private void entityClassRepositoryItem_EditValueChanging(object sender, ChangingEventArgs e)
    {
      // When there are unsaved edits, Yes saves them first. Either way the pending change is
      // cancelled and the value is set directly, so the switch always happens. Answering No
      // discards the edits, because EditValueChanged reloads the rules.
      if (this.m_ruleViewModel.IsDirty)
      {
        DialogResult dialogResult = Library.ShowMessage(Resource.rulesEntityClassChangingPrompt, 
          this.Text, ButtonConfiguration.YesNo); ;
        if (dialogResult == DialogResult.Yes)
        {
          // The outcome of the update is not checked. The switch below goes ahead in every case.
          this.m_applyButton_Click(this, EventArgs.Empty);
        }
        e.Cancel = true;
        this.m_entityClassBarItem.EditValue = e.NewValue;
      }
    }

    private void m_entityClassBarItem_EditValueChanged(object sender, EventArgs e)
    {
      var selectedEntityClassCategory = this.m_entityClassBarItem.EditValue as
        EntityClassCategoryFilter;
      // The rules are reloaded before the provider and grid are rebound, so everything below reads
      // the new class's data.
      this.m_ruleViewModel.InitializeRulesData(selectedEntityClassCategory.EntityClass);
      // The provider is built fresh, so no definitions from the previous class carry over.
      this.m_provider = new PropertyProvider(typeof(FileExplorerObject));
      // Property definitions are requested for the selected class's Id.
      var getPropDefs = new Request.Foundation.Requests.GetPropertyDefinitions(
        ConnectionManager.Instance.Connection, selectedEntityClassCategory.EntityClass.Id);
      // Inactive property definitions are included too. Attachment properties are left out of the
      // condition choices.
      getPropDefs.FilterByActive = false;
      RequestRuntimeManager.Instance.RequestExecutor.Execute(getPropDefs);
      // The result is read right after Execute returns, which assumes the request has finished by
      // then.
      foreach (PropertyDefinition propDef in getPropDefs.Result.Values)
      {
        if (propDef.DataType != PropertyDefinition.EDataType.ATTACHMENT)
        {
          this.m_provider.Definitions.Add(propDef);
        }
      }
      this.m_advancedConditionBuilder.Provider = this.m_provider;

      // CategoryRuleSets is bound only after InitializeRulesData, so the grid shows the new
      // class's list.
      this.m_gridControl.DataSource = this.m_ruleViewModel.CategoryRuleSets;
      this.m_gridControl.ShowOnlyPredefinedDetails = true;
      // These field names bind the three columns to the CategoryRuleSet properties of the same
      // names.
      this.m_ruleGridColumn.FieldName = "RuleName";
      this.m_categoryGridColumn.FieldName = "CategoryName";
      this.m_glyphGridColumn.FieldName = "CategoryColor";
      this.m_glyphGridColumn.Caption = String.Empty;
      // The CheckedChanged guard sees the model's value here, so this assignment does not mark the
      // rules dirty.
      this.m_applyCheckBox.Checked = this.m_ruleViewModel.ApplyToNewEntity;
      // Apply starts disabled. RefreshGridControlDataSource then sets it from IsDirty.
      this.m_applyButton.Enabled = false;
      // Resetting the tracked default drops any default change still pending from the previously
      // selected class.
      this.m_updatedDefaultCategory = this.m_ruleViewModel.OriginalDefaultCategory;
      this.RefreshGridControlDataSource();
      // PopulateCondition and ResetControlEnablement read the grid's focused handle after the
      // rebind.
      this.PopulateCondition(this.m_ruleViewModel.GetCategoryRuleSetByIndex(this.m_gridView.FocusedRowHandle));
      this.ResetControlEnablement();
      // The apply-to-new checkbox is shown only for the FILE and CUSTENT classes.
      this.m_applyCheckBox.Visible = (selectedEntityClassCategory.EntityClass.Id == "FILE" ||
        selectedEntityClassCategory.EntityClass.Id == "CUSTENT");
      // Stored under the same key that Init reads, so the next time the dialog opens it shows this
      // class.
      CommonApp.Instance.SetProperty<EntityClass>("SelectedEntityClass", selectedEntityClassCategory.EntityClass);
    }

    /// <summary>
    /// A null list is skipped. The same comparer is looked up twice, once for the contains check
    /// and once for the insert.
    /// </summary>
    private void InsertConditionToControl(IList<SearchComparer> comparers, int index, SearchType searchType)
    {
      // The contains check prevents duplicate comparers when the same entry is inserted twice.
      if (comparers != null && !comparers.Contains(SearchParametersBase.AvailableComparisons.Find(searchType)))
      {
        comparers.Insert(index, SearchParametersBase.AvailableComparisons.Find(searchType));
      }
    }

    private void RemoveConditionFromControl(IList<SearchComparer> comparers, SearchType searchType)
    {
      // The comparer is removed only if present, so a repeat call or an absent entry does nothing.
      if (comparers != null && comparers.Contains(SearchParametersBase.AvailableComparisons.Find(searchType)))
      {
        comparers.Remove(SearchParametersBase.AvailableComparisons.Find(searchType));
      }
    }

    /// <summary>
    /// Whether this is the default row is decided from the grid's focused handle, not from the
    /// argument. On that row cateRuleSet is not read at all.
    /// </summary>
    private void PopulateCondition(CategoryRuleSet cateRuleSet)
    {
      // Existing criteria are cleared first, so AddCriteria replaces what was shown. On the
      // default row it receives an empty array.
      this.m_advancedConditionBuilder.ResetCriteria();
      var criterias = new List<SearchCondition>();
      // On the default row the builder is disabled and left empty.
      if (this.m_gridView.FocusedRowHandle == this.m_ruleViewModel.CategoryRuleSets.Count - 1)
      {
        this.m_advancedConditionBuilder.Enabled = false;
      }
      else
      {
        this.m_advancedConditionBuilder.Enabled = true;
        if (cateRuleSet.RuleSet.Conditions != null)
        {
          foreach (var condition in cateRuleSet.RuleSet.Conditions)
          {
            // Conditions that ToSearchCondition cannot convert, returning null, are dropped from
            // the display without notice.
            SearchCondition sc = CategoryUtils.ToSearchCondition(this.m_provider, condition);
            if (sc != null)
            {
              criterias.Add(sc);
            }
          }
        }
      }
      this.m_advancedConditionBuilder.AddCriteria(criterias.ToArray());
    }

    private void RefreshGridControlDataSource()
    {
      // Rebinds inside a data update so the grid rereads the list after in-place changes. The
      // Apply button follows IsDirty after every change.
      this.m_gridView.BeginDataUpdate();
      this.m_gridControl.DataSource = this.m_ruleViewModel.CategoryRuleSets;
      this.m_gridView.EndDataUpdate();
      this.m_applyButton.Enabled = this.m_ruleViewModel.IsDirty;
    }

    /// <summary>
    /// Example with four rows: row 0 has move up off and move down on, row 2 has move up on and
    /// move down off, and row 3 has move, delete and copy all off. With only the default row, every
    /// one of them is off.
    /// </summary>
    private void ResetControlEnablement()
    {
      // Move up is disabled on the first row, and on the default row, which never moves.
      if (this.m_gridView.FocusedRowHandle == 0 || this.m_gridView.FocusedRowHandle == this.m_gridView.DataRowCount - 1)
      {
        this.m_moveUpBarButtonItem.Enabled = false;
      }
      else
      {
        this.m_moveUpBarButtonItem.Enabled = true;
      }

      // Move down is disabled on the default row and on the row just above it, so no rule can be
      // swapped below the default.
      if ((this.m_gridView.FocusedRowHandle == this.m_gridView.DataRowCount - 1)
      || (this.m_gridView.FocusedRowHandle == this.m_gridView.DataRowCount - 2))
      {
        this.m_moveDownBarButtonItem.Enabled = false;
      }
      else
      {
        this.m_moveDownBarButtonItem.Enabled = true;
      }

      if (this.m_gridView.FocusedRowHandle == this.m_gridView.DataRowCount - 1)
      {
        this.m_deleteBarButtonItem.Enabled = false;
        this.m_copyBarButtonItem.Enabled = false;
      }
      else
      {
        this.m_deleteBarButtonItem.Enabled = true;
        this.m_copyBarButtonItem.Enabled = true;
      }
      // The builder also recalculates its own buttons after the grid's commands.
      this.m_advancedConditionBuilder.ResetControlEnablement();
    }

    protected override void Dispose(bool disposing)
    {
      // Only the container's components are released here. Controls added to the form are left to
      // the base class.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer-built layout. For this dialog it matters that the grid view turns off sorting,
    /// filtering, grouping, column moving and the Tab key. OK is the accept button, and Cancel
    /// returns DialogResult.Cancel without any handler.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CategoryRulesDialog));
      this.m_splitContainer = new System.Windows.Forms.SplitContainer();
      this.m_gridControl = new DevExpress.XtraGrid.GridControl();
      this.m_gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.m_ruleGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
      this.m_glyphGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
      this.m_categoryGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
      this.m_applyCheckBox = new DevExpress.XtraEditors.CheckEdit();
      this.m_helpButton = new DevExpress.XtraEditors.SimpleButton();
      this.m_cancelButton = new DevExpress.XtraEditors.SimpleButton();
      this.groupBox1 = new DevExpress.XtraEditors.GroupControl();
      this.m_advancedConditionBuilder = new Connectivity.Explorer.Framework.AdvancedConditionBuilder();
      this.m_okButton = new DevExpress.XtraEditors.SimpleButton();
      this.m_applyButton = new DevExpress.XtraEditors.SimpleButton();
      this.m_barManager = new DevExpress.XtraBars.BarManager(this.components);
      this.m_bar = new DevExpress.XtraBars.Bar();
      this.m_entityClassBarItem = new DevExpress.XtraBars.BarEditItem();
      this.m_entityClassRepositoryItem = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
      this.m_newBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
      this.m_copyBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
      this.m_editBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
      this.m_deleteBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
      this.m_moveUpBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
      this.m_moveDownBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
      this.m_separatorBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
      this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
      this.barEditItem1 = new DevExpress.XtraBars.BarEditItem();
      this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
      this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
      this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).BeginInit();
      this.m_splitContainer.Panel1.SuspendLayout();
      this.m_splitContainer.Panel2.SuspendLayout();
      this.m_splitContainer.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.m_gridControl)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_applyCheckBox.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
      this.groupBox1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.m_barManager)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_entityClassRepositoryItem)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
      this.SuspendLayout();
      // 
      // m_splitContainer
      // 
      resources.ApplyResources(this.m_splitContainer, "m_splitContainer");
      this.m_splitContainer.Name = "m_splitContainer";
      // 
      // m_splitContainer.Panel1
      // 
      this.m_splitContainer.Panel1.Controls.Add(this.m_gridControl);
      resources.ApplyResources(this.m_splitContainer.Panel1, "m_splitContainer.Panel1");
      this.m_helpProviderDialog.SetShowHelp(this.m_splitContainer.Panel1, ((bool)(resources.GetObject("m_splitContainer.Panel1.ShowHelp"))));
      // 
      // m_splitContainer.Panel2
      // 
      this.m_splitContainer.Panel2.Controls.Add(this.m_applyCheckBox);
      this.m_splitContainer.Panel2.Controls.Add(this.m_helpButton);
      this.m_splitContainer.Panel2.Controls.Add(this.m_cancelButton);
      this.m_splitContainer.Panel2.Controls.Add(this.groupBox1);
      this.m_splitContainer.Panel2.Controls.Add(this.m_okButton);
      this.m_splitContainer.Panel2.Controls.Add(this.m_applyButton);
      this.m_helpProviderDialog.SetShowHelp(this.m_splitContainer.Panel2, ((bool)(resources.GetObject("m_splitContainer.Panel2.ShowHelp"))));
      this.m_helpProviderDialog.SetShowHelp(this.m_splitContainer, ((bool)(resources.GetObject("m_splitContainer.ShowHelp"))));
      this.m_splitContainer.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.m_splitContainer_SplitterMoved);
      // 
      // m_gridControl
      // 
      resources.ApplyResources(this.m_gridControl, "m_gridControl");
      this.m_gridControl.MainView = this.m_gridView;
      this.m_gridControl.Name = "m_gridControl";
      this.m_helpProviderDialog.SetShowHelp(this.m_gridControl, ((bool)(resources.GetObject("m_gridControl.ShowHelp"))));
      this.m_gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridView});
      // 
      // m_gridView
      // 
      this.m_gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_ruleGridColumn,
            this.m_glyphGridColumn,
            this.m_categoryGridColumn});
      this.m_gridView.GridControl = this.m_gridControl;
      this.m_gridView.Name = "m_gridView";
      this.m_gridView.OptionsCustomization.AllowColumnMoving = false;
      this.m_gridView.OptionsCustomization.AllowFilter = false;
      this.m_gridView.OptionsCustomization.AllowGroup = false;
      this.m_gridView.OptionsCustomization.AllowSort = false;
      this.m_gridView.OptionsMenu.EnableColumnMenu = false;
      this.m_gridView.OptionsNavigation.UseTabKey = false;
      this.m_gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
      this.m_gridView.OptionsView.ShowGroupPanel = false;
      this.m_gridView.CustomDrawColumnHeader += new DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventHandler(this.m_gridView_CustomDrawColumnHeader);
      this.m_gridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.m_gridView_CustomDrawCell);
      this.m_gridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.m_gridView_FocusedRowChanged);
      // 
      // m_ruleGridColumn
      // 
      resources.ApplyResources(this.m_ruleGridColumn, "m_ruleGridColumn");
      this.m_ruleGridColumn.Name = "m_ruleGridColumn";
      this.m_ruleGridColumn.OptionsColumn.AllowEdit = false;
      this.m_ruleGridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
      // 
      // m_glyphGridColumn
      // 
      this.m_glyphGridColumn.Name = "m_glyphGridColumn";
      this.m_glyphGridColumn.OptionsColumn.AllowEdit = false;
      this.m_glyphGridColumn.OptionsColumn.AllowSize = false;
      this.m_glyphGridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
      this.m_glyphGridColumn.OptionsColumn.FixedWidth = true;
      resources.ApplyResources(this.m_glyphGridColumn, "m_glyphGridColumn");
      // 
      // m_categoryGridColumn
      // 
      resources.ApplyResources(this.m_categoryGridColumn, "m_categoryGridColumn");
      this.m_categoryGridColumn.Name = "m_categoryGridColumn";
      this.m_categoryGridColumn.OptionsColumn.AllowEdit = false;
      this.m_categoryGridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
      // 
      // m_applyCheckBox
      // 
      resources.ApplyResources(this.m_applyCheckBox, "m_applyCheckBox");
      this.m_applyCheckBox.Name = "m_applyCheckBox";
      this.m_applyCheckBox.Properties.AutoWidth = true;
      this.m_applyCheckBox.Properties.Caption = resources.GetString("m_applyCheckBox.Properties.Caption");
      this.m_helpProviderDialog.SetShowHelp(this.m_applyCheckBox, ((bool)(resources.GetObject("m_applyCheckBox.ShowHelp"))));
      this.m_applyCheckBox.CheckedChanged += new System.EventHandler(this.m_applyCheckBox_CheckedChanged);
      // 
      // m_helpButton
      // 
      resources.ApplyResources(this.m_helpButton, "m_helpButton");
      this.m_helpButton.Name = "m_helpButton";
      this.m_helpButton.Click += new System.EventHandler(this.m_helpButton_Click);
      // 
      // m_cancelButton
      // 
      resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
      this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.m_cancelButton.Name = "m_cancelButton";
      // 
      // groupBox1
      // 
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.Controls.Add(this.m_advancedConditionBuilder);
      this.groupBox1.GroupStyle = DevExpress.Utils.GroupStyle.Light;
      this.groupBox1.Name = "groupBox1";
      // 
      // m_advancedConditionBuilder
      // 
      this.m_advancedConditionBuilder.AllowParameterizedSearches = false;
      resources.ApplyResources(this.m_advancedConditionBuilder, "m_advancedConditionBuilder");
      this.m_advancedConditionBuilder.Caption = null;
      this.m_advancedConditionBuilder.MaxNumberOfTextChars = -1;
      this.m_advancedConditionBuilder.Name = "m_advancedConditionBuilder";
      this.m_advancedConditionBuilder.Provider = null;
      this.m_advancedConditionBuilder.SearchForLabel = Resource.DeleteCommand_DeleteMessage_2;
      this.m_helpProviderDialog.SetShowHelp(this.m_advancedConditionBuilder, ((bool)(resources.GetObject("m_advancedConditionBuilder.ShowHelp"))));
      // 
      // m_okButton
      // 
      resources.ApplyResources(this.m_okButton, "m_okButton");
      this.m_okButton.Name = "m_okButton";
      this.m_okButton.Click += new System.EventHandler(this.m_okButton_Click);
      // 
      // m_applyButton
      // 
      resources.ApplyResources(this.m_applyButton, "m_applyButton");
      this.m_applyButton.Name = "m_applyButton";
      this.m_applyButton.Tag = Resource.DeleteCommand_DeleteMessage_2;
      this.m_applyButton.Click += new System.EventHandler(this.m_applyButton_Click);
      // 
      // m_barManager
      // 
      this.m_barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.m_bar});
      this.m_barManager.DockControls.Add(this.barDockControlTop);
      this.m_barManager.DockControls.Add(this.barDockControlBottom);
      this.m_barManager.DockControls.Add(this.barDockControlLeft);
      this.m_barManager.DockControls.Add(this.barDockControlRight);
      this.m_barManager.Form = this;
      this.m_barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.m_newBarButtonItem,
            this.m_copyBarButtonItem,
            this.m_editBarButtonItem,
            this.m_deleteBarButtonItem,
            this.m_moveUpBarButtonItem,
            this.m_moveDownBarButtonItem,
            this.m_separatorBarButtonItem,
            this.m_entityClassBarItem,
            this.barEditItem1,
            this.barButtonItem1});
      this.m_barManager.MaxItemId = 11;
      this.m_barManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_entityClassRepositoryItem,
            this.repositoryItemTextEdit1});
      this.m_barManager.CreateCustomizationForm += new DevExpress.XtraBars.CreateCustomizationFormEventHandler(this.OnCreateCustomizationForm);
      // 
      // m_bar
      // 
      this.m_bar.BarName = "AssignmentRuleBar";
      this.m_bar.DockCol = 0;
      this.m_bar.DockRow = 0;
      this.m_bar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
      this.m_bar.FloatLocation = new System.Drawing.Point(97, 136);
      this.m_bar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(((DevExpress.XtraBars.BarLinkUserDefines)((DevExpress.XtraBars.BarLinkUserDefines.PaintStyle | DevExpress.XtraBars.BarLinkUserDefines.Width))), this.m_entityClassBarItem, Resource.DeleteCommand_DeleteMessage_2, false, true, true, 150, null, DevExpress.XtraBars.BarItemPaintStyle.Standard),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.m_newBarButtonItem, Resource.DeleteCommand_DeleteMessage_2, true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.m_copyBarButtonItem, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.m_editBarButtonItem, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.m_deleteBarButtonItem, Resource.DeleteCommand_DeleteMessage_2, true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.m_moveUpBarButtonItem, Resource.DeleteCommand_DeleteMessage_2, true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.m_moveDownBarButtonItem, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_separatorBarButtonItem, true)});
      this.m_bar.OptionsBar.AllowQuickCustomization = false;
      this.m_bar.OptionsBar.DisableClose = true;
      this.m_bar.OptionsBar.DisableCustomization = true;
      this.m_bar.OptionsBar.DrawDragBorder = false;
      this.m_bar.OptionsBar.MultiLine = true;
      this.m_bar.OptionsBar.UseWholeRow = true;
      resources.ApplyResources(this.m_bar, "m_bar");
      // 
      // m_entityClassBarItem
      // 
      this.m_entityClassBarItem.Edit = this.m_entityClassRepositoryItem;
      this.m_entityClassBarItem.Id = 8;
      this.m_entityClassBarItem.Name = "m_entityClassBarItem";
      resources.ApplyResources(this.m_entityClassBarItem, "m_entityClassBarItem");
      this.m_entityClassBarItem.EditValueChanged += new System.EventHandler(this.m_entityClassBarItem_EditValueChanged);
      // 
      // m_entityClassRepositoryItem
      // 
      this.m_entityClassRepositoryItem.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_entityClassRepositoryItem.Buttons"))))});
      this.m_entityClassRepositoryItem.Name = "m_entityClassRepositoryItem";
      this.m_entityClassRepositoryItem.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      // 
      // m_newBarButtonItem
      // 
      resources.ApplyResources(this.m_newBarButtonItem, "m_newBarButtonItem");
      this.m_newBarButtonItem.Id = 0;
      this.m_newBarButtonItem.Name = "m_newBarButtonItem";
      this.m_newBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.m_newBarButtonItem_ItemClick);
      // 
      // m_copyBarButtonItem
      // 
      resources.ApplyResources(this.m_copyBarButtonItem, "m_copyBarButtonItem");
      this.m_copyBarButtonItem.Id = 1;
      this.m_copyBarButtonItem.Name = "m_copyBarButtonItem";
      this.m_copyBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.m_copyBarButtonItem_ItemClick);
      // 
      // m_editBarButtonItem
      // 
      resources.ApplyResources(this.m_editBarButtonItem, "m_editBarButtonItem");
      this.m_editBarButtonItem.Id = 2;
      this.m_editBarButtonItem.Name = "m_editBarButtonItem";
      this.m_editBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.m_editBarButtonItem_ItemClick);
      // 
      // m_deleteBarButtonItem
      // 
      resources.ApplyResources(this.m_deleteBarButtonItem, "m_deleteBarButtonItem");
      this.m_deleteBarButtonItem.Id = 3;
      this.m_deleteBarButtonItem.Name = "m_deleteBarButtonItem";
      this.m_deleteBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.m_deleteBarButtonItem_ItemClick);
      // 
      // m_moveUpBarButtonItem
      // 
      resources.ApplyResources(this.m_moveUpBarButtonItem, "m_moveUpBarButtonItem");
      this.m_moveUpBarButtonItem.Id = 4;
      this.m_moveUpBarButtonItem.Name = "m_moveUpBarButtonItem";
      this.m_moveUpBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.m_moveUpBarButtonItem_ItemClick);
      // 
      // m_moveDownBarButtonItem
      // 
      resources.ApplyResources(this.m_moveDownBarButtonItem, "m_moveDownBarButtonItem");
      this.m_moveDownBarButtonItem.Id = 5;
      this.m_moveDownBarButtonItem.Name = "m_moveDownBarButtonItem";
      this.m_moveDownBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.m_moveDownBarButtonItem_ItemClick);
      // 
      // m_separatorBarButtonItem
      // 
      this.m_separatorBarButtonItem.Enabled = false;
      this.m_separatorBarButtonItem.Id = 6;
      this.m_separatorBarButtonItem.Name = "m_separatorBarButtonItem";
      // 
      // barDockControlTop
      // 
      this.barDockControlTop.CausesValidation = false;
      resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
      this.barDockControlTop.Manager = this.m_barManager;
      // 
      // barDockControlBottom
      // 
      this.barDockControlBottom.CausesValidation = false;
      resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
      this.barDockControlBottom.Manager = this.m_barManager;
      this.m_helpProviderDialog.SetShowHelp(this.barDockControlBottom, ((bool)(resources.GetObject("barDockControlBottom.ShowHelp"))));
      // 
      // barDockControlLeft
      // 
      this.barDockControlLeft.CausesValidation = false;
      resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
      this.barDockControlLeft.Manager = this.m_barManager;
      this.m_helpProviderDialog.SetShowHelp(this.barDockControlLeft, ((bool)(resources.GetObject("barDockControlLeft.ShowHelp"))));
      // 
      // barDockControlRight
      // 
      this.barDockControlRight.CausesValidation = false;
      resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
      this.barDockControlRight.Manager = this.m_barManager;
      this.m_helpProviderDialog.SetShowHelp(this.barDockControlRight, ((bool)(resources.GetObject("barDockControlRight.ShowHelp"))));
      // 
      // barEditItem1
      // 
      resources.ApplyResources(this.barEditItem1, "barEditItem1");
      this.barEditItem1.Edit = this.repositoryItemTextEdit1;
      this.barEditItem1.Id = 9;
      this.barEditItem1.Name = "barEditItem1";
      // 
      // repositoryItemTextEdit1
      // 
      resources.ApplyResources(this.repositoryItemTextEdit1, "repositoryItemTextEdit1");
      this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
      // 
      // barButtonItem1
      // 
      this.barButtonItem1.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources(this.barButtonItem1, "barButtonItem1");
      this.barButtonItem1.Id = 10;
      this.barButtonItem1.Name = "barButtonItem1";
      // 
      // CategoryRulesDialog
      // 
      this.AcceptButton = this.m_okButton;
      this.Appearance.Options.UseFont = true;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.m_cancelButton;
      this.Controls.Add(this.m_splitContainer);
      this.Controls.Add(this.barDockControlLeft);
      this.Controls.Add(this.barDockControlRight);
      this.Controls.Add(this.barDockControlBottom);
      this.Controls.Add(this.barDockControlTop);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
      this.HelpKeyword = "ID_category_assignmentRules.htm";
      this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
      this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
      this.Name = "CategoryRulesDialog";
      this.PersistLocation = true;
      this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
      this.m_splitContainer.Panel1.ResumeLayout(false);
      this.m_splitContainer.Panel2.ResumeLayout(false);
      this.m_splitContainer.Panel2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).EndInit();
      this.m_splitContainer.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.m_gridControl)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_applyCheckBox.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
      this.groupBox1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.m_barManager)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_entityClassRepositoryItem)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
