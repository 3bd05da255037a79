using System.IO;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using FileVersion = Connectivity.Services.Document.FileVersion;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// Updates the visualization (DWF) of a file version: queues the job that creates it
    /// ("Autodesk.Vault.DWF.Create" plus the file's extension) for the job processor.
    /// </summary>
    public static class UpdateViewCommand
    {
        public const string DwfCreateJobTypePrefix = "Autodesk.Vault.DWF.Create";

        public static Job UpdateView(FileVersion fileVersion, IWin32Window owner)
        {
            JobParam param = new JobParam { Name = "FileVersionId", Val = fileVersion.VersionId.ToString() };
            return VaultUtils.Connection.WebServiceManager.JobService.AddJob(DwfCreateJobTypePrefix + Path.GetExtension(fileVersion.Name),
                "Update view: " + fileVersion.Name, new[] { param }, 10);
        }
    }
}
