/*
 * Feeds each non-empty local path in the resolve settings' path map to the acquisition's
 * reference-update model as that file iteration's target path.
 */
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Settings;
using Connectivity.Request.Document.Currency;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Shared.Utils
{
    public partial class FileUtils
    {
        /// <summary> Points the acquisition's reference updates at the local paths of the resolve settings' path map. </summary>
        public static void ApplyResolverSettingsToVDFUpdateRefModel(Connection connection, AcquireFilesSettings.UpdateReferencesSettings model, FileResolutionSettings resolveSettings)
        {
            // Every key is visited; entries whose path is null or empty are skipped, so this
            // method sets no target for them.
            foreach (EntityInstance entity in resolveSettings.PathMap.Keys)
            {
                // The explicit cast assumes the conversion yields a FileIteration and throws
                // InvalidCastException if it does not.
                string localPath = resolveSettings.PathMap[entity];
                if (!string.IsNullOrEmpty(localPath))
                    model.SetTargetFilePath((FileIteration)entity.FileVersion.ConvertToVdfIEntity(connection), new FilePathAbsolute(localPath));
            }
        }
    }
}
