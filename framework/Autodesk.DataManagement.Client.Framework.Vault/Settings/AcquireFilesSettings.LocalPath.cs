using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Autodesk.DataManagement.Client.Framework.Vault.Settings
{
    public partial class AcquireFilesSettings
    {
        /// <summary>The folder that files added by AddEntityToAcquire are downloaded to.</summary>
        public FolderPathAbsolute LocalPath { get; set; }

        /// <summary>Adds a file to download into LocalPath (the current folder when unset).</summary>
        public void AddEntityToAcquire(FileIteration file)
        {
            AddFileToAcquire(file, AcquisitionOption.Download,
                LocalPath == null ? null : new FilePathAbsolute(System.IO.Path.Combine(LocalPath.FullPath, file.EntityName)));
        }
    }
}
