using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Runtime.InteropServices;
using ACSMCOMPONENTS24Lib;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem;
using Autodesk.DataManagement.Client.Framework.Vault.Interfaces.ExtensionHandlers;
using Autodesk.DataManagement.Client.Framework.Vault.Models.ExtensionHandlers;
using Connectivity.DBX.SheetSet;
using DWGDBXEngineWrapper;

namespace Autodesk.DataManagement.Client.ExtensionHandler.Acad
{
    /// <summary>
    /// This class provides logic to fix Ssm attached in DWG.
    /// </summary>
    class SsmDataFileHandler : IFileReferencesProvider, IExtensionHandlerProvider
    {
        #region Private members

        /// <summary>
        /// Constant string used to refer to the main mapping information inside properties dictionary.
        /// </summary>
        private const string s_mainDataFilePath = "MainDataFilePath";

        /// <summary>
        /// Attribute to indicate that any other attribute does not exist.
        /// </summary>
        private const int FILE_ATTRIBUTE_NORMAL = 0x00000080;

        /// <summary>
        /// Creates a relative path from one file or folder to another.
        /// </summary>
        /// <param name="pszPath">When this method returns, contains the pointer to a null-terminated, relative path from pszFrom to pszTo.</param>
        /// <param name="pszFrom">A pointer to a null-terminated path that indicates the origin path used in determining the relative path.
        /// In the real usage, this is where the source file is located.</param>
        /// <param name="dwAttrFrom">The file system attribute associated with pszFrom, typically the value returned from a previous call to GetFileAttributes.</param>
        ///<param name="pszTo">A pointer to a null-terminated path that specifies the path to which the relative path is needed.
        /// In real usage, this is where the user selects to back up.</param>
        ///<param name="dwAttrTo">The file system attribute associated with pszTo, typically the value returned from a previous call to GetFileAttributes.</param>
        /// <returns>If this function succeeds, it returns TRUE. Otherwise, it returns FALSE.</returns>
        [DllImport("shlwapi.dll", SetLastError = true)]
        private static extern int PathRelativePathTo(System.Text.StringBuilder pszPath, string pszFrom, int dwAttrFrom,
                                                     string pszTo, int dwAttrTo);

        /// <summary>
        /// Get datafile path and fix them into the vault structure.
        /// </summary>
        /// <param name="model">Information about the source file.</param>
        public void UpdateReferences(UpdateFileReferencesModel model)
        {
            // The same sequence is reused in the catch block to fail every reference.
            IEnumerable<FileReference> fileReferences = model.GetUnprocessedReferences();

            if (!fileReferences.Any())
            {
                //return directly.
                return;
            }

            //filter sheet separate datafile processing
            if (!ACADUtility.IsSheetSeparateDataFile(model.SourceFile.FullPath))
            {
                // Only drawings holding separate sheet-set data are handled here; others are left
                // to other handlers.
                return;
            }

            try
            {
                // Any exception inside marks all unprocessed references failed with its message,
                // including ones already marked succeeded.
                FixSsmDataFilesPath(model);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);

                foreach (var reference in fileReferences)
                {
                    model.SetUpdateReferenceResult(reference.RefId, FileReferenceUpdateStatus.UpdateStatus.FAILED, ex.Message);
                }
            }
        }

        /// <summary>
        /// Fix SSM related datafiles(ssm.stp, cfg and local/remote mapping information) needed in DWG into vault presetup structure.
        /// </summary>
        /// <param name="model">Information about the source file.</param>
        private void FixSsmDataFilesPath(UpdateFileReferencesModel model)
        {
            object ssmFilePathValue;
            // Without the sheet-set data file path in the properties nothing is done and
            // references stay unprocessed.
            if (!model.Properties.TryGetValue(s_mainDataFilePath, out ssmFilePathValue))
            {
                return;
            }

            // Throws if the stored value is not a string, which the caller turns into failed
            // results.
            string ssmFilePath = (string)ssmFilePathValue;
            IAcSmDatabase sheetSetFile = SheetSetUtil.GetOpenedDatabase(ssmFilePath);
            if (sheetSetFile == null)
            {
                return;
            }

            string dwgFullPath = model.SourceFile.FullPath;
            // The sheet is looked up by the drawing's own full path; a drawing not in the sheet
            // set ends processing.
            IAcSmSheet sheetObject = SheetSetUtil.GetSheetObject(sheetSetFile, dwgFullPath);
            if (sheetObject == null)
            {
                return;
            }

            Dictionary<string, IAcSmFileReference> fileReferencesAndHandleMap = SheetSetUtil.GetSheetFileReferencesAndHandleMap(sheetObject);

            if (fileReferencesAndHandleMap == null || fileReferencesAndHandleMap.Count == 0)
            {
                return;
            }

            //loop for un processed references
            IEnumerable<string> unProcessedReferenceIds = model.GetUnprocessedReferences().Select(reference => reference.RefId);
            foreach (string referenceId in unProcessedReferenceIds)
            {
                //fix path
                string refPathName = model.GetReference(referenceId).Path.FullPath;
                // Empty paths are skipped and left unprocessed rather than failed.
                if (string.IsNullOrEmpty(refPathName))
                {
                    continue;
                }

                // Stored relative to the sheet-set data file, so the set still resolves when moved
                // as a whole. On failure this is an empty string, and the reference is marked failed.
                string relativePath = GetRelativePath(ssmFilePath, refPathName);
                if (string.IsNullOrEmpty(relativePath))
                {
                    model.SetUpdateReferenceResult(referenceId, FileReferenceUpdateStatus.UpdateStatus.FAILED, "No relative path exists from the sheet set data file to the reference.");
                    continue;
                }

                IAcSmFileReference iAcSmFileReference;
                // Only references whose RefId is a key in the sheet's map are fixed; the rest get
                // no result.
                if (fileReferencesAndHandleMap.TryGetValue(referenceId, out iAcSmFileReference) && iAcSmFileReference != null)
                {
                    SheetSetUtil.Instance.FixReferencePath(iAcSmFileReference, relativePath);
                    model.SetUpdateReferenceResult(referenceId, FileReferenceUpdateStatus.UpdateStatus.SUCCEEDED, null);
                }
            }
        }

        /// <summary>
        /// Gets a relative path from one path to another.
        /// </summary>
        /// <param name="fromPath">The source path the result should be relative to.</param>
        /// <param name="toPath">The destination path.</param>
        private static string GetRelativePath(string fromPath, string toPath)
        {
            // Capacity 260 matches the fixed buffer PathRelativePathTo writes into; longer results
            // cannot be produced.
            var path = new System.Text.StringBuilder(260);   // 260 = MAX_PATH
            // Both paths are treated as files, so the result is relative to the folder holding
            // fromPath, for example "C:\a\s.dst" to "C:\a\b\x.dwg" gives ".\b\x.dwg". Zero means
            // no relative path exists, as for different drives.
            if(PathRelativePathTo(path, fromPath, FILE_ATTRIBUTE_NORMAL, toPath, FILE_ATTRIBUTE_NORMAL) == 0)
            {
                return string.Empty; // CLR will set Win32 last error for you
            }

            return path.ToString();
        }

        #endregion
    }
}
