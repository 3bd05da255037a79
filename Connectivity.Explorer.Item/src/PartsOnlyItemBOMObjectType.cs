/*
 * Builds the column definitions for a parts-only item BOM grid. It merges four fixed BOM row
 * entries with the definitions of each provider wrapped by the MultiPropertyProvider given to the
 * constructor. These four entries, with the quantity and detail id entries of
 * PartsOnlyBOMObjectType, make up the six fixed entries of BOMObjectType. Each call of
 * LoadDefinitions reloads every wrapped provider before reading its definitions. Saved-layout type
 * queries go to the multi-provider, and the other hooks return null or do nothing.
 */
using System;
using System.Windows.Forms;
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
    public class PartsOnlyItemBomObjectType : IPropertyDefinitionProvider
    {
        /// <summary>
        /// The constructor stores the reference as given, without a null check; LoadDefinitions and
        /// GetPersistentGridStateType both read through it.
        /// </summary>
        private MultiPropertyProvider m_partsOnlyPropProvider;
        public PartsOnlyItemBomObjectType(MultiPropertyProvider provider)
        {
            m_partsOnlyPropProvider = provider;
        }

        public PropertyDefinitionDictionary LoadDefinitions()
        {
            PropertyDefinitionDictionary definitions = new PropertyDefinitionDictionary();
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

            // The result lists the fixed entries first, then each provider's definitions in the
            // order of Providers.
            foreach (PropertyProvider provider in m_partsOnlyPropProvider.Providers)
            {
                // Reloading first makes the merge use freshly loaded definitions; without it,
                // Definitions would hold whatever the provider's last load produced.
                provider.ReloadDefinitions();
                PropertyDefinitionDictionary pdefList = provider.Definitions;
                foreach (PropertyDefinition pDef in pdefList.Values)
                {
                    definitions.Add(pDef);
                }
            }
            return definitions;
        }

        /// <summary>
        /// Returns no header image for any column.
        /// </summary>
        public System.Drawing.Image GetPropertyHeaderImage(PropertyDefinition propDef)
        {
            return null;
        }

        /// <summary>
        /// Leaves the appearance unchanged for every cell.
        /// </summary>
        public void ModifyCellStyle(IExplorerObject explorerObject, PropertyDefinition propDef, object cellValue, DevExpress.Utils.AppearanceObject appearance)
        {
        }

        /// <summary> The saved layout type that the wrapped providers name for the context. </summary>
        public Type GetPersistentGridStateType(string context)
        {
            return m_partsOnlyPropProvider.GetPersistentGridStateType(context);
        }

        /// <summary>
        /// A null result supplies no replacement text.
        /// </summary>
        public string GetCellTextOverride(IExplorerObject explorerObject, PropertyDefinition propDef, string strCurrentValue, object currentValue)
        {
            return null;
        }

        /// <summary>
        /// Supplies no data tip for any cell.
        /// </summary>
        public string GetDataTip(IExplorerObject explorerObject, PropertyDefinition propDef, object currentCellValue, string strCurrentValue)
        {
            return null;
        }
    }
}
