/*
 * Supplies the column definitions for ItemUIObject rows: every active item property definition
 * from ItemPropertyMgr, followed by two fixed columns for the associated file and its version. The
 * constructor builds one PropertyProvider and points both its definition and value callbacks back
 * at this instance. Through those callbacks, the provider's definition loading lands in
 * LoadDefinitions and its value retrieval lands in GetPropertyValues. Value retrieval yields an
 * empty result, and the display hooks return null or do nothing, so this type shapes columns but
 * fills no cells.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;

using Connectivity.Explorer.Framework;
using static Connectivity.Explorer.Framework.PropertyProvider;
using Connectivity.Explorer.Item;
using Connectivity.Request.Foundation;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Application.VaultBase;
using Connectivity.Services.Item;
using Connectivity.Common;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// Column source for general item fields plus two computed columns, the associated file name
    /// and its version.
    /// </summary>
    public class ItemPropertyObjectType : IExplorerObjectType,IPropertyValueProvider,IPropertyDefinitionProvider
    {
        #region Member Variables

        /// <summary>
        /// Exposed through DataMgr; nothing else in this type reads it.
        /// </summary>
        private ItemDataMgr m_itemDataMgr;

        /// <summary>
        /// Created once in the constructor and never replaced, so every caller of PropertyProvider
        /// shares the same instance.
        /// </summary>
        PropertyProvider m_provider;
        #endregion 

        #region Constructors

        public ItemPropertyObjectType()
        {
            m_provider = new PropertyProvider(typeof(ItemUIObject));
            // The provider holds a reference back to this object, so both definition and value
            // calls re-enter this class.
            m_provider.DefinitionProvider = this;
            m_provider.ValueProvider = this;

            //Tag Translate
            m_provider.Name = Resource.IDS_ITEM_FIELDS;
        }

        #endregion

        #region IExplorerObjectType Members

        /// <summary>
        /// Returns the same provider on every call, never a new one.
        /// </summary>
        public PropertyProvider PropertyProvider
        {
            get { return m_provider; }
        }

        public override System.Type Type
        {
            get { return typeof(ItemUIObject); }
        }

        #endregion




        #region IPropertyDefinitionProvider Members

        public System.Drawing.Image GetPropertyHeaderImage(PropertyDefinition propDef)
        {
            return null;
        }

        public void ModifyCellStyle(IExplorerObject explorerObject, PropertyDefinition propDef, object cellValue, DevExpress.Utils.AppearanceObject appearance)
        {

            return;
        }



        public Type GetPersistentGridStateType(string context)
        {
            return null;
        }


        /// <summary>
        /// The synchronous overload finishes at once, so progress jumps straight to 100 in one
        /// report. The requested definitions are passed back so the consumer can pair the empty
        /// result with its columns.
        /// </summary>
        public void GetPropertyValues(BackgroundWorker worker, PropertyRetrievalArguments args)
        {
            PropertyRetrievalValues values = GetPropertyValues(args);

            worker.ReportProgress(100, new PropertyRetrievalIncrementalResults(values, args.Definitions));
            
        }

        /// <summary>
        /// A fresh, empty values object is built on every call, so no column from this type
        /// receives a value here.
        /// </summary>
        public PropertyRetrievalValues GetPropertyValues(PropertyRetrievalArguments args)
        {
            PropertyRetrievalValues values = new PropertyRetrievalValues();

            return values;
        }

        #region IPropertyEditor Members

        /// <summary>
        /// The getter always returns null and the setter discards its value, so no editor is
        /// offered for these columns.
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

        #region Overrideables/No GetCellTextOverride
        


        public string GetCellTextOverride(IExplorerObject explorerObject, PropertyDefinition propDef, string strCurrentValue, object currentValue)
        {
            return null;
        }

        public string GetDataTip(IExplorerObject explorerObject, PropertyDefinition propDef, object currentCellValue, string strCurrentValue)
        {
            return null;
        }

        #endregion


        public PropertyDefinitionDictionary LoadDefinitions()
        {
            PropertyDefinitionDictionary definitions = new PropertyDefinitionDictionary();

            // Returned list may be null, in which case only the two associated file columns are
            // offered.
            List<PropertyDefinition> pdeflist = ItemPropertyMgr.GetAllItemPropertyDefinitions();

            if (pdeflist != null)
            {
                foreach (PropertyDefinition pdef in pdeflist)
                {
                    if (pdef.Active == true)
                    {
                        // The indexer overwrites, so two active definitions with the same Id leave
                        // only the later one instead of throwing.
                        definitions[pdef.Id] = pdef;
                    }
                }
            }
            // The computed columns are added after the vault fields, so they come last in
            // definition order.
            PropertyDefinition pdefAssocFile = new PropertyDefinition(0, null, "ItemAssocFile_BomRow",
                ItemPropertyDefinitionIdentifiers.PROP_ITEM_ASSOCFILENAME_NAME, PropertyDefinition.EDataType.String);
            // Add is used here rather than the indexer used above, so a key already present
            // behaves as the dictionary's Add does for duplicates.
            definitions.Add(pdefAssocFile);
         
            PropertyDefinition pdefAssocFileVersion = new PropertyDefinition(0, null, "ItemAssocFileVersion_BomRow",
                ItemPropertyDefinitionIdentifiers.PROP_ITEM_ASSOCFILEVERSION_NAME, PropertyDefinition.EDataType.String);
            definitions.Add(pdefAssocFileVersion);
            
            
            return definitions;
        }

        /// <summary>
        /// Empty, because this type keeps no per-object values that would need clearing.
        /// </summary>
        public void ClearDynamicPropertyValues(IList<IExplorerObject> explorerObjects)
        {
        }

        /// <summary>
        /// Stored and returned as given, with no null check; LoadDefinitions and GetPropertyValues
        /// do not use it.
        /// </summary>
        public ItemDataMgr DataMgr
        {
            get { return m_itemDataMgr; }
            set { m_itemDataMgr = value; }
        }
        #endregion
}

}
