using Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings;
using Autodesk.DataManagement.Client.Framework.Vault.Results;

namespace Autodesk.DataManagement.Client.Framework.Vault.Forms
{
    public static partial class Library
    {
        /// <summary> Acquires the settings' files through their connection and returns the results. </summary>
        public static AcquireFilesResults AcquireFiles(ProgressAcquireFilesSettings settings)
        {
            return settings.Connection.FileManager.AcquireFiles(settings);
        }
    }
}
