/*
 * Declares a retriever that works out target path info for a dependency from a vault path and two
 * lists of string pairs. It also decides, per file, whether download or resolve is needed.
 */
using System.Collections.Generic;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils
{
    public interface IFileRetriever
    {
        FileRetrieveInfo.PathInfo CalculateTargetPathInfo(global::Connectivity.Services.Document.FileVersion.Dependency fileItem, string vaultPath, List<KeyValuePair<string, string>> mf2VPMapings, List<KeyValuePair<string, string>> wf2VPMappings);
        bool IsDownloadNecessary(FileRetrieveInfo fileItem);
        bool IsResolveNecessary(FileRetrieveInfo fileItem);

        bool IsLatest { get; }
    }
}
