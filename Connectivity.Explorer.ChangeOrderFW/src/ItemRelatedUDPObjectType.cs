/*
 * Supplies grid cell values for item revisions shown under change orders, where each column is a
 * per-item property. The constructor creates a PropertyProvider that treats this object as both
 * its value provider and its definition provider. LoadDefinitions fetches the column definitions
 * from the change order service. Retrieval gathers the revisions' master IDs and the requested
 * definitions this provider knows. It then queries the item-related values for the change order
 * IDs last set through AddChangeOrderIds, and falls back to each definition's default value. With
 * no change order IDs set, the service is not called, so every matched cell gets its default.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;

using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Framework;
using static Connectivity.Explorer.Framework.PropertyProvider;
using Connectivity.Explorer.Document;
using Connectivity.Services.ChangeOrder;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Common;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Explorer.Foundation;
using Connectivity.Explorer.Item;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using PropertyDefinition = Connectivity.Request.Foundation.Currency.PropertyDefinition;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// This class will define the custom columns that appear in the grid for change order items.
    /// </summary>
    public class ItemRelatedUDPObjectType : IExplorerObjectType, IPropertyValueProvider, IPropertyDefinitionProvider
    {
        /// <summary>
        /// Passing this twice makes the provider call back into this class both for definitions and
        /// for values; the display name comes from a resource string.
        /// </summary>
        public ItemRelatedUDPObjectType()
        {
            m_propertyProvider = new PropertyProvider(Type, this, this);
            m_propertyProvider.Name = Resource.IDS_CO_ITEMRELATEDUDP_NAME;
        }

        /// <summary>
        /// The type key is this class itself rather than an explorer object class.
        /// </summary>
        override public Type Type => typeof(ItemRelatedUDPObjectType);

        #region PropertyProvider interface

        // ------------------------------------------------------------
        // PROPERTYPROVIDER
        // ------------------------------------------------------------
        private PropertyProvider m_propertyProvider;
        /// <summary>
        /// GetExplorerObjectProperties reads this provider's Definitions to keep only the requested
        /// columns it knows and to get their Id and DefaultValue.
        /// </summary>
        public PropertyProvider PropertyProvider => m_propertyProvider;
        #endregion

        #region HPropertyDefinitionProvider interface
        /// <summary>
        /// Returns null for every definition, so no column gets a header image.
        /// </summary>
        public Image GetPropertyHeaderImage(PropertyDefinition propDef)
        {
            Bitmap attachIconBitmap = null;
            return attachIconBitmap;
        }
        #endregion

        #region IPropertyValueProvider implementation
        /// <summary>
        /// Left empty, so cells keep the appearance the grid gives them.
        /// </summary>
        public void ModifyCellStyle(IExplorerObject explorerObject, PropertyDefinition propDef, object cellValue, DevExpress.Utils.AppearanceObject appearance)
        {
        }
        #endregion

        #region Register persistent grid state types
        /// <summary>
        /// Register persistent grid state types
        /// </summary>
        /// <param name="context">Current Context</param>
        /// <returns>The requested persistent grid state.</returns>
        public Type GetPersistentGridStateType(string context)
        {
            // Returns null for every context, so this type registers no grid state class.
            return null;
        }
        #endregion

        #region IPropertyValueProvider implementation
        /// <summary>
        /// All values are computed synchronously in one pass and then reported once, at 100
        /// percent, as a single incremental batch.
        /// </summary>
        public void GetPropertyValues(BackgroundWorker worker, PropertyRetrievalArguments args)
        {
            PropertyRetrievalIncrementalResults results = new PropertyRetrievalIncrementalResults(GetPropertyValues(args), args.Definitions);
            worker.ReportProgress(100, results);
        }

        /// <summary>
        /// Fills a fresh Hashtable keyed by explorer object, each entry being a table from system
        /// name to value, and converts it to the framework result type.
        /// </summary>
        public PropertyRetrievalValues GetPropertyValues(PropertyRetrievalArguments args)
        {
            Hashtable results = new Hashtable();
            GetExplorerObjectProperties(args.RetrievalObjects, args.Definitions, results);
            return PropertyRetrievalValues.FromHashtable(results);
        }

        public void GetExplorerObjectProperties(IEnumerable explorerObjects, IEnumerable properties, Hashtable results)
        {
            // Only ItemRevisionExplorerObject entries are used; any other object in the list gets
            // no entry in results.
            List<long> masterIds = new List<long>();
            List<ItemRevisionExplorerObject> itemRevisions = new List<ItemRevisionExplorerObject>();
            foreach (IExplorerObject explorerObj in explorerObjects)
            {
                ItemRevisionExplorerObject itemRevisionExObj = explorerObj as ItemRevisionExplorerObject;
                if (itemRevisionExObj != null)
                {
                    masterIds.Add(itemRevisionExObj.ItemRevision.MasterId);
                    itemRevisions.Add(itemRevisionExObj);
                }
            }

            // Requested definitions are looked up by SystemName in this provider's own dictionary,
            // so unknown columns are dropped and the stored definition, not the caller's copy,
            // supplies Id and DefaultValue.
            List<long> propIDs = new List<long>();
            List<Connectivity.Request.Foundation.Currency.PropertyDefinition> propDefs = new List<Connectivity.Request.Foundation.Currency.PropertyDefinition>();
            Connectivity.Request.Foundation.Currency.PropertyDefinition prop;
            foreach (Connectivity.Request.Foundation.Currency.PropertyDefinition propDef in properties)
            {
                if (PropertyProvider.Definitions.TryGetValue(propDef.SystemName, out prop))
                {
                    propDefs.Add(prop);
                    propIDs.Add(prop.Id);
                }
            }

            List<AssociationPropertyItem> itemProps = new List<AssociationPropertyItem>();
            // The service is skipped when there are no change order IDs, no matched properties or
            // no revisions; itemProps then stays empty and every value falls back to its default.
            if ((m_changeOderIds != null) && (m_changeOderIds.Count > 0) && (propIDs.Count > 0) && (masterIds.Count > 0))
            {
                itemProps = COServices.Instance.GetChangeOrderItemRelatedProperties(ConnectionManager.Instance.Connection, m_changeOderIds, propIDs, masterIds);
            }

            // Association values are indexed by "ToId,PropDefId"; for example ToId 1234 and
            // PropDefId 56 give "1234,56". If the same pair comes back more than once, the first
            // one is kept.
            Dictionary<string, AssociationPropertyItem> propDict = new Dictionary<string, AssociationPropertyItem>();
            foreach (var pItem in itemProps)
            {
                string key = pItem.ToId.ToString() + "," + pItem.PropDefId.ToString();
                if (!propDict.ContainsKey(key))
                {
                    propDict.Add(key, pItem);
                }
            }
            

            // Every matched definition is written for every collected revision, so each revision's
            // table ends up with one entry per matched column.
            foreach (Connectivity.Request.Foundation.Currency.PropertyDefinition propDef in propDefs)
            {
                foreach (var aObj in itemRevisions)
                {
                    Hashtable aTable = null;
                    // An object may already have a table in results from an earlier definition in
                    // this loop, so it is reused rather than added twice.
                    if (results.Contains(aObj))
                    {
                        aTable = results[aObj] as Hashtable;
                    }
                    else
                    {
                        aTable = new Hashtable();
                        results.Add(aObj, aTable);
                    }
                    // This key must have the same "id,propDefId" layout as the one built above, or
                    // no association value would ever match.
                    string key = aObj.ItemRevision.MasterID.ToString() + "," + propDef.Id.ToString();

                    object newValue = null;
                    if(propDict.ContainsKey(key))
                    {
                        var itemProp = propDict[key];
                        newValue= itemProp.Value;
                    }
                    else
                    {
                        // When the service returned nothing for this revision and property, the
                        // cell shows the definition's default value.
                        newValue = propDef.DefaultValue;
                    }

                    // Assigning through the indexer when the key exists avoids the exception
                    // Hashtable.Add throws on a duplicate key.
                    if (aTable.Contains(propDef.SystemName))
                    {
                        aTable[propDef.SystemName] = newValue;
                    }
                    else
                    {
                        aTable.Add(propDef.SystemName, newValue);
                    }
                }
            }
        }

        /// <summary>
        /// No editor is offered; the setter ignores the assigned value.
        /// </summary>
        public IPropertyEditor PropertyEditor
        {
            get
            {
                return null;
            }
            set
            {
            }
        }
        #endregion

        #region IPropertyDefinitionProvider members

        /// <summary>
        /// Null for every cell, so the grid's own text is shown.
        /// </summary>
        public string GetCellTextOverride(IExplorerObject explorerObject, PropertyDefinition propDef, string strCurrentValue, object currentValue)
        {
            return null;
        }

        /// <summary>
        /// Null for every cell, so no data tip text is supplied.
        /// </summary>
        public string GetDataTip(IExplorerObject explorerObject, PropertyDefinition propDef, object currentCellValue, string strCurrentValue)
        {
            return null;
        }
        #endregion

        #region IPropertyDefinitionProvider interface
        // ------------------------------------------------------------
        // IPROPERTYDEFINITIONPROVIDER
        // ------------------------------------------------------------
        /// <summary>
        /// The function that the framework calls when it requests information about the property definitions
        /// that a Types wants to add to explorer.  All properties specified here should have a corresponding
        /// entry available in the GetExplorerObjectProperties function above.
        /// </summary>
        /// <returns>A list of of the property definitions to be added</returns>
        public PropertyDefinitionDictionary LoadDefinitions()
        {
            // The definitions are fetched from the change order service on each call and copied
            // one by one into a new dictionary.
            PropertyDefinitionDictionary defs = new PropertyDefinitionDictionary();

            List<Connectivity.Request.Foundation.Currency.PropertyDefinition> allItemProps = COServices.Instance.GetChangeOrderItemPropertyDefinitions(ConnectionManager.Instance.Connection);
            foreach (Connectivity.Request.Foundation.Currency.PropertyDefinition anItemProp in allItemProps)
            {
                defs.Add(anItemProp);
            }



            return defs;
        }
        #endregion

        /// <summary>
        /// Clears any needed cached information after a Get/Refresh explorer objects call
        /// </summary>
        /// <param name="explorerObjects"></param>
        public void ClearDynamicPropertyValues(IList<IExplorerObject> explorerObjects)
        {
        }

        /// <summary>
        /// Change order IDs that scope the value query; the list starts empty and is never null.
        /// </summary>
        List<long> m_changeOderIds = new List<long>();

        /// <summary>
        /// After clearing, later retrievals skip the service and return default values only.
        /// </summary>
        internal void ClearChangeOrderIds()
        {
            m_changeOderIds.Clear();
        }

        /// <summary>
        /// Replaces the whole list rather than appending; a null argument is ignored and leaves the
        /// previous IDs in place.
        /// </summary>
        internal void AddChangeOrderIds(List<long> changeOderIds)
        {
            if (changeOderIds != null)
            {
                m_changeOderIds.Clear();
                m_changeOderIds.AddRange(changeOderIds);
            }
        }

    }

}
