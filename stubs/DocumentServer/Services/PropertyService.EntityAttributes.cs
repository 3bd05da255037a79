// Stand-in for the document server's entity-attribute calls of the property service
// (Autodesk.Connectivity.WebServices.PropertyService): named values kept per entity and namespace in
// the store. A null value removes the attribute. The stand-in keeps no access rights, so none comes
// back cloaked.
using System.Linq;
using Autodesk.Connectivity.WebServices.Store;

namespace Autodesk.Connectivity.WebServices
{
    public partial class PropertyService
    {
        /// <summary> Sets the value of the entity's attribute under the namespace; null removes it. </summary>
        public void SetEntityAttribute(long entityId, string nameSpace, string attribute, string value)
        {
            Write((d, u) =>
            {
                d.EntityAttributes.RemoveAll(a => a.EntityId == entityId && a.Namespace == nameSpace && a.Attr == attribute);
                if (value != null)
                    d.EntityAttributes.Add(new StoreEntityAttribute { EntityId = entityId, Namespace = nameSpace, Attr = attribute, Val = value });
            });
        }

        /// <summary> Every attribute under the namespace, of any entity. </summary>
        public EntAttr[] FindAllEntityAttributes(string nameSpace)
        {
            return Read((d, u) => d.EntityAttributes.Where(a => a.Namespace == nameSpace).Select(a => ToEntAttr(a)).ToArray());
        }

        /// <summary> The attribute of that name under the namespace, on every entity that has it. </summary>
        public EntAttr[] FindEntityAttributes(string nameSpace, string attribute)
        {
            return Read((d, u) => d.EntityAttributes.Where(a => a.Namespace == nameSpace && a.Attr == attribute).Select(a => ToEntAttr(a)).ToArray());
        }

        private static EntAttr ToEntAttr(StoreEntityAttribute a)
        {
            return new EntAttr { EntityId = a.EntityId, Attr = a.Attr, Val = a.Val };
        }
    }
}
