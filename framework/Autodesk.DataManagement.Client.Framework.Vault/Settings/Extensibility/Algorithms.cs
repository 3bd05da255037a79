using System.IO;
using Autodesk.DataManagement.Client.Framework.Vault.Internal;

namespace Autodesk.DataManagement.Client.Framework.Vault.Settings.Extensibility
{
    /// <summary> Ready-made handlers of the acquisition and upload events. </summary>
    public static class Algorithms
    {
        /// <summary> Skips a file whose local copy already holds the version acquired (its local vault metadata says so). </summary>
        public static void AcquireNewFiles(object sender, AcquireFilesSettings.PreFileAcquireEventArgs args)
        {
            if (args.LocalPath == null || !File.Exists(args.LocalPath.FullPath))
                return;
            var metaData = VaultLocalFileMetaDataUtils.ReadMetaData(args.LocalPath);
            if (metaData != null && metaData.FileVersionId == args.File.EntityIterationId)
                args.PreFileAcquisitionResult = AcquireFilesSettings.PreFileAcquisitionResult.Skip;
        }

        /// <summary> Checks in a new version of every file, unchanged ones too. </summary>
        public static void UploadNewFiles(object sender, UploadFilesSettings.PreFileUploadEventArgs args)
        {
            args.Result = UploadFilesSettings.PreFileUploadResult.Continue;
        }
    }
}
