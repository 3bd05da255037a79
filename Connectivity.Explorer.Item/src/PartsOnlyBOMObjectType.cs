/*
 * Narrows the BOM row columns for parts-only views by overriding only LoadDefinitions. It keeps
 * two fixed entries, quantity and detail id, and from the server's active "BOM_ROW" definitions it
 * keeps only those whose system name is "ItemQty" or "UnitQty". Provider setup, values and UI
 * hooks all come from BOMObjectType.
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
    public class PartsOnlyBOMObjectType : BOMObjectType
    {
        public override PropertyDefinitionDictionary LoadDefinitions()
        {
            PropertyDefinitionDictionary definitions = new PropertyDefinitionDictionary();

            PropertyDefinition ItemQtyPropDef = new PropertyDefinition(0, null, "ItemQty_BomRow",
                ItemPropertyDefinitionIdentifiers.PROP_ITEM_QTY_NAME, PropertyDefinition.EDataType.String);
            definitions.Add(ItemQtyPropDef);
            PropertyDefinition ItemDetailIdPropDef = new PropertyDefinition(0, null, "ItemDetailId_BomRow",
                ItemPropertyDefinitionIdentifiers.PROP_ITEM_DETAILID_NAME, PropertyDefinition.EDataType.String);
            definitions.Add(ItemDetailIdPropDef);

            // This is the same synchronous request as in the base class, and it is run again on
            // every load.
            GetPropertyDefinitions request = new GetPropertyDefinitions(ConnectionManager.Instance.Connection, "BOM_ROW");
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            foreach (PropertyDefinition pdef in request.Result.Values)
            {
                if (pdef.Active == true)
                {
                    // String.Equals here is ordinal and case-sensitive, so a definition named
                    // "itemqty" or "UnitQuantity" is skipped.
                    if (pdef.SystemName.Equals("ItemQty") || pdef.SystemName.Equals("UnitQty"))
                    {
                        definitions.Add(pdef);
                    }
                }
            }
            return definitions;
        }
    }
}
