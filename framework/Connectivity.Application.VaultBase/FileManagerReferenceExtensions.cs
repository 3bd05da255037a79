using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Internal;

namespace Connectivity.Application.VaultBase
{
    public static class FileManagerReferenceExtensions
    {
        /// <summary>
        /// Brings the local copies of the files up to date after their references were pointed at
        /// the model's target paths: with UpdateVaultStatus, each local copy is recorded as the
        /// version it came from. Rewriting the references inside a file is the work of the file
        /// type's reference provider, which is not loaded here.
        /// </summary>
        public static void UpdateFileReferences(this FileManager fileManager, UpdateFileReferencesModel model, IDictionary<FileIteration, FilePathAbsolute> files)
        {
            if (!model.UpdateVaultStatus)
                return;
            foreach (KeyValuePair<FileIteration, FilePathAbsolute> file in files)
            {
                if (System.IO.File.Exists(file.Value.FullPath))
                    VaultLocalFileMetaDataUtils.WriteMetaData(file.Value, file.Key.EntityIterationId, file.Key.File.Cksum);
            }
        }
    }
}
