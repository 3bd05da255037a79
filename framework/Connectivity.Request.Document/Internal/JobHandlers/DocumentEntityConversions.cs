using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Services.Document;

namespace Connectivity.Request.Foundation.Internal
{
    /// <summary> The document services' files read and converted under a given connection. </summary>
    public static class DocumentEntityConversions
    {
        /// <summary> The file's version as the client framework's entity. </summary>
        public static IEntity ConvertToVdfIEntity(this File file, Connection Connection)
        {
            return new FileIteration(Connection, Connection.WebServiceManager.DocumentService.GetFileById(file.EntityIterationId));
        }
    }
}
