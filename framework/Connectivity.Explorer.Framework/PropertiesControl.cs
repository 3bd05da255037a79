using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Request.Foundation.Currency;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// The user-defined properties grid of the item and change-order screens: one row a property
    /// (its name and value) of the given definitions. An edited value is checked by the owner
    /// (ValidateProperty) and then reported (PropertyValueEdited); the grid then is dirty.
    /// </summary>
    public class PropertiesControl : UserControl
    {
        private readonly GridControl m_grid;
        private readonly GridView m_view;
        private readonly BindingList<PropertyRow> m_rows = new BindingList<PropertyRow>();
        private IList m_propertyItems;
        private IList m_propertyDefinitions;

        public PropertiesControl()
        {
            m_view = new GridView();
            m_view.Columns.AddVisible("Name", "Name");
            m_view.Columns.AddVisible("Value", "Value");
            m_grid = new GridControl { Dock = DockStyle.Fill, MainView = m_view, DataSource = m_rows };
            m_view.CellValueChanged += View_CellValueChanged;
            Controls.Add(m_grid);
        }

        /// <summary> Raised for a property to check, with ValidatePropertyEventArgs; an invalid value is taken back. </summary>
        public event EventHandler ValidateProperty;

        /// <summary> Raised with PropertyValueEditedEventArgs once an edited value has passed the check. </summary>
        public event EventHandler PropertyValueEdited;

        public bool IsDirty { get; set; }

        public bool ReadOnly { get; set; }

        public bool ValidatePolicies { get; set; }

        public bool EnableContextMenu { get; set; }

        public EntityCategory Category { get; set; }

        public ExplorerContextMenu CommandMenu { get; set; }

        public GridView View
        {
            get { return m_view; }
        }

        /// <summary> The definitions of the properties shown (PropertyDefinition). </summary>
        public IList PropertyDefinitions
        {
            get { return m_propertyDefinitions; }
            set { m_propertyDefinitions = value; Fill(); }
        }

        /// <summary> The values shown (PropertyItem), edited in place. </summary>
        public IList PropertyItems
        {
            get { return m_propertyItems; }
            set { m_propertyItems = value; Fill(); }
        }

        /// <summary> Checks every property as it stands; returns whether all are valid. </summary>
        public bool ValidateAllPropItems()
        {
            bool valid = true;
            foreach (PropertyRow row in m_rows)
                valid &= Validate(row.Item, PropertyState.UNCHANGED).Valid;
            return valid;
        }

        private ValidatePropertyEventArgs Validate(PropertyItem item, PropertyState state)
        {
            ValidatePropertyEventArgs args = new ValidatePropertyEventArgs(item, state);
            if (ValidateProperty != null)
                ValidateProperty(this, args);
            return args;
        }

        private void View_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            PropertyRow row = m_view.GetRow(e.RowHandle) as PropertyRow;
            if (row == null)
                return;
            object oldValue = row.Item.Value;
            if (ReadOnly)
            {
                row.Value = oldValue;
                return;
            }
            row.Item.Value = e.Value;
            ValidatePropertyEventArgs args = Validate(row.Item, PropertyState.MODIFIED);
            if (!args.Valid || (args.Operation & ValidateOperation.READ_ONLY) != 0)
            {
                row.Item.Value = oldValue;
                row.Value = oldValue;
                if (!string.IsNullOrEmpty(args.ErrorText))
                    MessageBox.Show(this, args.ErrorText, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            row.Value = row.Item.Value;
            IsDirty = true;
            if (PropertyValueEdited != null)
                PropertyValueEdited(this, new PropertyValueEditedEventArgs(row.Item.PropertyDefinition, row.Item));
        }

        private void Fill()
        {
            m_rows.Clear();
            if (m_propertyItems == null)
                return;
            List<PropertyDefinition> definitions = m_propertyDefinitions == null ? null : m_propertyDefinitions.OfType<PropertyDefinition>().ToList();
            foreach (PropertyItem item in m_propertyItems.OfType<PropertyItem>())
            {
                if (definitions != null && !definitions.Any(d => d.Id == item.PropertyDefinitionID))
                    continue;
                m_rows.Add(new PropertyRow(item));
            }
        }

        /// <summary> A row of the grid: the property's name and its value. </summary>
        private class PropertyRow
        {
            public PropertyRow(PropertyItem item)
            {
                Item = item;
                Value = item.Value;
            }

            public PropertyItem Item { get; private set; }

            public string Name
            {
                get { return Item.PropertyDefinition == null ? string.Empty : Item.PropertyDefinition.DisplayName; }
            }

            public object Value { get; set; }
        }
    }
}
