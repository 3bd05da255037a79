using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Models;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;
using Connectivity.Application.VaultBase;
using Connectivity.Request.Foundation.Internal;
using Connectivity.Services.Document;

#pragma warning disable 0618
namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Impl.FileRetriever
{
    /// <summary>
    /// Resolve the link of download file
    /// </summary>
    [ActiveClass(typeof(IFileRetrieveInfoResolver))]
    public class FileRetrieveInfoResolver : IFileRetrieveInfoResolver
    {
        private IRevitDoc _revitDoc;
        private IRevitDynamo _revitDynamo;

        /// <summary>
        /// Marker RefId values for references that failed or were ignored; children carrying them
        /// are never re-pointed.
        /// </summary>
        public const string RefIdFailure = "Failure";
        public const string RefIdIgnore = "Ignore";

        public FileRetrieveInfoResolver(IRevitDoc revitDoc, IRevitDynamo revitDynamo)
        {
            _revitDoc = revitDoc;
            _revitDynamo = revitDynamo;
        }

        /// <summary>
        /// Below are client side resolutions after get files from vault server
        /// </summary>
        /// <param name="allFiles"></param>
        public void ResolveAllFiles(IFileRetriever fileRetriever, Dictionary<long, FileRetrieveInfo> allFiles)
        {
            // more one files has been downloaded.
            if (allFiles.Count <= 1)
            {
                return;
            }

            //Resolve all revit files.
            foreach (var fileTempInfo in allFiles.Values)
            {
                // only revit file is resolved.
                if (_revitDoc.IsRevitProjectFile(fileTempInfo.TargetPathInfo.PhysicalPath) && fileRetriever.IsResolveNecessary(fileTempInfo))
                {
                    UpdateLinkByResolver(fileTempInfo, allFiles);
                }
            }
        }

        /// <summary>
        /// Update links by Revit link reloader.
        /// </summary>
        /// <param name="fileRetrieveInfoItem"></param>
        /// <param name="allFiles"></param>
        public void UpdateLinkByResolver(FileRetrieveInfo fileRetrieveInfoItem, Dictionary<long, FileRetrieveInfo> allFiles)
        {
            var childrenToResolve = GetChildrenToResolve(fileRetrieveInfoItem, allFiles);
            if (childrenToResolve.Count <= 0)
            {
                return;
            }

            ResolveTargetFile(fileRetrieveInfoItem, childrenToResolve);
        }

        /// <summary>
        /// Get the children fileretrieveinfo which local path does not exit in current file links.
        /// </summary>
        /// <param name="parentFile"></param>
        /// <param name="allFiles"></param>
        /// <returns></returns>
        public List<FileRetrieveInfo> GetChildrenToResolve(FileRetrieveInfo parentFile, Dictionary<long, FileRetrieveInfo> allFiles)
        {
            var childrenToResolve = new List<FileRetrieveInfo>();
            var links = _revitDynamo.GetAllLinks(parentFile.TargetPathInfo.PhysicalPath);
            if (links == null || links.Count <= 0)
            {
                return childrenToResolve;
            }

            // For each file, only the first dependency whose parent is this file is examined, and
            // the inner loop stops after it. A child is added when its local path differs from the
            // path in the parent's matching link and it has a usable RefId.
            foreach (var fileTempInfo in allFiles.Values)
            {
                foreach (var childDepTemp in fileTempInfo.ParentDeps)
                {
                    // Check if child belong to resolveFile.
                    if (childDepTemp.Parent != null && childDepTemp.Parent.File.Id == parentFile.FileVersion.File.Id)
                    {
                        if (IsPathChanged(links, fileTempInfo, childDepTemp))
                        {
                            // If path exits in current links, do not need update deped file path
                            if (string.IsNullOrEmpty(childDepTemp.RefId) || childDepTemp.RefId.Equals(RefIdFailure) || childDepTemp.RefId.Equals(RefIdIgnore))
                            {
                                break;
                            }

                            // If path doesn't exits, update depedent file path
                            childrenToResolve.Add(fileTempInfo);
                            break;
                        }
                        break;
                    }
                }
            }

            return childrenToResolve;
        }

        /// <summary>
        /// Whether file path has been changed after download.
        /// </summary>
        /// <param name="existRefs"></param>
        /// <param name="fileItem"></param>
        /// <param name="depItem"></param>
        /// <returns></returns>
        private bool IsPathChanged(List<FileReference> existRefs, FileRetrieveInfo fileItem, FileVersion.Dependency depItem)
        {
            foreach (var existRef in existRefs)
            {
                if (depItem.RefId == existRef.ReferenceId)
                {
                    // Paths are compared without regard to case, so a difference only in letter
                    // case does not count as a change.
                    if (string.Compare(fileItem.TargetPathInfo.PhysicalPath, existRef.FilePath, true) != 0)
                    {
                        return true;
                    }
                    return false;
                }
            }
            // A dependency with no matching link counts as unchanged, so it is never resolved.
            return false;
        }

        /// <summary>
        /// Call vault http service to update file path
        /// </summary>
        /// <param name="targetFileItem"></param>
        /// <param name="resolveChildren"></param>
        private void ResolveTargetFile(FileRetrieveInfo targetFileItem, List<FileRetrieveInfo> resolveChildren)
        {
            Connection conn = ConnectionManager.Instance.Connection;
            var referenceUpdate = new UpdateFileReferencesModel();
            // Asks the vault to rewrite the recorded target paths and refresh the vault status of
            // the parent at its local path.
            referenceUpdate.ForceUpdateOfTargetFilePaths = true;
            referenceUpdate.UpdateVaultStatus = true;

            foreach (var childFileItem in resolveChildren)
            {
                var sourceFile = childFileItem.TargetPathInfo.PhysicalPath;
                var fileIteration = (FileIteration)childFileItem.FileVersion.File.ConvertToVdfIEntity(conn);
                referenceUpdate.SetTargetFilePath(fileIteration, new FilePathAbsolute(sourceFile));
            }

            var retrieveFileItem = (FileIteration)targetFileItem.FileVersion.File.ConvertToVdfIEntity(conn);
            var targetFilesDictionary = new Dictionary<FileIteration, FilePathAbsolute>
            {
                {retrieveFileItem, new FilePathAbsolute(targetFileItem.TargetPathInfo.PhysicalPath)}
            };
            conn.FileManager.UpdateFileReferences(referenceUpdate, targetFilesDictionary);
        }
    }
}
