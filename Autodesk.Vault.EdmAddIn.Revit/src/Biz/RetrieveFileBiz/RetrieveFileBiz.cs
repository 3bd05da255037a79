/*
 * Downloads a root Vault file version together with the related files gathered for it, and
 * prepares them for Revit to open. RetrieverVaultFile runs a fixed pipeline on one dictionary of
 * FileRetrieveInfo keyed by a long id: choose a retriever, gather infos, run the pre-checks,
 * download, redirect into the mapping folder, resolve, find the root, and then mark local copies
 * read-only. PreCheck can stop the pipeline, and it changes the infos in place by redirecting them
 * to the working folder or clearing IsDownloadPermit, so later steps see those changes. User
 * dialogs come from an IUserDialog resolved through ClassFactory at each prompt, while every other
 * collaborator is injected through the constructor.
 */
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Autodesk.DataManagement.Client.Framework.Forms.Settings;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.Common;
using Autodesk.Vault.EdmAddIn.Revit.Resources;
using System.Linq;
using System.Windows.Forms;

namespace Autodesk.Vault.EdmAddIn.Revit.Biz.RetrieveFileBiz
{
    [ActiveClass(typeof(IRetrieveFileBiz))]
    public class RetrieveFileBiz : IRetrieveFileBiz
    {
        #region Private Fields

        private IFileRetrieverManager _fileRetrieverManager;
        private IFileRetrieveInfoCreator _FRICreator;
        private IFileRetrieveInfoDownloader _FRIDownloader;
        private IFileRetrieveInfoResolver _FRIResolver;
        private IFileRetrieveInfoFinder _FRIFinder;
        private IVaultFile _vaultFile;
        private IRevitDoc _revitDoc;
        private IVDF _vdf;
        private IFileSystem _fileSystem;
        private IRevitApplication _revitApp;
        #endregion

        #region Constructors

        public RetrieveFileBiz(IFileRetrieverManager fileRetrieverManager,
            IFileRetrieveInfoCreator FRICreator, IFileRetrieveInfoDownloader FRIDownloader,
            IFileRetrieveInfoResolver FRIResolver, IFileRetrieveInfoFinder FRIFinder,
            IRevitDoc revitDoc, IVDF vdf, IFileSystem fileSystem, IVaultFile vaultFile,
            IRevitApplication revitApp)
        {
            _fileRetrieverManager = fileRetrieverManager;
            _FRICreator = FRICreator;
            _FRIDownloader = FRIDownloader;
            _FRIResolver = FRIResolver;
            _FRIFinder = FRIFinder;
            _vaultFile = vaultFile;
            _revitDoc = revitDoc;
            _vdf = vdf;
            _fileSystem = fileSystem;
            _revitApp = revitApp;
        }

        #endregion

        #region Public Method

        /// <summary>
        /// Returns null when PreCheck stops the retrieve, which happens when a redirect prompt is
        /// declined or invalid files are found. Otherwise it returns the root info located after
        /// all files are resolved.
        /// </summary>
        public FileRetrieveInfo RetrieverVaultFile(global::Connectivity.Services.Document.FileVersion rootFileVersion,
            bool releaseBiased, bool isLatest)
        {
            // The retriever is chosen by isLatest and shared by every later step, so all files
            // follow the same latest-or-specific version rule.
            var fileRetriever = _fileRetrieverManager.GetFileRetriever(isLatest);
            var allFileInfos = _FRICreator.GetAllFileRetrieveInfos(fileRetriever, rootFileVersion, releaseBiased);
            // Only redirectFiles is used after the check. It is handed to the downloader once
            // everything has been downloaded.
            if (!PreCheck(fileRetriever, allFileInfos, out var redirectFiles, out var invalidFiles, out var overwriteFiles))
                return null;

            // These steps run in a fixed order on the same dictionary: download first, then the
            // mapping-folder redirect, then resolve, and only after that the root lookup.
            _FRIDownloader.DownloadAllFiles(fileRetriever, allFileInfos);
            _FRIDownloader.RedirectFilesToMappingFolder(fileRetriever, redirectFiles);
            _FRIResolver.ResolveAllFiles(fileRetriever, allFileInfos);
            var rootFileInfo = _FRIFinder.FindRootFile(allFileInfos);

            // The read-only pass covers every retrieved info, including the root file about to be
            // opened.
            SetAllFilesReadonly(allFileInfos);

            return rootFileInfo;
        }

        #endregion

        #region Private Method

        /// <summary>
        /// A file is set read-only only if it passes every nested guard: it is workshared or not
        /// currently open in Revit, it is not a Revit Server path, it is not a workshared file on a
        /// shared path, it is not a workshared central file, and it exists on disk. For example, a
        /// non-workshared file already open in Revit is skipped entirely.
        /// </summary>
        private void SetAllFilesReadonly(Dictionary<long, FileRetrieveInfo> allFileInfos)
        {
            foreach (var fileInfo in allFileInfos.Values)
            {
                // A workshared file passes this guard even while it is open. A non-workshared file
                // passes only while it is not open.
                if (fileInfo.TargetPathInfo.IsWorkshared || !_revitDoc.IsFileOpeningInRevit(fileInfo.TargetPathInfo.PhysicalPath))
                {
                    if (!fileInfo.TargetPathInfo.IsRevitServerPath)
                    {
                        if (!(_revitDoc.IsFileSharedPath(fileInfo.TargetPathInfo.PhysicalPath) && fileInfo.TargetPathInfo.IsWorkshared))
                        {
                            if (!_revitDoc.IsWorksharedCentralFile(fileInfo.TargetPathInfo.PhysicalPath))
                            {
                                if (_fileSystem.FileExists(fileInfo.TargetPathInfo.PhysicalPath))
                                {
                                    _fileSystem.SetFileReadonly(fileInfo.TargetPathInfo.PhysicalPath, true);

                                    // Each workshared file that is set read-only raises its own
                                    // warning dialog, so three such files mean three dialogs.
                                    if (fileInfo.TargetPathInfo.IsWorkshared)
                                    {
                                        _vdf.ShowMessage(string.Format(Resources.Resources.HistoricalOrUnmappedReadOnly, fileInfo.TargetPathInfo.PhysicalPath), Resources.Resources.IDS_WARNING_CAPTION, ButtonConfiguration.Ok);
                                    }
                                    // DWF links, IFC links and IFC shared-parameter files are
                                    // checked out right after being set read-only.
                                    if (_revitApp.IsDWFLink(fileInfo.TargetPathInfo.PhysicalPath) || _revitApp.IsIFCLink(fileInfo.TargetPathInfo.PhysicalPath) || _revitApp.IsIFCSharedParametersFile(fileInfo.TargetPathInfo.PhysicalPath))
                                    {
                                        _revitDoc.CheckoutFile(fileInfo);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
        }

        /// <summary>
        /// Returns false only when the user declines the redirect prompt or when invalid files are
        /// found. The overwrite step always returns true. When an earlier step returns false, the
        /// later out lists stay null.
        /// </summary>
        private bool PreCheck(IFileRetriever fileRetriever,
            Dictionary<long, FileRetrieveInfo> allFileInfos,
            out List<FileRetrieveInfo> redirectFiles,
            out List<FileRetrieveInfo> invalidFiles,
            out List<FileRetrieveInfo> overwriteFiles)
        {
            redirectFiles = null;
            invalidFiles = null;
            overwriteFiles = null;

            // A null or empty list skips the redirect step without any prompt.
            redirectFiles = _FRIFinder.FindFilesNeedRedirect(allFileInfos);
            if (redirectFiles != null && redirectFiles.Count > 0)
            {
                // When the user accepts, the infos are moved to the working folder before the
                // invalid and overwrite checks run, so those checks see the redirected paths.
                var isUseNewFolder = PromptUserToRedirect(redirectFiles);
                if (!isUseNewFolder)
                    return false;
                else
                    _FRICreator.RedirectFilesToWorkingFolder(fileRetriever, redirectFiles);
            }

            // Invalid files always stop the retrieve after their list is shown, and the user gets
            // no option to continue.
            invalidFiles = _FRIFinder.FindFilesInvalid(fileRetriever, allFileInfos);
            if (invalidFiles != null && invalidFiles.Count > 0)
            {
                ShowInvalidFiles(invalidFiles);
                return false;
            }

            overwriteFiles = _FRIFinder.FindFilesNeedOverwrite(fileRetriever, allFileInfos);
            if (overwriteFiles != null && overwriteFiles.Count > 0)
            {
                // Accepting the overwrite leaves every info unchanged, so all listed files are
                // downloaded over their local copies.
                if (PromptUserToOverwrite(overwriteFiles))
                {
                    return true;
                }
                else
                {
                    // On a declined overwrite, download permission is removed from each listed
                    // file, and the retrieve goes on without overwriting those local copies.
                    foreach (var fileInfo in overwriteFiles)
                    {
                        fileInfo.TargetPathInfo.IsDownloadPermit = false;
                    }
                    return true;
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Lists only redirect candidates on a shared or Revit Server path that are Revit project
        /// files. If none qualify, it returns true without a dialog and the redirect goes ahead.
        /// </summary>
        private bool PromptUserToRedirect(List<FileRetrieveInfo> redirectFiles)
        {
            var settings = new ShowRestrictionsSettings(Resources.Resources.Retrieve_Redirct_Form_Title, ShowRestrictionsSettings.IconType.Warning);

            foreach (var fileInfo in redirectFiles)
            {
                if (_revitDoc.IsFileSharedPath(fileInfo.TargetPathInfo.PhysicalPath) || _revitDoc.IsRevitServerPath(fileInfo.TargetPathInfo.PhysicalPath))
                {
                    if (_revitDoc.IsRevitProjectFile(fileInfo.TargetPathInfo.PhysicalPath))
                    {
                        var restriction = string.Format(Resources.Resources.Retrieve_Overwrite_Form_Reason, fileInfo.TargetPathInfo.PhysicalPath);
                        var sr = new Autodesk.DataManagement.Client.Framework.Currency.Restriction(fileInfo.FileVersion.Name, restriction, false);
                        settings.AddRestriction(sr);
                    }
                    
                }
                
            }
            if (settings.Restrictions.Count() > 0)
            {
                var userDialog = ClassFactory.Resolve<IUserDialog>();
                var result = userDialog.ShowRestrictions(settings, Resources.Resources.Retrieve_Redirct_Form_Info, Resources.Resources.Retrieve_Redirct_Form_List, Resources.Resources.Retrieve_Redirct_Form_Question);
                // Any result other than Yes, including closing the dialog, counts as declining and
                // stops the retrieve.
                return result == System.Windows.Forms.DialogResult.Yes;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Lists only files whose local copy is in the NoMatched state against the Vault file.
        /// Other copies are left out of the dialog, and with no entries it returns true without
        /// asking.
        /// </summary>
        private bool PromptUserToOverwrite(List<FileRetrieveInfo> overwriteFiles)
        {
            var settings = new ShowRestrictionsSettings(Resources.Resources.Retrieve_Overwrite_Form_Title, ShowRestrictionsSettings.IconType.Warning);

            foreach (var fileInfo in overwriteFiles)
            {
                var state = _vaultFile.GetVaultFileMatchState(fileInfo.TargetPathInfo.PhysicalPath, fileInfo.FileVersion.File, false);
                if (state == VaultFileMatchState.NoMatched)
                {
                    var restriction = string.Format(Resources.Resources.Retrieve_Overwrite_Form_Reason, fileInfo.TargetPathInfo.PhysicalPath);
                    var sr = new Autodesk.DataManagement.Client.Framework.Currency.Restriction(fileInfo.FileVersion.Name, restriction, false);
                    settings.AddRestriction(sr);
                }
            }

            if (settings.Restrictions.Count() > 0)
            {
                var userDialog = ClassFactory.Resolve<IUserDialog>();
                var result = userDialog.ShowRestrictions(settings, Resources.Resources.Retrieve_Overwrite_Form_Info, Resources.Resources.Retrieve_Overwrite_Form_List, Resources.Resources.Retrieve_Overwrite_Form_Question);
                // Any answer other than Yes makes PreCheck clear download permission on every file
                // in the overwrite list, including the ones not shown in the dialog.
                if (result != System.Windows.Forms.DialogResult.Yes)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Adds a row for each info in the E_DownloadForOpen or E_FileCloaked state. Any other
        /// state is passed over by the continue, which moves to the next item of the foreach.
        /// </summary>
        private void ShowInvalidFiles(List<FileRetrieveInfo> invalidFiles)
        {
            var settings = new ShowRestrictionsSettings(Resources.Resources.Retrieve_Error_Form_Title, ShowRestrictionsSettings.IconType.Error);

            foreach (var fileInfo in invalidFiles)
            {
                var restriction = string.Empty;
                switch (fileInfo.State)
                {
                    case FileRetrieveInfo.RetrieveState.E_DownloadForOpen:
                        restriction = string.Format(Resources.Resources.Retrieve_Error_Form_Reason_Opened, fileInfo.TargetPathInfo.PhysicalPath);
                        break;
                    case FileRetrieveInfo.RetrieveState.E_FileCloaked:
                        restriction = string.Format(Resources.Resources.Retrieve_Error_Form_Reason_Cloak, fileInfo.TargetPathInfo.PhysicalPath);
                        break;
                    default:
                        continue;
                }
                var sr = new Autodesk.DataManagement.Client.Framework.Currency.Restriction(fileInfo.FileVersion.Name, restriction, false);
                settings.AddRestriction(sr);
            }

            // The dialog is shown even if no rows were added, with no question text, and its
            // result is ignored, because PreCheck stops the retrieve in every case.
            var userDialog = ClassFactory.Resolve<IUserDialog>();
            userDialog.ShowRestrictions(settings, Resources.Resources.Retrieve_Error_Form_Info, Resources.Resources.Retrieve_Error_Form_List, null);
        }
        #endregion
    }
}
