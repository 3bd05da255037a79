/*
 * Builds the right-click menu for the parameter grid from the chosen category, the selected facet
 * sets and the parameter filter settings passed in at construction. CreateItems clears and
 * rebuilds the items. The enabled state of each show or hide item comes from asking the view model
 * about every selected facet set at build time. Each show or hide action applies the same view
 * model call to every selected facet set. Select All and Clear run handlers supplied by the owner,
 * and Restore acts only after the user confirms with Yes.
 */
using System;
using System.Collections.Generic;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.Vault.EdmAddIn.Revit.Objects.FamilySearch;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;
using Autodesk.Vault.EdmAddIn.Revit.Resources;
using Autodesk.Vault.EdmAddIn.Revit.ViewModels.Options;

namespace Autodesk.Vault.EdmAddIn.Revit.Views.Options
{
    internal class ParameterSelectionMenu : GridViewMenu
    {
        /// <summary>
        /// Together these fields hold the context that every enable check and action passes to the
        /// view model.
        /// </summary>
        private FSCategory _selectedCategory;
        private List<FSFacetSet> _selectedFacetSets;
        private ViewModel _optionsViewModel;
        private ParameterFilterSettings _settings;

        /// <summary>
        /// Supplied by the grid's owner, so Select All and Clear run its code rather than this
        /// menu's.
        /// </summary>
        private EventHandler _selectAllParametersHandler;
        private EventHandler _clearAllParametersHandler;

        public ParameterSelectionMenu(GridView view, ViewModel optionsViewModel, ParameterFilterSettings settings, FSCategory selectedCategory, List<FSFacetSet> selectedFacetSets, EventHandler selectAllParametersHandler, EventHandler clearAllParametersHandler) : base(view)
        {
            _optionsViewModel = optionsViewModel;
            _settings = settings;
            _selectedCategory = selectedCategory;
            _selectedFacetSets = selectedFacetSets;

            _selectAllParametersHandler = selectAllParametersHandler;
            _clearAllParametersHandler = clearAllParametersHandler;
        }

        protected override void CreateItems()
        {
            // Clearing first keeps repeated builds from adding duplicate items.
            Items.Clear();

            // A "Select All" and "Clear" options
            DXMenuItem menuItem;
            menuItem = new DXMenuItem(Resources.Resources.SelectAllParametersMenuOption, new EventHandler(_selectAllParametersHandler.Invoke));
            menuItem.Enabled = true;
            Items.Add(menuItem);
            menuItem = new DXMenuItem(Resources.Resources.ClearAllParametersMenuOption, new EventHandler(_clearAllParametersHandler.Invoke));
            menuItem.Enabled = true;
            Items.Add(menuItem);

            // Show/Hide Parameter menu options
            menuItem = new DXMenuItem(Resources.Resources.ShowParameterMenuOption, new EventHandler(ShowParameter));
            // Show is enabled when any selected set is not shown in the category, and Hide when
            // any is shown. Example: with two sets, one shown and one not, both items are enabled;
            // with no sets selected, both loops return false and both items are disabled.
            menuItem.Enabled = EnableShowParameter();
            // BeginGroup puts a separator above this item, splitting the menu into sections.
            menuItem.BeginGroup = true;
            Items.Add(menuItem);

            menuItem = new DXMenuItem(Resources.Resources.HideParameterMenuOption, new EventHandler(HideParameter));
            menuItem.Enabled = EnableHideParameter();
            Items.Add(menuItem);

            // Global Show/Hide Parameter menu options
            menuItem = new DXMenuItem(Resources.Resources.GlobalShowParameterMenuOption, new EventHandler(ShowParameterInAllCategories));
            // The global items ask the view model about each set across all categories instead of
            // the selected one.
            menuItem.Enabled = EnableShowParameterGlobally();
            menuItem.BeginGroup = true;
            Items.Add(menuItem);

            menuItem = new DXMenuItem(Resources.Resources.GlobalHideParameterMenuOption, new EventHandler(HideParameterInAllCategories));
            menuItem.Enabled = EnableHideParameterGlobally();
            Items.Add(menuItem);

            // Restore Parameters menu option
            menuItem = new DXMenuItem(Resources.Resources.RestoreParametersMenuOption, new EventHandler(RestoreAllParameters));
            menuItem.Enabled = true;
            menuItem.BeginGroup = true;
            Items.Add(menuItem);
        }

        public bool EnableShowParameter()
        {
            foreach (FSFacetSet facetSet in _selectedFacetSets)
            {
                if (! _optionsViewModel.IsParameterShown(_settings, _selectedCategory, facetSet))
                {
                    return true;
                }
            }
            return false;
        }


        public bool EnableHideParameter()
        {
            foreach (FSFacetSet facetSet in _selectedFacetSets)
            {
                if (_optionsViewModel.IsParameterShown(_settings, _selectedCategory, facetSet))
                {
                    return true;
                }
            }
            return false;
        }

        public bool EnableShowParameterGlobally()
        {
            foreach (FSFacetSet facetSet in _selectedFacetSets)
            {
                if (!_optionsViewModel.IsParameterShownGlobally(_settings, facetSet))
                {
                    return true;
                }
            }
            return false;
        }

        public bool EnableHideParameterGlobally()
        {
            foreach (FSFacetSet facetSet in _selectedFacetSets)
            {
                // Enabled when any selected set is not already reported as hidden globally by the
                // view model.
                if (!_optionsViewModel.IsParameterHiddenGlobally(_settings, facetSet, true))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The view model call is made for every selected set, whatever its current state.
        /// </summary>
        private void ShowParameter(object sender, EventArgs e)
        {
            foreach (FSFacetSet facetSet in _selectedFacetSets)
            {
                _optionsViewModel.ShowParameter(_settings, _selectedCategory, facetSet);
            }
        }

        private void HideParameter(object sender, EventArgs e)
        {
            foreach (FSFacetSet facetSet in _selectedFacetSets)
            {
                _optionsViewModel.HideParameter(_settings, _selectedCategory, facetSet);
            }
        }

        private void ShowParameterInAllCategories(object sender, EventArgs e)
        {
            foreach (FSFacetSet facetSet in _selectedFacetSets)
            {
                _optionsViewModel.ShowParameterGlobally(_settings, facetSet);
            }
        }

        private void HideParameterInAllCategories(object sender, EventArgs e)
        {
            foreach (FSFacetSet facetSet in _selectedFacetSets)
            {
                _optionsViewModel.HideParameterGlobally(_settings, facetSet);
            }
        }

        private void RestoreAllParameters(object sender, EventArgs e)
        {
            // Only a Yes answer restores the settings; No leaves them as they are.
            if (System.Windows.Forms.DialogResult.Yes == Autodesk.DataManagement.Client.Framework.Forms.Library.ShowMessage(
                Resources.Resources.RestoreParametersPromptMessage, 
                Resources.Resources.RestoreParametersPromptTitle, 
                Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.YesNo))
            {
                _optionsViewModel.RestoreAllParameterFilterSettings(_settings);
            }
        }
    }
}
