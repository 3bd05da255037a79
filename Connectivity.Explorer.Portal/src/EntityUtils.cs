/*
 * Reads and writes entity attributes through the property service of the current ConnectionManager
 * connection. Each method rejects its blank required strings with an ArgumentException that uses
 * one shared message, then forwards its arguments unchanged.
 */
using System;
using Connectivity.Application.VaultBase;
using Autodesk.Connectivity.WebServices;

namespace Connectivity.Explorer.Portal
{
    public class EntityUtils
    {
        /// <summary>
        /// Attribute namespace for portal data; MappingNamespace extends it with a .Mapping suffix.
        /// </summary>
        public const string PortalNamespace = "Autodesk.Portal";
        public const string MappingNamespace = "Autodesk.Portal.Mapping";

        private const string IncorrectArgumentsException = "One or many input aarguments are not correct";

        public static void SetEntityAttribute(Int64 entityId, string namespc, string attribute, string val)
        {
            // A null, empty or whitespace namespace or attribute name is rejected before any
            // service call, and val is forwarded as given.
            if (String.IsNullOrWhiteSpace(namespc) || String.IsNullOrWhiteSpace(attribute) || String.IsNullOrWhiteSpace(attribute))
            {
                throw new ArgumentException(IncorrectArgumentsException);
            }
            ConnectionManager.Instance.Connection.WebServiceManager.PropertyService.SetEntityAttribute(entityId, namespc, attribute, val);
        }

        public static EntAttr[] FindAllEntityAttributes(String namespc)
        {
            if (String.IsNullOrWhiteSpace(namespc))
            {
                throw new ArgumentException(IncorrectArgumentsException);
            }
            return ConnectionManager.Instance.Connection.WebServiceManager.PropertyService.FindAllEntityAttributes(namespc);
        }

        public static EntAttr[] FindEntityAttributes(String namespc, String attribute)
        {
            // Only the attribute name is required here; namespc is forwarded as given, even when
            // blank.
            if (String.IsNullOrWhiteSpace(attribute))
            {
                throw new ArgumentException(IncorrectArgumentsException);
            }
            return ConnectionManager.Instance.Connection.WebServiceManager.PropertyService.FindEntityAttributes(namespc, attribute);
        }

        public static EntAttr[] GetEntityAttributes(Int64 entityId, String namespc)
        {
            // A blank namespace is rejected; the entity id is passed on without any check.
            if (String.IsNullOrWhiteSpace(namespc))
            {
                throw new ArgumentException(IncorrectArgumentsException);
            }
            return ConnectionManager.Instance.Connection.WebServiceManager.PropertyService.GetEntityAttributes(entityId, namespc);
        }
    }
}
