/*
 * Adds, saves, deletes and reads custom object definitions through the custom entity service.
 * Icons travel as bytes in both directions: ToBytes saves an Icon to a stream, and ToSubtype
 * builds an Icon from the returned bytes. Access lists pass through GetEntityAclSets.ToAces and
 * ToAcl. Add and Update return the definition as the server sends it back, converted by ToSubtype.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Request.Acls;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Document.Request.CustomEntity
{
    /// <summary> Adds a custom object definition with its icon and access list; the result is the new definition. </summary>
    public class AddCustomEntityDefinition : RequestBase
    {
        private readonly Connection m_connection;
        private readonly string m_systemName, m_displayName, m_displayNamePlural;
        private readonly Icon m_icon;
        private readonly List<Ace> m_acl;

        public AddCustomEntityDefinition(Connection connection, string systemName, string displayName, string displayNamePlural, Icon image, List<Ace> acl)
        {
            m_connection = connection;
            m_systemName = systemName;
            m_displayName = displayName;
            m_displayNamePlural = displayNamePlural;
            m_icon = image;
            m_acl = acl;
        }

        public CustomEntitySubtype Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            // A null access list is sent as an empty ACE array. A null icon is sent as null bytes.
            Result = UpdateCustomEntityDefinition.ToSubtype(m_connection.WebServiceManager.CustomEntityService.AddCustomEntityDefinition(
                m_systemName, m_displayName, m_displayNamePlural, UpdateCustomEntityDefinition.ToBytes(m_icon), GetEntityAclSets.ToAces(m_acl ?? new List<Ace>())));
        }
    }

    /// <summary> Saves a definition's names and icon, and its access list where one is given; the result is the saved definition. </summary>
    public class UpdateCustomEntityDefinition : RequestBase
    {
        private readonly Connection m_connection;
        private readonly CustomEntitySubtype m_definition;
        private readonly List<Ace> m_acl;

        public UpdateCustomEntityDefinition(Connection connection, CustomEntitySubtype definition, List<Ace> acl)
        {
            m_connection = connection;
            m_definition = definition;
            m_acl = acl;
        }

        public CustomEntitySubtype Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            // Only the id, display names and icon are taken from the definition. A null access
            // list is sent as null rather than as an empty array, which is how "no list given"
            // differs from an empty list.
            Result = ToSubtype(m_connection.WebServiceManager.CustomEntityService.UpdateCustomEntityDefinition(m_definition.SubtypeId,
                m_definition.DisplayName, m_definition.PluralDisplayName, ToBytes(m_definition.Icon), m_acl == null ? null : GetEntityAclSets.ToAces(m_acl)));
        }

        internal static CustomEntitySubtype ToSubtype(CustEntDef def)
        {
            // The Icon is read from the returned bytes; no bytes gives a null icon.
            return new CustomEntitySubtype(def.Id, def.Name, def.DispName)
            {
                PluralDisplayName = def.DispNamePlural,
                Icon = def.Icon == null ? null : new Icon(new MemoryStream(def.Icon))
            };
        }

        /// <summary>
        /// Saves the icon into memory and returns the bytes, or null for a null icon.
        /// </summary>
        internal static byte[] ToBytes(Icon icon)
        {
            if (icon == null)
                return null;
            using (MemoryStream stream = new MemoryStream())
            {
                icon.Save(stream);
                return stream.ToArray();
            }
        }
    }

    /// <summary> Deletes a custom object definition. </summary>
    public class DeleteCustomEntityDefinition : RequestBase
    {
        private readonly Connection m_connection;
        private readonly long m_id;

        public DeleteCustomEntityDefinition(Connection connection, long id)
        {
            m_connection = connection;
            m_id = id;
        }

        public override void Execute(RequestContext context)
        {
            m_connection.WebServiceManager.CustomEntityService.DeleteCustomEntityDefinition(m_id);
        }
    }

    /// <summary> Reads a custom object definition's access list. </summary>
    public class GetACLByCustomEntityDefinitionId : RequestBase
    {
        private readonly Connection m_connection;
        private readonly CustomEntitySubtype m_definition;

        public GetACLByCustomEntityDefinitionId(Connection connection, CustomEntitySubtype definition)
        {
            m_connection = connection;
            m_definition = definition;
        }

        public List<Ace> Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            // The ACE array is wrapped in an ACL so that ToAcl's conversion applies; a null array
            // gives an empty list.
            Result = GetEntityAclSets.ToAcl(new ACL { ACEArray = m_connection.WebServiceManager.CustomEntityService.GetACLByCustomEntityDefinitionId(m_definition.SubtypeId) }).Aces;
        }
    }
}
