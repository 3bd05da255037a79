#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SkinUtils = Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;

using Connectivity.Common;
using Connectivity.Common.Vault;
using Connectivity.Explorer.DocumentPS.Properties;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Autodesk.DataManagement.Client.Framework.Forms;

#endregion

namespace Connectivity.Explorer.DocumentPS
{
    /// <summary>
    /// Add\Remove property values.
    /// </summary>
    public partial class AddPropertyDialog : XtraExplorerDialog
    {
        #region class PropertyDefinitionAction

        /// <summary>
        /// Implement data model for add\remove property propertiesActionGridControl row.
        /// </summary>
        public class PropertyDefinitionAction
        {
            /// <summary>
            /// The member variable keeps the property definition's reference.
            /// </summary>
            private PropertyDefinition m_propDef;

            /// <summary>
            /// The member variable keeps the property action string's reference.
            /// </summary>
            private string m_action;

            /// <summary>
            /// This constructor saves the properties to member variables.
            /// </summary>
            /// <param name="propDef"></param>
            /// <param name="action"></param>
            public PropertyDefinitionAction(PropertyDefinition propDef, string action)
            {
                m_propDef = propDef;
                m_action = action;
            }

            /// <summary>
            /// Parameterless constructor.
            /// </summary>
            public PropertyDefinitionAction()
            {

            }

            /// <summary>
            /// Returns the property from this model.
            /// </summary>
            public PropertyDefinition Property
            {
                get { return m_propDef; }
            }

            /// <summary>
            /// Returns display name of the property definition.
            /// </summary>
            public string PropertyName
            {
                // Bound to the m_columnProperty column through its field name "PropertyName". That
                // column is read-only and sorted ascending.
                get { return m_propDef.DisplayName; }
            }

            /// <summary>
            /// Returns or sets the action.
            /// </summary>
            public string Action
            {
                get { return m_action; }
                // The grid sets this to the text of the combo box item the user picks.
                set { m_action = value; }
            }
        }

        #endregion

        /// <summary>
        /// This member variable keeps all available properties reference.
        /// </summary>
        private List<PropertyDefinition> m_allUDPList;
        private List<PropertyDefinition> m_cantDeletePropDefs;

        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox m_actionEditor = new RepositoryItemComboBox();

        /// <summary>
        /// Parameter constructor.
        /// </summary>
        public AddPropertyDialog(List<PropertyDefinition> allPropDefs, List<PropertyDefinition> cantDeletePropDefs)
        {
            // Both lists are kept by reference, and the grid is filled from them only when the
            // form loads.
            m_allUDPList = allPropDefs;
            m_cantDeletePropDefs = cantDeletePropDefs;

            InitializeComponent();
        }

        /// <summary>
        /// Attached to Load event. Loads file's available property definitions to property list.
        /// </summary>
        private void AddPropertyDialog_Load(object sender, EventArgs e)
        {
            // Initialize grid.
            InitializeGrid();

            // After control initial load, time to adjust the display here. - must be the last line, other wise theme softs don't work for the controls.
            SkinUtils.WinFormsTheme.Instance.ApplyThemeToForm(this);
        }

        private void helpButton_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// Attached to ShownEditor event.  
        /// Recreate the combo box item for the focused row.
        /// </summary>
        private void propertiesActionGridView_ShownEditor(object sender, EventArgs e)
        {
            // One repository combo box serves every Action cell, so its items are rebuilt each
            // time an editor opens to fit that row.
            ComboBoxEdit editor = propertiesActionGridView.ActiveEditor as ComboBoxEdit;
            editor.Properties.Items.Clear();
            // The empty item lets the user clear a chosen action back to no change.
            editor.Properties.Items.Add(string.Empty);
            editor.Properties.Items.Add(Resource.AddPropertyDialog_ActionEnum_Add);

            bool showDeleteResult = true;
            PropertyDefinitionAction focusedRowObject = propertiesActionGridView.GetRow(propertiesActionGridView.FocusedRowHandle) as PropertyDefinitionAction;
            // Protected properties are found with List.Contains. When no row object is focused,
            // Remove is still offered.
            if (focusedRowObject != null && m_cantDeletePropDefs.Contains(focusedRowObject.Property))
            {
                showDeleteResult = false;
            }
            if (showDeleteResult)
            {
                editor.Properties.Items.Add(Resource.AddPropertyDialog_ActionEnum_Remove);
            }
        }

        /// <summary>
        /// Initialize grid with property definition list.
        /// </summary>
        private void InitializeGrid()
        {
            List<PropertyDefinitionAction> propDefActionList = new List<PropertyDefinitionAction>();
            foreach (PropertyDefinition propDef in m_allUDPList)
            {
                // Every row starts with an empty action, meaning no change, so an untouched dialog
                // returns two empty lists.
                PropertyDefinitionAction propDefAction = new PropertyDefinitionAction(propDef, string.Empty);
                propDefActionList.Add(propDefAction);
            }
            // The data source must stay a List of PropertyDefinitionAction, because
            // GetPropertyDefinitionsListByActionString casts it back to that type.
            this.propertiesActionGridControl.DataSource = propDefActionList;
        }

        /// <summary>
        /// Get property definitions by an action string.
        /// </summary>
        private List<PropertyDefinition> GetPropertyDefinitionsListByActionString(string inActionString)
        {
            List<PropertyDefinition> propDefList = new List<PropertyDefinition>();
            // The grid sorts only its view, so results follow the order of the list given to the
            // constructor, not the displayed order.
            List<PropertyDefinitionAction> propDefActionList = propertiesActionGridControl.DataSource as List<PropertyDefinitionAction>;
            foreach (PropertyDefinitionAction propDef in propDefActionList)
            {
                // Actions are matched by their resource text, so the stored value must be exactly
                // the item string the combo box wrote. Rows left at the empty string match neither
                // Add nor Remove.
                if (propDef.Action.Equals(inActionString))
                {
                    propDefList.Add(propDef.Property);
                }
            }
            return propDefList;
        }

        /// <summary>
        /// Get property definitions which action is to add.
        /// </summary>
        public List<PropertyDefinition> AddPropertyDefinitionsList
        {
            // Computed again from the grid rows on every read, so read it after the dialog closes
            // with OK.
            get { return GetPropertyDefinitionsListByActionString(Resource.AddPropertyDialog_ActionEnum_Add); }
        }

        /// <summary>
        /// Get property definitions which action is to remove.
        /// </summary>
        public List<PropertyDefinition> RemovePropertyDefinitionsList
        {
            get { return GetPropertyDefinitionsListByActionString(Resource.AddPropertyDialog_ActionEnum_Remove); }
        }

        /// <summary>
        /// Customize grid column display text.
        /// </summary>
        private void propertiesActionGridView_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column.FieldName == "Property")
            {
                PropertyDefinitionAction row = this.propertiesActionGridView.GetRow(e.ListSourceRowIndex) as PropertyDefinitionAction;
                if (row != null)
                {
                    e.DisplayText = row.Property.DisplayName;
                }
            }
        }
    }
}
