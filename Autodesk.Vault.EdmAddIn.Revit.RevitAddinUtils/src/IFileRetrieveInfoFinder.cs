/*
 * Declares how FileRetrieveInfo entries in a map keyed by long are picked out: one root file, plus
 * lists of files to redirect, to overwrite, or to treat as invalid. The last two also take an
 * IFileRetriever.
 */
using System.Collections.Generic;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils
{
    public interface IFileRetrieveInfoFinder
    {
        FileRetrieveInfo FindRootFile(Dictionary<long, FileRetrieveInfo> allFiles);
        List<FileRetrieveInfo> FindFilesNeedRedirect(Dictionary<long, FileRetrieveInfo> allFiles);
        List<FileRetrieveInfo> FindFilesNeedOverwrite(IFileRetriever fileRetriever, Dictionary<long, FileRetrieveInfo> allFiles);
        List<FileRetrieveInfo> FindFilesInvalid(IFileRetriever fileRetriever, Dictionary<long, FileRetrieveInfo> allFiles);

    }
}
