using System.Collections.Generic;
using System.Linq;

using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// The property values of one item iteration, keyed by definition, as ItemPropertyMgr reads
    /// them from the server or the properties grid hands them back.
    /// </summary>
    public class _ItemProperties : Dictionary<PropertyDefinition, PropertyItem>
    {
        public _ItemProperties(long iterationId)
        {
            IterationId = iterationId;
        }

        public long IterationId { get; private set; }
    }

    /// <summary>
    /// The user-defined properties of an item iteration shown in its properties grid: the
    /// definitions selected for it and the values it holds for them.
    /// </summary>
    public class ItemProperties
    {
        private readonly long m_iterationId;
        private readonly List<PropertyItem> m_items = new List<PropertyItem>();

        public ItemProperties(_ItemProperties values, List<PropertyDefinition> selectedDefs)
        {
            m_iterationId = values.IterationId;
            SelectedDefs = selectedDefs ?? new List<PropertyDefinition>();
            foreach (PropertyItem item in values.Values)
                m_items.Add(item);
        }

        /// <summary> The definitions the item's grid shows, with or without a value. </summary>
        public List<PropertyDefinition> SelectedDefs { get; private set; }

        /// <summary> Set when the values were changed here and not yet saved. </summary>
        public bool Dirty { get; set; }

        public void Add(PropertyDefinition propDef, object value)
        {
            m_items.Add(new PropertyItem(m_iterationId, propDef, value));
        }

        public void AddOrUpdate(PropertyDefinition propDef, object value)
        {
            PropertyItem item = m_items.Find(i => i.PropertyDefinitionID == propDef.Id);
            if (item == null)
                Add(propDef, value);
            else
                item.Value = value;
        }

        public void ClearItemProperties()
        {
            m_items.Clear();
        }

        public List<PropertyItem> GetPropertyItemList()
        {
            return new List<PropertyItem>(m_items);
        }

        /// <summary> The values keyed by their definitions' system names. </summary>
        public Dictionary<string, PropertyItem> GetPropertyItemDictionary()
        {
            Dictionary<string, PropertyItem> dict = new Dictionary<string, PropertyItem>();
            foreach (PropertyItem item in m_items.Where(i => i.PropertyDefinition != null))
                dict[item.PropertyDefinition.SystemName] = item;
            return dict;
        }

        /// <summary> The values as property values of the item revision. </summary>
        public List<PropertyValue> GetPropertyValueList(ItemRevision itemRev)
        {
            return m_items.Where(i => i.PropertyDefinition != null)
                .Select(i => new PropertyValue(itemRev, i.PropertyDefinition, i.Value)).ToList();
        }
    }
}
