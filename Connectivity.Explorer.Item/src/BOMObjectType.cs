/*
 * Supplies the BOM row columns for item explorer grids. The constructor builds a PropertyProvider
 * for ItemUIObject and registers this object as both its definition source and its value source.
 * LoadDefinitions lists six fixed string-typed columns, then appends every active definition that
 * a server request returns for "BOM_ROW". Value retrieval yields an empty PropertyRetrievalValues
 * and reports it through the background worker in a single step. The UI hooks return null or do
 * nothing, leaving header images, cell styles, cell text, tooltips and the editor unset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;

using Connectivity.Explorer.Framework;
using static Connectivity.Explorer.Framework.PropertyProvider;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Application.VaultBase;
using Connectivity.Services.Item;
using Connectivity.Common;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Connectivity.Explorer.Item
{
    public class BOMObjectType : IExplorerObjectType, IPropertyDefinitionProvider, IPropertyValueProvider
    {
        /// <summary>
        /// Created once in the constructor and exposed through PropertyProvider; it calls back into
        /// this object for its definitions and values.
        /// </summary>
        PropertyProvider m_provider;
    
        public BOMObjectType()
        {
            m_provider = new PropertyProvider(typeof(ItemUIObject));
            // Because both callbacks point here, a subclass that overrides LoadDefinitions changes
            // the columns of this same provider without any other wiring.
            m_provider.DefinitionProvider = this;
            m_provider.ValueProvider = this;

            //Tag Translate
            m_provider.Name = Resource.IDS_ITEM_BOM_FIELDS;

            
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
        /// Runs synchronously and reports once at 100 percent, pairing the values with the
        /// definitions that were requested. BackgroundWorker.ReportProgress throws
        /// InvalidOperationException when WorkerReportsProgress is false, so the caller's worker
        /// must allow progress reports.
        /// </summary>
        public void GetPropertyValues(BackgroundWorker worker, PropertyRetrievalArguments args)
        {
            PropertyRetrievalValues values = GetPropertyValues(args);

            worker.ReportProgress(100, new PropertyRetrievalIncrementalResults(values, args.Definitions));
            
        }

        /// <summary>
        /// Returns a new, empty collection, so no column built here gets a value from this
        /// provider.
        /// </summary>
        public PropertyRetrievalValues GetPropertyValues(PropertyRetrievalArguments args)
        {
            PropertyRetrievalValues values = new PropertyRetrievalValues();

            return values;

        }

        #region IPropertyEditor Members

        /// <summary>
        /// The getter always returns null, and the setter discards what it is given.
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

        /// <summary>
        /// Virtual so that subclasses can return a narrower set. The six fixed entries all pass 0
        /// and null as their first two arguments and differ only in system name and display-name
        /// constant.
        /// </summary>
        public virtual PropertyDefinitionDictionary LoadDefinitions()
        {
            PropertyDefinitionDictionary definitions = new PropertyDefinitionDictionary();

            PropertyDefinition ItemQtyPropDef = new PropertyDefinition(0, null, "ItemQty_BomRow",
                ItemPropertyDefinitionIdentifiers.PROP_ITEM_QTY_NAME, PropertyDefinition.EDataType.String);
            definitions.Add(ItemQtyPropDef);
            PropertyDefinition ItemDetailIdPropDef = new PropertyDefinition(0, null, "ItemDetailId_BomRow",
                ItemPropertyDefinitionIdentifiers.PROP_ITEM_DETAILID_NAME, PropertyDefinition.EDataType.String);
            definitions.Add(ItemDetailIdPropDef);
            PropertyDefinition ItemLatestOBolPropDef = new PropertyDefinition(0, null, "LatestObsolete_BomRow",
                ItemPropertyDefinitionIdentifiers.PROP_ITEM_LATEST_OBSOLETE_NAME, PropertyDefinition.EDataType.String);
            definitions.Add(ItemLatestOBolPropDef);
            PropertyDefinition ItemItemIncludedPropDef = new PropertyDefinition(0, null, "ItemIncluded_BomRow",
                ItemPropertyDefinitionIdentifiers.PROP_ITEM_INCLUDED_NAME, PropertyDefinition.EDataType.String);
            definitions.Add(ItemItemIncludedPropDef);

            PropertyDefinition ItemBomOrder = new PropertyDefinition(0, null, "ItemBomOrder_BomRow",
                ItemPropertyDefinitionIdentifiers.PROP_ITEM_BOMORDER_NAME, PropertyDefinition.EDataType.String);
            definitions.Add(ItemBomOrder);

            PropertyDefinition PropItemPosition = new PropertyDefinition(0, null, "PositionNumber_BomRow",
                ItemPropertyDefinitionIdentifiers.PROP_ITEM_POSITIONNUMBER_NAME, PropertyDefinition.EDataType.String);
            definitions.Add(PropItemPosition);

            // The request runs synchronously on the shared executor against the current
            // connection, which is why Result can be read on the next lines; each call of
            // LoadDefinitions makes a new round trip.
            GetPropertyDefinitions request = new GetPropertyDefinitions(ConnectionManager.Instance.Connection, "BOM_ROW");
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            foreach (PropertyDefinition pdef in request.Result.Values)
            {
                // Inactive server definitions are dropped. For example, if the server returns four
                // definitions and one is inactive, three of them follow the six fixed entries.
                if (pdef.Active == true)
                {
                    definitions.Add(pdef);
                }
            }

            return definitions;
        }

        /// <summary>
        /// Nothing is cached here, so there is nothing to clear.
        /// </summary>
        public void ClearDynamicPropertyValues(IList<IExplorerObject> explorerObjects)
        {
        }
        #endregion
    }
}
