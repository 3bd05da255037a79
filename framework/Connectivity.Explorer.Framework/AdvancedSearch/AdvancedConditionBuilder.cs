/*
 * Edits a list of search conditions: a property combo filled from the Provider's definitions, a
 * comparison combo refilled for the chosen property's kind, a value box, and Add/Remove buttons
 * over a list view. The fill methods cascade, since FillProperties refills the properties and then
 * the comparisons and the list, so setting Provider or excluding a class refreshes everything.
 * User edits go through AddCondition and RemoveCondition, which raise ConditionsChanged, while
 * AddCriteria and ResetCriteria change the list silently.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Request.Foundation.Currency;
using DevExpress.XtraEditors;
using VaultEntityClass = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// Builds a list of search conditions: pick a property of the Provider, a comparison offered for
    /// the property's kind (GetSearchComparerList gives the editable lists) and a value, then add
    /// it. A condition equal to one already listed is refused with DuplicateConditionErrorMessage.
    /// Every change to the list raises ConditionsChanged.
    /// </summary>
    public class AdvancedConditionBuilder : XtraUserControl
    {
        /// <summary>
        /// One comparison list per ConditionType, filled from the defaults in the constructor;
        /// GetSearchComparerList hands out these same list objects, so edits show the next time
        /// FillComparers runs.
        /// </summary>
        private readonly Dictionary<ConditionType, List<SearchComparer>> m_comparers = new Dictionary<ConditionType, List<SearchComparer>>();
        private readonly List<SearchCondition> m_criteria = new List<SearchCondition>();
        /// <summary>
        /// Ids of entity classes whose properties IsExcluded may drop; no id is stored twice.
        /// </summary>
        private readonly List<string> m_excludedEntityClassIds = new List<string>();
        private readonly Label m_searchForLabel = new Label();
        private readonly ComboBox m_propertyCombo = new ComboBox();
        private readonly ComboBox m_comparerCombo = new ComboBox();
        private readonly TextBox m_valueText = new TextBox();
        private readonly SimpleButton m_addButton = new SimpleButton();
        private readonly SimpleButton m_removeButton = new SimpleButton();
        private readonly ListView m_criteriaList = new ListView();
        private PropertyProvider m_provider;
        private int m_maxTextChars = -1;

        public AdvancedConditionBuilder()
        {
            // Every enum value gets a list, so the m_comparers lookups in FillComparers and
            // GetSearchComparerList find one for each defined ConditionType.
            foreach (ConditionType type in Enum.GetValues(typeof(ConditionType)))
                m_comparers[type] = SearchParametersBase.DefaultComparers(type);

            m_searchForLabel.Dock = DockStyle.Top;
            m_searchForLabel.AutoSize = false;
            m_searchForLabel.Height = 18;
            // The row wraps where the control is narrower than its fields and buttons, so Add stays in view.
            FlowLayoutPanel editRow = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            // DropDownList allows only listed items, so SelectedItem is one of the definitions or
            // null.
            m_propertyCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            // Inside the FlowLayoutPanel only the widths and heights of these bounds count; the
            // flow places each control after the previous one.
            m_propertyCombo.SetBounds(0, 2, 160, 24);
            // Picking another property refills the comparisons for its kind.
            m_propertyCombo.SelectedIndexChanged += (s, e) => FillComparers();
            m_comparerCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            m_comparerCombo.SetBounds(164, 2, 140, 24);
            // The value box is enabled only for comparisons that need a value.
            m_comparerCombo.SelectedIndexChanged += (s, e) => m_valueText.Enabled = SelectedComparer != null && SelectedComparer.NeedsValue;
            m_valueText.SetBounds(308, 2, 140, 24);
            m_addButton.Text = "Add";
            m_addButton.SetBounds(452, 2, 60, 24);
            m_addButton.Click += OnAdd;
            m_removeButton.Text = "Remove";
            m_removeButton.SetBounds(516, 2, 60, 24);
            m_removeButton.Click += OnRemove;
            editRow.Controls.AddRange(new Control[] { m_propertyCombo, m_comparerCombo, m_valueText, m_addButton, m_removeButton });
            m_criteriaList.Dock = DockStyle.Fill;
            m_criteriaList.View = View.Details;
            m_criteriaList.FullRowSelect = true;
            m_criteriaList.HideSelection = false;
            m_criteriaList.Columns.Add("Property", 160);
            m_criteriaList.Columns.Add("Condition", 140);
            m_criteriaList.Columns.Add("Value", 160);
            // Docking works from the end of the Controls collection, so the label added last takes
            // the top, the edit row goes below it and the list fills what remains.
            Controls.Add(m_criteriaList);
            Controls.Add(editRow);
            Controls.Add(m_searchForLabel);
        }

        /// <summary> Raised after a condition is added or removed by the user. </summary>
        public event EventHandler ConditionsChanged;

        /// <summary>
        /// DefaultValue only tells the designer when to leave a property out of generated code; it
        /// does not set the initial value.
        /// </summary>
        [DefaultValue(false)]
        public bool AllowParameterizedSearches { get; set; }

        [DefaultValue(null)]
        public string Caption { get; set; }

        [DefaultValue(null)]
        public string CriteriaPrompt { get; set; }

        [DefaultValue(null)]
        public string DuplicateConditionErrorMessage { get; set; }

        [DefaultValue(false)]
        public bool SupportsEntityClassFilter { get; set; }

        [DefaultValue(null)]
        public string SearchForLabel
        {
            get { return m_searchForLabel.Text; }
            set { m_searchForLabel.Text = value; }
        }

        /// <summary> The longest value text accepted; -1 for no limit. </summary>
        [DefaultValue(-1)]
        public int MaxNumberOfTextChars
        {
            get { return m_maxTextChars; }
            set
            {
                m_maxTextChars = value;
                // A value of 0 or less leaves the box at 32767, the TextBox default: 50 caps input
                // at 50 characters, while 0 and -1 are stored as given but set no lower limit.
                m_valueText.MaxLength = value > 0 ? value : 32767;
            }
        }

        /// <summary> The property definitions that conditions can name. </summary>
        [Browsable(false)]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PropertyProvider Provider
        {
            get { return m_provider; }
            set
            {
                m_provider = value;
                // Refills the property combo, which cascades into the comparisons and the list.
                FillProperties();
            }
        }

        /// <summary> The conditions listed, in order. </summary>
        [Browsable(false)]
        public List<SearchCondition> AdvancedSearchCriteria
        {
            // A copy, so callers cannot change the listed conditions through it.
            get { return new List<SearchCondition>(m_criteria); }
        }

        /// <summary> The comparisons offered for one kind of condition; callers add and remove entries in place. </summary>
        public IList<SearchComparer> GetSearchComparerList(ConditionType type)
        {
            // The live list, not a copy: entries added or removed here appear the next time the
            // comparisons are refilled.
            return m_comparers[type];
        }

        /// <summary> Leaves properties of the entity class out of the choices (with the entity class filter on). </summary>
        public void ExcludeEntityClass(VaultEntityClass entityClass)
        {
            // A null class or one already excluded leaves the set unchanged, yet the choices are
            // still refilled.
            if (entityClass != null && !m_excludedEntityClassIds.Contains(entityClass.Id))
                m_excludedEntityClassIds.Add(entityClass.Id);
            FillProperties();
        }

        /// <summary> Lists the conditions (after the ones already listed); raises no event. </summary>
        public void AddCriteria(params SearchCondition[] criteria)
        {
            // A null array is ignored, and null entries are skipped below.
            if (criteria == null)
                return;
            foreach (SearchCondition condition in criteria.Where(c => c != null))
                m_criteria.Add(condition);
            FillCriteria();
        }

        /// <summary> Empties the list; raises no event. </summary>
        public void ResetCriteria()
        {
            m_criteria.Clear();
            FillCriteria();
        }

        /// <summary> Enables the editing parts as the control's Enabled says. </summary>
        public void ResetControlEnablement()
        {
            m_propertyCombo.Enabled = Enabled;
            m_comparerCombo.Enabled = Enabled;
            m_valueText.Enabled = Enabled && SelectedComparer != null && SelectedComparer.NeedsValue;
            m_addButton.Enabled = Enabled;
            m_removeButton.Enabled = Enabled;
        }

        /// <summary> Adds a condition as the user does; false (and the duplicate message) when it is listed already. </summary>
        public bool AddCondition(SearchCondition condition)
        {
            // Equal means the same key, the same type and the same value by string ==, which is
            // case-sensitive: a second "abc" is refused but "ABC" is accepted; two null values
            // also match.
            if (m_criteria.Any(c => c.PropertyKey == condition.PropertyKey && c.Type == condition.Type && c.Value == condition.Value))
            {
                if (!string.IsNullOrEmpty(DuplicateConditionErrorMessage))
                    Autodesk.DataManagement.Client.Framework.Forms.Library.ShowMessage(DuplicateConditionErrorMessage, Caption ?? Text);
                return false;
            }
            m_criteria.Add(condition);
            FillCriteria();
            ConditionsChanged?.Invoke(this, EventArgs.Empty);
            return true;
        }

        /// <summary> Removes the condition at the index as the user does. </summary>
        public void RemoveCondition(int index)
        {
            // An index outside the list is ignored and raises no event.
            if (index < 0 || index >= m_criteria.Count)
                return;
            m_criteria.RemoveAt(index);
            FillCriteria();
            ConditionsChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary> The kind of condition a property's data type takes. </summary>
        public static ConditionType GetConditionType(PropertyDefinition definition)
        {
            // Float maps to Numeric, Timestamp to DateTime, Boolean to Boolean, and every other
            // data type to Text.
            switch (definition.DataType)
            {
                case PropertyDefinition.EDataType.Float:
                    return ConditionType.Numeric;
                case PropertyDefinition.EDataType.Timestamp:
                    return ConditionType.DateTime;
                case PropertyDefinition.EDataType.Boolean:
                    return ConditionType.Boolean;
                default:
                    return ConditionType.Text;
            }
        }

        private PropertyDefinition SelectedProperty
        {
            get { return m_propertyCombo.SelectedItem as PropertyDefinition; }
        }

        private SearchComparer SelectedComparer
        {
            get { return m_comparerCombo.SelectedItem as SearchComparer; }
        }

        private IEnumerable<PropertyDefinition> AvailableDefinitions
        {
            get
            {
                if (m_provider == null || m_provider.Definitions == null)
                    return Enumerable.Empty<PropertyDefinition>();
                // Null definitions are skipped along with excluded ones.
                return m_provider.Definitions.Values.Where(d => d != null && !IsExcluded(d));
            }
        }

        private bool IsExcluded(PropertyDefinition definition)
        {
            // Nothing is excluded unless the filter is on, some class is excluded, and the
            // definition names at least one class.
            if (!SupportsEntityClassFilter || m_excludedEntityClassIds.Count == 0 || definition.AssociatedEntityClasses.Count == 0)
                return false;
            // Dropped only when every associated class is excluded: a definition of FILE and FLDR
            // with only FILE excluded stays, and an association with a null entity class keeps it
            // too.
            return definition.AssociatedEntityClasses.All(a => a.EntityClass != null && m_excludedEntityClassIds.Contains(a.EntityClass.Id));
        }

        private void FillProperties()
        {
            m_propertyCombo.Items.Clear();
            m_propertyCombo.DisplayMember = "DisplayName";
            // Sorted by display name, using the system name where the display name is null.
            foreach (PropertyDefinition definition in AvailableDefinitions.OrderBy(d => d.DisplayName ?? d.SystemName))
                m_propertyCombo.Items.Add(definition);
            // Clearing the items leaves no property selected, so FillComparers empties the
            // comparison combo; the list is redrawn because its names come from the provider.
            FillComparers();
            FillCriteria();
        }

        private void FillComparers()
        {
            m_comparerCombo.Items.Clear();
            PropertyDefinition property = SelectedProperty;
            if (property == null)
                return;
            foreach (SearchComparer comparer in m_comparers[GetConditionType(property)])
                m_comparerCombo.Items.Add(comparer);
            // Selecting the first comparison raises SelectedIndexChanged, which sets whether the
            // value box is enabled.
            if (m_comparerCombo.Items.Count > 0)
                m_comparerCombo.SelectedIndex = 0;
        }

        private void FillCriteria()
        {
            // BeginUpdate stops repainting while rows are rebuilt; EndUpdate in finally restores
            // it even if a row throws.
            m_criteriaList.BeginUpdate();
            try
            {
                m_criteriaList.Items.Clear();
                foreach (SearchCondition condition in m_criteria)
                {
                    PropertyDefinition definition = null;
                    // A key the provider does not know is shown as the key itself.
                    if (m_provider != null && m_provider.Definitions != null && m_provider.Definitions.ContainsKey(condition.PropertyKey))
                        definition = m_provider.Definitions[condition.PropertyKey];
                    // The shown name is looked up in SearchParametersBase.AvailableComparisons by
                    // type; with no match, the type's enum name is shown.
                    SearchComparer comparer = SearchParametersBase.AvailableComparisons.Find(condition.Type);
                    m_criteriaList.Items.Add(new ListViewItem(new[]
                    {
                        definition == null ? condition.PropertyKey : (definition.DisplayName ?? definition.SystemName),
                        comparer == null ? condition.Type.ToString() : comparer.DisplayName,
                        condition.Value ?? string.Empty
                    }));
                }
            }
            finally
            {
                m_criteriaList.EndUpdate();
            }
        }

        private void OnAdd(object sender, EventArgs e)
        {
            PropertyDefinition property = SelectedProperty;
            SearchComparer comparer = SelectedComparer;
            // Add does nothing until both a property and a comparison are chosen.
            if (property == null || comparer == null)
                return;
            // The condition keys on the system name; text typed for a comparison that needs no
            // value is dropped and stored as null.
            AddCondition(new SearchCondition(property.SystemName, comparer.Type, comparer.NeedsValue ? m_valueText.Text : null));
        }

        private void OnRemove(object sender, EventArgs e)
        {
            // Only the first selected row is removed; row indices match m_criteria because
            // FillCriteria adds rows in list order.
            if (m_criteriaList.SelectedIndices.Count > 0)
                RemoveCondition(m_criteriaList.SelectedIndices[0]);
        }
    }
}
