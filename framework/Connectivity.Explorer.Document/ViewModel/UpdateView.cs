using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Connectivity.WebServices;
using Connectivity.ClientShared.Doc.API.BASE;
using Connectivity.Common;
using Connectivity.Common.Vault.Interfaces;
using Connectivity.Request.Common.Currency;
using DWFGenerator;
using File = Connectivity.Services.Document.File;
using FileVersion = Connectivity.Services.Document.FileVersion;
using Folder = Connectivity.Services.Document.Folder;

namespace Connectivity.Explorer.Document.ViewModel
{
    /// <summary>
    /// The update-view model: publishes a file version's visualization (DWF) through the DWF
    /// generator and checks it in beside the file, attached to it. Each step answers with the
    /// restrictions it met (none when it succeeded).
    /// </summary>
    public partial class UpdateView
    {
        private readonly FileVersion m_fileVersion;
        private string m_downloadFolder;
        private string m_dwfPath;

        public UpdateView(FileVersion fileVersion)
        {
            m_fileVersion = fileVersion;
        }

        public IMultiSiteSyncProvider MultiSiteSyncProvider { get; set; }

        /// <summary> A checked-out file can't be given a new visualization. </summary>
        public List<RestrictionReasonPair> Initialize()
        {
            List<RestrictionReasonPair> restrictions = new List<RestrictionReasonPair>();
            if (m_fileVersion.File.CheckedOut)
                restrictions.Add(new RestrictionReasonPair(m_fileVersion.Name, "The file is checked out."));
            return restrictions;
        }

        /// <summary> Downloads the version and publishes its DWF beside it. </summary>
        public List<RestrictionReasonPair> CreateDwf(out bool status)
        {
            List<RestrictionReasonPair> restrictions = new List<RestrictionReasonPair>();
            m_downloadFolder = FileSystemRequest.GetTemporaryDirectory(Guid.NewGuid().ToString()).FullName;
            string localPath = Path.Combine(m_downloadFolder, m_fileVersion.Name);
            if (!RequestWrapper.DownloadFileVersionRequestWrapper(m_fileVersion, localPath, MultiSiteSyncProvider))
            {
                restrictions.Add(new RestrictionReasonPair(m_fileVersion.Name, "The file could not be downloaded."));
                status = false;
                return restrictions;
            }
            DWFCreateCenter.Instance.WorkingFolder = m_downloadFolder;
            DWFGeneratorResult result = DWFCreateCenter.Instance.CreateDWFFile(localPath, localPath + ".dwf", null);
            status = result.Status == DWFGeneratorStatusEnum.Success && result.Names != null;
            if (!status)
                restrictions.Add(new RestrictionReasonPair(m_fileVersion.Name, DWFGenerator.Util.GetPublishFailureMessage(result.Status)));
            else
                m_dwfPath = result.Names[0];
            return restrictions;
        }

        /// <summary> Checks the DWF in beside the file (a new file, or a new version of the one there) and attaches it to the version. </summary>
        public List<RestrictionReasonPair> UploadDwfs(out bool status)
        {
            List<RestrictionReasonPair> restrictions = new List<RestrictionReasonPair>();
            Folder folder = m_fileVersion.File.ParentFolders[0];
            File dwfFile = RequestWrapper.FindFileByPath(folder.FullName + "/" + Path.GetFileName(m_dwfPath));
            if (dwfFile == null)
            {
                dwfFile = RequestWrapper.AddFileRequestWrapper(folder, m_dwfPath, "Visualization of " + m_fileVersion.Name, null, null,
                    FileClassification.DesignVisualization, false);
            }
            else
            {
                RequestWrapper.CheckoutLatestFileVersionRequestWrapper(dwfFile, folder, Environment.MachineName, m_dwfPath, string.Empty, (Connectivity.Services.Document.BOMData)null, MultiSiteSyncProvider);
                dwfFile = RequestWrapper.CheckinFileVersionWithDependenciesRequestWrapper(dwfFile, "Visualization of " + m_fileVersion.Name, false,
                    m_dwfPath, null, dwfFile.Name, null, false, false, false).File;
            }
            if ((bool)PublishOptionsCache.Options.OptionByCategory(OptionCategory.PublishProjectFiles).NameValueMap["As_Attachment"])
            {
                Connectivity.Proxies.Document.DocumentServiceMethods.Instance.AddDesignRepresentationFileAttachment(VaultUtils.Connection, m_fileVersion.VersionId,
                    new FileAssocParam
                    {
                        CldFileId = dwfFile.FileVersion.VersionId,
                        Typ = AssociationType.Attachment,
                        Source = string.Empty,
                        RefId = string.Empty,
                        ExpectedVaultPath = folder.FullName + "/" + dwfFile.Name
                    });
            }
            status = true;
            return restrictions;
        }

        /// <summary> Deletes the downloaded and published files and releases the generator's resources of this job (all of them with releaseAll). </summary>
        public void CleanUp(bool releaseAll)
        {
            DWFCreateCenter.Instance.Release(releaseAll);
            if (m_downloadFolder != null)
                FileSystemRequest.DeleteLocalDirectory(new DirectoryInfo(m_downloadFolder));
        }
    }
}
