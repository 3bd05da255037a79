using Connectivity.Explorer.Framework.Services;

namespace Connectivity.Explorer.Document
{
    public partial class VaultApplicationPlugin
    {
        /// <summary> Registers the explorer objects of the document entities: a file version, a file (its latest version) and a folder. </summary>
        private static void RegisterEntityConverters(EntityToExplorerObjectService service)
        {
            service.RegisterConverter("FILE", entity =>
                entity is Connectivity.Services.Document.FileVersion ? new FileVersionExplorerObject((Connectivity.Services.Document.FileVersion)entity)
                : entity is Connectivity.Services.Document.File ? new FileExplorerObject((Connectivity.Services.Document.File)entity)
                : (Connectivity.Explorer.Framework.IExplorerObject)null);
            service.RegisterConverter("FLDR", entity =>
                entity is Connectivity.Services.Document.Folder ? new DocFolder((Connectivity.Services.Document.Folder)entity) : null);
        }
    }
}
