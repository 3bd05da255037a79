/*
 * Supplies the grid column definitions of reference designator fields for ItemUIObject rows. The
 * class is both the definition provider and the value provider of the one PropertyProvider it
 * builds in its constructor. LoadDefinitions is the only member with real work: it reads the
 * reference designator definitions from ItemPropertyMgr and keys them by system name. Value
 * retrieval returns an empty set. Header images, cell styles, text overrides, data tips, grid
 * state types and the property editor all answer null or do nothing.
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
    /// Column source for per-instance reference designator fields on ItemUIObject rows.
    /// </summary>
    public class ItemInstanceObjectType : IExplorerObjectType, IPropertyDefinitionProvider,IPropertyValueProvider
    {
        PropertyProvider m_provider;
    
        public ItemInstanceObjectType()
        {
            // The provider is bound to ItemUIObject, and both definition and value requests are
            // routed back to this instance.
            m_provider = new PropertyProvider(typeof(ItemUIObject));
            m_provider.DefinitionProvider = this;
            m_provider.ValueProvider = this;

            //Tag Translate
            m_provider.Name = Resource.IDS_ITEM_INSTANCE_FIELDS;

            
        }

        #region IExplorerObjectType Members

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
        /// This is the background variant. It computes the values synchronously and reports them as
        /// a single progress step at 100 percent, paired with the requested definitions.
        /// </summary>
        public void GetPropertyValues(BackgroundWorker worker, PropertyRetrievalArguments args)
        {
            PropertyRetrievalValues values = GetPropertyValues(args);

            worker.ReportProgress(100, new PropertyRetrievalIncrementalResults(values, args.Definitions));
            
        }

        public PropertyRetrievalValues GetPropertyValues(PropertyRetrievalArguments args)
        {
            // No values are filled in, so the result is always empty whatever definitions are
            // asked for.
            PropertyRetrievalValues values = new PropertyRetrievalValues();

            return values;

        }

        #region IPropertyEditor Members

        /// <summary>
        /// The getter always returns null and the setter discards its value, so no editor is ever
        /// attached.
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
            // The result starts empty, so with no reference designator definitions the provider
            // offers no columns.
            PropertyDefinitionDictionary definitions = new PropertyDefinitionDictionary();

            // Unlike the item fields list, this list is not null-checked, so a null result throws
            // here.
            List<PropertyDefinition> pdeflist = ItemPropertyMgr.Instance.GetAllItemRefDesPropertyDefinitions();

            foreach (PropertyDefinition pdef in pdeflist)
            {
                // Null entries are skipped rather than failing the whole column load.
                if (pdef != null)
                {
                    // Keyed by system name, so definitions sharing a system name collapse to the
                    // last one seen. No Active filter is applied, so inactive reference designator
                    // fields are included.
                    definitions[pdef.SystemName] = pdef;
                }
            }
            return definitions;
        }

        /// <summary>
        /// Nothing is cached per object here, so there is nothing to clear.
        /// </summary>
        public void ClearDynamicPropertyValues(IList<IExplorerObject> explorerObjects)
        {
        }

        #endregion
    }
}
