using System;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Impl
{
    using RevitAddinUtils.Objects;
    using Revit.AddinIOC;
    using Revit.RevitCommonUtils;

    /// <summary>
    /// A class is used to open a file in Revit.
    /// </summary>
    [ActiveClass(typeof(IFileOpener))]
    public class FileOpener : IFileOpener
    {
        #region Private Members
        /// <summary>
        /// Revit document operations and file system access are injected, so the opener can be
        /// driven with substitutes.
        /// </summary>
        private IRevitDoc _revitDoc;
        private IFileSystem _fileSystem;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="revitDoc">the interface of RevitDoc</param>
        /// <param name="fileSystem">the interface of File System.</param>
        public FileOpener(IRevitDoc revitDoc, IFileSystem fileSystem)
        {
            _revitDoc = revitDoc;
            _fileSystem = fileSystem;
        }
        #endregion

        #region IFileOpener Implement
        /// <summary>
        /// Open a file in Revit.
        /// </summary>
        /// <param name="rootFileRetrieveInfo">the file which wants to be opened</param>
        /// <returns>bool: Whether can open the file or not</returns>
        public bool OpenFile(FileRetrieveInfo rootFileRetrieveInfo)
        {
            // Only the local physical path, the latest-version flag and the auto-join flag are
            // passed on; the other retrieve details are not used here.
            String physicalPath = rootFileRetrieveInfo.TargetPathInfo.PhysicalPath;
            bool islatest = rootFileRetrieveInfo.Islatest;

            return OpenFile(physicalPath, islatest, rootFileRetrieveInfo.IsAutoJoinElements);
        }

        /// <summary>
        /// Open a file from Vault.
        /// </summary>
        /// <param name="rootFilePhysicalPath">the file's physical path</param>
        /// <param name="bIsLatest">Whether had download the latest version of file on Vault.</param> 
        /// <param name="bIsAutoJoinElements">whether auto join elements</param>
        /// <returns>bool: Whether can open the file or not</returns>
        private bool OpenFile(String rootFilePhysicalPath, bool bIsLatest, bool bIsAutoJoinElements)
        {
            // An empty path or a file Revit cannot reach returns false before any local copy is
            // created.
            if (String.IsNullOrEmpty(rootFilePhysicalPath) || !_revitDoc.IsFileAccessible(rootFilePhysicalPath))
            {
                return false;
            }

            // Non-central files are opened directly at their own path.
            String localFilePath = rootFilePhysicalPath;
            if (_revitDoc.IsWorksharedCentralFile(rootFilePhysicalPath))
            {
                // A workshared central file is never opened itself; a local copy is made and that
                // copy is opened instead.
                localFilePath = _revitDoc.CreateLocalCopy(rootFilePhysicalPath);

                // Copies of Revit Server or shared-path centrals stay writable; all other central
                // copies are marked read-only.
                if (_revitDoc.IsRevitServerPath(rootFilePhysicalPath) || _revitDoc.IsFileSharedPath(rootFilePhysicalPath))
                {
                    _fileSystem.SetFileReadonly(localFilePath, false);
                }
                else
                {
                    _fileSystem.SetFileReadonly(localFilePath, true);
                }
            }

            // The result comes from the Revit open call on the local path, which may be the copy.
            return _revitDoc.OpenRevitFile(localFilePath, bIsAutoJoinElements);
        }
        #endregion

    }
}
