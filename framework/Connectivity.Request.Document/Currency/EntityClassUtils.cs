using System;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Document.Currency
{
    /// <summary> The vault's entity classes that the document requests ask about. </summary>
    public class EntityClassUtils
    {
        private readonly RequestContext m_rContext;

        public EntityClassUtils(RequestContext rContext)
        {
            m_rContext = rContext;
        }

        /// <summary> The class of the id: files and folders, as the vault defines them (files have revisions, folders none). </summary>
        public EntityClass GetEntityClass(string entityClassId)
        {
            switch (entityClassId)
            {
                case "FILE":
                    return new EntityClass("FILE", "FILE", "File", true, true, true, true, true, true, true, true, false, true);
                case "FLDR":
                    return new EntityClass("FLDR", "FLDR", "Folder", true, true, true, true, true, false, true, true, false, true);
                default:
                    throw new ArgumentException("Unknown entity class " + entityClassId + ".", "entityClassId");
            }
        }
    }
}
