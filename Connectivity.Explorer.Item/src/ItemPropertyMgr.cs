using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Foundation;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// The item data manager's cache of item property definitions and of the user-defined property
    /// values of item iterations, read from the server on first use and dropped on Clear/Remove.
    /// </summary>
    public class ItemPropertyMgr
    {
        private static ItemPropertyMgr s_instance;

        private readonly Dictionary<long, ItemProperties> m_udps = new Dictionary<long, ItemProperties>();
        private List<PropertyDefinition> m_itemPropDefs;

        public static ItemPropertyMgr Instance
        {
            get { return s_instance ?? (s_instance = new ItemPropertyMgr()); }
        }

        /// <summary> The active property definitions of items. </summary>
        public static List<PropertyDefinition> GetAllItemPropertyDefinitions()
        {
            return FoundationRequestWrapper.GetPropertyDefinitions("ITEM").Values.ToList();
        }

        /// <summary> The active property definitions of reference designators. </summary>
        public List<PropertyDefinition> GetAllItemRefDesPropertyDefinitions()
        {
            return FoundationRequestWrapper.GetPropertyDefinitions("REFDES").Values.ToList();
        }

        /// <summary> The item property definitions, kept until ClearUserDefinedPropertyDefinitions. </summary>
        public List<PropertyDefinition> GetItemPropertyDefinitions()
        {
            if (m_itemPropDefs == null)
                m_itemPropDefs = GetAllItemPropertyDefinitions();
            return m_itemPropDefs;
        }

        /// <summary> The user-defined (not system) item property definitions. </summary>
        public List<PropertyDefinition> GetUserDefinedPropertyDefinitions()
        {
            return GetItemPropertyDefinitions().Where(d => !d.IsSystem).ToList();
        }

        public void ClearUserDefinedPropertyDefinitions()
        {
            m_itemPropDefs = null;
        }

        /// <summary> The cached user-defined properties of the iteration, read on first use. </summary>
        public ItemProperties GetUDPs(long iterationId)
        {
            ItemProperties udps;
            if (m_udps.TryGetValue(iterationId, out udps))
                return udps;
            return RefreshUDPs(iterationId);
        }

        /// <summary> Reads the user-defined properties of the iteration from the server again. </summary>
        public ItemProperties RefreshUDPs(long iterationId)
        {
            List<PropertyDefinition> udpDefs = GetItemPropertyDefinitions().Where(d => !d.IsSystem).ToList();
            ItemRevision itemRev = ItemServices.Instance.GetItemRevisionByItemIterationId(ConnectionManager.Instance.Connection, iterationId);
            ItemProperties udps = new ItemProperties(ReadValues(iterationId, itemRev, udpDefs), udpDefs);
            m_udps[iterationId] = udps;
            return udps;
        }

        /// <summary> The values of the given properties of each row's item revision. </summary>
        public Dictionary<ItemUIObject, ItemProperties> GetItemProperties(List<ItemUIObject> objects, List<PropertyDefinition> propDefs)
        {
            Dictionary<ItemUIObject, ItemProperties> result = new Dictionary<ItemUIObject, ItemProperties>();
            foreach (ItemUIObject obj in objects)
            {
                ItemRevision itemRev = obj.ItemRevision.ItemRevision;
                result[obj] = new ItemProperties(ReadValues(itemRev.IterationID, itemRev, propDefs), propDefs);
            }
            return result;
        }

        /// <summary> Drops the named properties from the cached values of the iterations. </summary>
        public void ClearItemsProeprties(List<long> itemIterationIds, List<string> propSystemNames)
        {
            foreach (long iterationId in itemIterationIds)
            {
                ItemProperties udps;
                if (!m_udps.TryGetValue(iterationId, out udps))
                    continue;
                List<PropertyItem> kept = udps.GetPropertyItemList().Where(i => i.PropertyDefinition == null || !propSystemNames.Contains(i.PropertyDefinition.SystemName)).ToList();
                udps.ClearItemProperties();
                foreach (PropertyItem item in kept)
                    udps.Add(item.PropertyDefinition, item.Value);
            }
        }

        /// <summary> Items carry no thumbnail of their own: null, and the caller shows its default. </summary>
        public Image GetThumbnail(long iterationId)
        {
            return null;
        }

        public void Clear()
        {
            m_udps.Clear();
            m_itemPropDefs = null;
        }

        public void Remove(ItemRevision itemRev)
        {
            m_udps.Remove(itemRev.IterationID);
        }

        /// <summary>
        /// The parallel arrays UpdateItemProperties takes: the revision's iteration id, the
        /// definition id and the value of each property item.
        /// </summary>
        public static void GetPropertyArrays(ItemRevision itemRev, List<PropertyItem> items, out long[] ids, out long[] propDefIds, out object[] values)
        {
            ids = items.Select(i => itemRev.Id).ToArray();
            propDefIds = items.Select(i => i.PropertyDefinitionID).ToArray();
            values = items.Select(i => i.Value).ToArray();
        }

        private static _ItemProperties ReadValues(long iterationId, ItemRevision itemRev, List<PropertyDefinition> propDefs)
        {
            _ItemProperties values = new _ItemProperties(iterationId);
            if (itemRev == null || propDefs.Count == 0)
                return values;
            PropertyValues read = FoundationRequestWrapper.GetPropertyValues(new List<IEntity> { itemRev }, propDefs);
            foreach (PropertyDefinition def in propDefs)
            {
                object value;
                if (read.GetValue(itemRev, def, out value))
                    values[def] = new PropertyItem(iterationId, def, value);
            }
            return values;
        }
    }
}
