using Autodesk.DataManagement.Client.Framework.Vault.Models.ExtensionHandlers;

namespace Autodesk.DataManagement.Client.Framework.Vault.Interfaces.ExtensionHandlers
{
    /// <summary>
    /// An extension handler that repoints the references inside a downloaded file to where the
    /// referenced files now are, recording a result per reference in the model.
    /// </summary>
    public interface IFileReferencesProvider
    {
        void UpdateReferences(UpdateFileReferencesModel model);
    }
}
