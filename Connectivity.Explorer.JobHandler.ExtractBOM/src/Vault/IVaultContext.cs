/*
 * Vault operations the BOM runner needs: start a download, build a BOM from a downloaded file,
 * read named properties, and read or store a file's BOM.
 */
using System.Collections.Generic;
using Connectivity.Request.Document.Currency;
using Connectivity.Services.Document;
using Autodesk.Connectivity.WebServices;

namespace Connectivity.Explorer.JobHandler.ExtractBOM.Vault
{
    public interface IVaultContext
    {
        IVaultFileDownloader Download(FileVersion file);
        BOM GenerateFileBom(FileOperationRecord downloadedFile);
        IEnumerable<Property> GetProperties(FileVersion file, IEnumerable<string> names);
        void SetFileBom(FileVersion file, BOM bom);
        bool HasFileBom(FileVersion file);
    }
}
