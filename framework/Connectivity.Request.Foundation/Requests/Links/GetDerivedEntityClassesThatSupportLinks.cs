/*
 * Builds the list of entity classes a link can point to: two fixed classes for files and folders,
 * followed, when the constructor flag is set, by one class per custom entity definition the server
 * returns. Result stays null until Execute has run.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Foundation.Requests.Links
{
    /// <summary>
    /// The entity classes a link can point to: files and folders, and, when asked, one class per
    /// custom object definition of the server.
    /// </summary>
    public class GetDerivedEntityClassesThatSupportLinks : RequestBase
    {
        private readonly Connection m_connection;
        private readonly bool m_includeCustomEntityClasses;

        public GetDerivedEntityClassesThatSupportLinks(Connection connection, bool includeCustomEntityClasses)
        {
            m_connection = connection;
            m_includeCustomEntityClasses = includeCustomEntityClasses;
        }

        public List<EntityClass> Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            // The file and folder classes always come first, in that order; their flag lists
            // differ only in the sixth boolean.
            List<EntityClass> result = new List<EntityClass>
            {
                new EntityClass("FILE", "FILE", "File", true, true, true, true, true, true, true, true, false, true),
                new EntityClass("FLDR", "FLDR", "Folder", true, true, true, true, true, false, true, true, false, true)
            };
            // The server is called only when custom classes are asked for; each definition keeps
            // its own name as class id, shares the CUSTENT server class and differs from the
            // folder class only in the ninth boolean.
            if (m_includeCustomEntityClasses)
                result.AddRange(m_connection.WebServiceManager.CustomEntityService.GetAllCustomEntityDefinitions()
                    .Select(d => new EntityClass(d.Name, "CUSTENT", d.DispName, true, true, true, true, true, false, true, true, true, true)));
            // Result is set only once the list is complete, so a failing server call leaves the
            // earlier Result as it was.
            Result = result;
        }
    }
}
