using DynamoService;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils
{
    /// <summary>
    /// This interface provides methods to get dynamo server
    /// </summary>
    public interface IDynamoServiceManager
    {
        /// <summary>
        /// Get dynamo server.
        /// </summary>
        /// <returns>dynamo server</returns>
        IDynamoServer GetDynamoServer();
    }
}
