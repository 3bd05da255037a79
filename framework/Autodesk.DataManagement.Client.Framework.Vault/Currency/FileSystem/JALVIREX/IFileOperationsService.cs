// Added for the file-operation service: the framework's view of the service (Autodesk.DataManagement.Client.Framework.JALVIREX implements it).
namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem.JALVIREX
{
    /// <summary>Finds the references of a local file through the file-operation service.</summary>
    public interface IFileOperationsService
    {
        /// <summary>The references of <paramref name="file"/>; <paramref name="jalvirexIpjPath"/> is the project file to resolve them with, if any.</summary>
        GetReferencesResult GetReferences(string file, string jalvirexIpjPath);
    }
}
