using System.Linq;
using Autodesk.Connectivity.WebServices;
using Connectivity.Request.Foundation.Currency;
using PropertyDefinition = Connectivity.Request.Foundation.Currency.PropertyDefinition;

namespace Connectivity.Request.Foundation.Requests.AssociationProperties
{
    /// <summary>
    /// The property definitions of links between entities (the server keeps them for the item
    /// rows of change orders, entity class "CO_ITEM_ROW").
    /// </summary>
    internal static class AssociationPropertyDefinitions
    {
        public const string ChangeOrderItemClass = "CO_ITEM_ROW";

        public static PropertyDefinition ToDefinition(PropDef def, string entityClassId)
        {
            PropertyDefinition definition = new PropertyDefinition(def.Id, def, def.SysName, def.DispName, PropertyDefinition.ToDataType(def.Typ));
            definition.Active = def.IsAct;
            definition.AssociatedEntityClasses.Add(new EntityClassAssociation(new EntityClass(entityClassId)));
            return definition;
        }

        /// <summary> The link class the definition is for: the first one it is associated with, else the change-order item rows. </summary>
        public static string EntityClassOf(PropertyDefinition definition)
        {
            EntityClassAssociation association = definition.AssociatedEntityClasses.FirstOrDefault();
            return association == null ? ChangeOrderItemClass : association.EntityClass.Id;
        }

        public static DataType ToServerType(PropertyDefinition.EDataType type)
        {
            switch (type)
            {
                case PropertyDefinition.EDataType.Float:
                case PropertyDefinition.EDataType.eInt:
                    return DataType.Numeric;
                case PropertyDefinition.EDataType.Boolean:
                    return DataType.Bool;
                case PropertyDefinition.EDataType.Timestamp:
                    return DataType.DateTime;
                default:
                    return DataType.String;
            }
        }
    }
}
