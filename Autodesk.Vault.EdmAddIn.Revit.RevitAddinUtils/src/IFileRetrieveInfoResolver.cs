/*
 * Declares resolution over a map of FileRetrieveInfo keyed by long: resolving all files with an
 * IFileRetriever, updating one entry's links, and listing a parent's children to resolve.
 */
using System.Collections.Generic;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils
{
    public interface IFileRetrieveInfoResolver
    {
        void ResolveAllFiles(IFileRetriever fileRetriever, Dictionary<long, FileRetrieveInfo> allFiles);
        void UpdateLinkByResolver(FileRetrieveInfo fileRetrieveInfoItem, Dictionary<long, FileRetrieveInfo> allFiles);
        List<FileRetrieveInfo> GetChildrenToResolve(FileRetrieveInfo parentFile, Dictionary<long, FileRetrieveInfo> allFiles);
    }
}
