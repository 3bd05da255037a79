/*
 * Runs one duplicate-search extraction job. CanProcess claims the job type and turns logging on
 * from app settings. Execute then downloads the requested file versions into a temporary folder,
 * has Inventor extract geometric features from each downloaded part, and writes those features to
 * the server through the analytics service. The two dictionaries m_downloadSuccessFiles and
 * m_failFiles carry state between these stages; both are keyed by file version id, hold the local
 * path of the main file, and are rebuilt at the start of every Execute. Failed files are gathered
 * in m_failFiles and queued again as a new job of the same type once at least one file's features
 * are stored, and the temporary folder is removed in every outcome.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using Autodesk.Connectivity.JobProcessor.Extensibility;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

using Connectivity.Services.Document;
using Connectivity.Request.Document;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Document.Shared.Utils;
using Path = Connectivity.Services.Document.FileVersion.Path;
using Connectivity.Request.Foundation.Currency;
using VDF = Autodesk.DataManagement.Client.Framework;
using Connectivity.Services.Job;
using Connectivity.Common;
using Connectivity.Proxies.Document;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.JobHandlerBase;
using Connectivity.Explorer.JobHandlerDuplicateSearchExtractor;
using Connectivity.Explorer.JobHandler.DuplicateSearchExtractor.FeatureExtractor;
using InventorServiceWrapper;
using Autodesk.DataManagement.Client.Framework.Vault.Results;

using Inventor;
using Connectivity.Services.Inventor;
using System.Configuration;
using Connectivity.Request.ExtensionHandler.FileResolution;
using Resource = Connectivity.Explorer.JobHandlerDuplicateSearchExtractor.Resource;
using EntityInstance = Connectivity.Request.Foundation.Currency.EntityInstance;
using DocumentServiceMethods = Autodesk.DataManagement.Client.Framework.Vault.Internal.ConnectionServiceMethods.DocumentServiceMethods;

namespace Connectivity.Explorer.JobHandler.DuplicateSearchExtractor
{
    public class DuplicateSearchExtractorJobHandler : ActionJobHandlerBase
    {
        /// <summary>
        /// Set only by InitLog, which CanProcess calls on a matching job type; nothing sets it back
        /// to false, so once enabled it stays on for later jobs run by this instance.
        /// </summary>
        private bool m_logEnable;

        /// <summary>
        /// Job type accepted in CanProcess and also the type given to the follow-up job queued for
        /// failed files.
        /// </summary>
        private const string DUP_SEARCH_JobType = "Autodesk.Vault.DuplicateSearchExtractor";
        /// <summary>
        /// Parameter names written into the follow-up job; FileVersionIds carries a comma list of
        /// version ids built by ArrayToCommaDelimitedString.
        /// </summary>
        private const string DUP_SEARCH_JobParams_FileVerionIds = "FileVersionIds";
        private const string DUP_SEARCH_JobParams_FolderId = "FolderId";        
        /// <summary>
        /// Priority given to the follow-up job for failed files.
        /// </summary>
        private const int DUP_SEARCH_Job_Priority = 100;
        /// <summary>
        /// Root passed together with m_strDownloadDirectory to both path conversions, so the
        /// forward and backward mappings use the same pair.
        /// </summary>
        private const string VIRTUAL_ROOT = "$";

        private const string DUPLICATE_SEARCH = "DuplicateSearch";

        private IJobProcessorServices m_context;
        private string m_strDownloadDirectory = string.Empty;

        /// <summary>
        /// Text searched for in a communication error's message; a match is logged as a version
        /// mismatch warning.
        /// </summary>
        private const string SERVER_RETURN_404 = "404";
        private DuplicateSearchExtractorJob m_duplicateSearchExtractorJob;
        /// <summary>
        /// Version id of each group that downloaded without error, mapped to the local path of its
        /// main file; this is the only input to feature extraction.
        /// </summary>
        private Dictionary<long, string> m_downloadSuccessFiles;
        /// <summary>
        /// Version ids that failed at download or at extraction, mapped to local paths; read by the
        /// failure report and the follow-up job. Adding a version id that is already present
        /// throws.
        /// </summary>
        private Dictionary<long, string> m_failFiles;

        public DuplicateSearchExtractorJobHandler()
        {
        }

        /// <summary>
        /// The dictionaries are created before anything can fail, so the finally block and the
        /// failure report can always read them. The outcome becomes Success only when
        /// StoreDataToVault stores at least one file's features, so a job with some failed files
        /// can still succeed.
        /// </summary>
        public override JobOutcome Execute(IJobProcessorServices context, IJob job)
        {
            m_context = context;
            m_downloadSuccessFiles = new Dictionary<long, string>();
            m_failFiles = new Dictionary<long, string>();
            DateTime jobStartTime = DateTime.Now;

            if (m_logEnable)
            {
                ExtractorLogUtil.ExtractorLogStart(m_context, jobStartTime);
            }

            base.Execute(context, job);
            m_duplicateSearchExtractorJob = new DuplicateSearchExtractorJob(job);

            // Starts as Failure, so any exception, or a store step that had nothing to write,
            // leaves the job failed.
            JobOutcome jobOutcome = JobOutcome.Failure;
            try
            {
                // Every download lands under this temporary directory, which the finally block
                // deletes.
                m_strDownloadDirectory = Connectivity.Common.FileSystemRequest.GetTemporaryDirectory(DUPLICATE_SEARCH).FullName;              
                
                // Download files from vault
                DownloadFile(m_duplicateSearchExtractorJob);

                // Get and save neccessary duplicate search features from inventor part
                Dictionary<long, DuplicateFeatures> filesDuplicateFeatures = GetDuplicateCompareDataFromInventor(m_downloadSuccessFiles);
                
                // Store the duplicate features to vault
                if (StoreDataToVault(filesDuplicateFeatures))
                {
                    jobOutcome = JobOutcome.Success;
                }
            }
            catch (VaultServiceCommunicationException ex)
            {
                // A communication error is logged only when its message contains 404; any other
                // communication error leaves the outcome Failure with no log entry here.
                if (ex.Message.Contains(SERVER_RETURN_404))
                {
                    context.Log(Resource.VersionMissMatch, MessageType.Warning);
                    jobOutcome = JobOutcome.Failure;
                }
            }
            catch (Exception ex)
            {
                // Any other exception, including the one StoreDataToVault rethrows, is logged with
                // a message built by the framework's exception parser.
                string message = VDF.Library.ExceptionParser.GetMessage(ex);
                context.Log(ex, message);
                jobOutcome = JobOutcome.Failure;
            }
            finally
            {
                // Runs on both success and failure, so downloaded files never outlive the job;
                // logging the end time here also covers the exception paths.
                CleanDownloadedFiles();
                if (m_logEnable)
                {
                    ExtractorLogUtil.ExtractorLogEnd(m_context, jobStartTime);
                }
            }

            // Failed files are listed only when the whole job failed; on success they are handed
            // on through the follow-up job instead. Example: failures for versions 12 and 34
            // produce one warning with their two virtual paths joined by a comma.
            if (jobOutcome == JobOutcome.Failure && m_failFiles.Count > 0)
            {
                string reportFiles = ArrayToCommaDelimitedString(m_failFiles.Select(x => GetVirtualPathFromLocalPath(x.Value)).ToArray());
                string outPut = string.Format(Resource.FailResult, reportFiles);
                context.Log(outPut, MessageType.Warning);
            }
            return jobOutcome;
        }

        
        /// <summary>
        /// The match ignores case, so "autodesk.vault.duplicatesearchextractor" is accepted too;
        /// reading the log setting here decides logging before Execute runs.
        /// </summary>
        public override bool CanProcess(string jobType)
        {
            if (jobType.ToLower().Equals(DUP_SEARCH_JobType.ToLower()))
            {
                InitLog();  
                return true;
            }
            return false;
        }

        /// <summary>
        /// Resolves the requested ids to checked-in versions, fetches each main file with its
        /// associated files, and downloads each group into folders that mirror the vault layout
        /// under the temporary directory. Each group goes into m_downloadSuccessFiles or
        /// m_failFiles under its first path's version id. Returns false on a null result or any
        /// exception and keeps the entries already recorded; Execute goes on with whatever
        /// succeeded.
        /// </summary>
        private bool DownloadFile(DuplicateSearchExtractorJob duplicateSearchExtractorJob)
        {
            try
            {
                // Checked-out versions are swapped for their last checked-in version, so only
                // checked-in content is downloaded.
                long[] fileVersionIds = GetLatestCheckedInFileIds(base.Connection, duplicateSearchExtractorJob.FileVersionIds);

                List<List<Path>> filePathsList = DocServices.Instance.GetRevisionAssociatedFilePaths(base.Connection, fileVersionIds, Connectivity.Services.Document.FileAssociationTypeEnum.None, false, Connectivity.Services.Document.FileAssociationTypeEnum.Attachment, true, false, true, true);
                
                if (filePathsList == null)
                {
                    return false;
                }

                // Each inner list is one requested file: element 0 is treated as the main file,
                // and the whole list is downloaded together.
                foreach (List<Path> filePaths in filePathsList)
                {
                    // A null group ends the loop, so the groups after it are neither downloaded
                    // nor marked as failed.
                    if (filePaths == null)
                    {
                        return false;
                    }

                    // The path map gives the download a local folder for every file version in the
                    // group, matching the folders in the dictionary passed alongside.
                    FileResolutionSettings resolveSettings = new FileResolutionSettings();
                    FillLocalPathAndPathMap(filePaths, resolveSettings);

                    // A path names the vault folder that holds its file; the main part is that file in the mirrored local folder.
                    string mainFile = System.IO.Path.Combine(GetLocalPathFromVirtualPath(filePaths[0].VirtualPath), filePaths[0].FileVersion.Name);

                    // An exception on any file in the group marks the whole group as failed under
                    // the main file's version id, even if the main file itself downloaded.
                    if (FileUtils.DownloadFiles(base.Connection, filePaths.ToDictionary(x => x.FileVersion, x => GetLocalPathFromVirtualPath(x.VirtualPath)), m_strDownloadDirectory, true, resolveSettings).FileResults.Where(x => x.Exception != null).Any())
                    {
                        m_failFiles.Add(filePaths[0].FileVersion.VersionId, mainFile);
                    }
                    else
                    {
                        m_downloadSuccessFiles.Add(filePaths[0].FileVersion.VersionId, mainFile);
                    }

                    if (m_logEnable)
                    {
                        ExtractorLogUtil.LogDownloadFileInformation(m_context, filePaths);
                    }
                }
            }
            catch (Exception ex)
            {
                string fileVersionIds = ArrayToCommaDelimitedString(duplicateSearchExtractorJob.FileVersionIds);
                m_context.Log(string.Format(Resource.InvalidFileVersionId, fileVersionIds), MessageType.Warning);
                m_context.Log(ex.Message, MessageType.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Keys are built from each file version and values are the mirrored local folders; a
        /// repeated version overwrites its entry instead of throwing.
        /// </summary>
        private void FillLocalPathAndPathMap(List<Path> filePaths, FileResolutionSettings resolveSettings)
        {
            foreach (Path path in filePaths)
            {
                EntityInstance entityInstance = new EntityInstance(path.FileVersion);
                resolveSettings.PathMap[entityInstance] = GetLocalPathFromVirtualPath(path.VirtualPath);
            }
        }

        private string GetLocalPathFromVirtualPath(string virtualPath)
        {
            return RequestWrapper.LocalPathFromVirtualPathRequestWrapper(virtualPath, VIRTUAL_ROOT, m_strDownloadDirectory);
        }

        private string GetVirtualPathFromLocalPath(string localPath)
        {
            return RequestWrapper.VirtualPathFromLocalPathRequestWrapper(localPath, m_strDownloadDirectory, VIRTUAL_ROOT);
        }

        /// <summary>
        /// Errors while deleting are swallowed, so cleanup in Execute's finally block cannot
        /// replace the job's outcome with an exception.
        /// </summary>
        private void CleanDownloadedFiles()
        {
            try
            {
                DirectoryInfo dirDownload = new DirectoryInfo(m_strDownloadDirectory);
                if (dirDownload.Exists)
                {
                    RequestWrapper.DeleteLocalDirectoryRequestWrapper(dirDownload);
                }
            }
            catch (Exception)
            {
            }
        }
        
        // This method is used to extract usefull features from downloaded inventor part files.
        private Dictionary<long, DuplicateFeatures> GetDuplicateCompareDataFromInventor(Dictionary<long, string> localFilePaths)
        {
            // Opens each downloaded part in turn and maps its version id to the extracted
            // features. A null extraction result is skipped and not recorded as a failure. An
            // exception adds the file to m_failFiles and then checks whether Inventor still
            // responds.
            IInventorService inventorService = InventorServiceFactory.GetInventorService();

            Dictionary<long, DuplicateFeatures> filesDuplicateFeatures = new Dictionary<long, DuplicateFeatures>();
            InventorServer inventorServer = null;
            foreach (KeyValuePair<long, string> filePath in localFilePaths)
            {
                try
                {
                    // The Inventor object is requested again for every file, so after a Release
                    // below, the next file asks the service again instead of reusing the dead
                    // object.
                    inventorServer = inventorService?.GetInventorObject() as InventorServer;

                    InventorFeatureExractor inventorFeatureExractor = new InventorFeatureExractor(inventorServer, filePath.Value);

                    DuplicateFeatures duplicateFeatures = inventorFeatureExractor.ExtractorFeatures();
                    if (duplicateFeatures != null)
                    {
                        filesDuplicateFeatures.Add(filePath.Key, duplicateFeatures);
                    }
                }
                catch (Exception ex)
                {
                    m_failFiles.Add(filePath.Key, filePath.Value);

                    // Only a server that no longer responds is released; a file that failed on a
                    // live server leaves that server in place for the next file.
                    if (!IsInvServerRunning(inventorServer))
                    {
                        inventorService?.Release();
                        if (m_logEnable)
                        {
                            ExtractorLogUtil.LogInformation(m_context, "Inventor Server not running, Restarting it.. " + DateTime.Now.ToString("M/d/yyyy hh:mm:ss tt"));
                        }
                    }
                }
            }
            return filesDuplicateFeatures;
        }

        /// <summary>
        /// Queues the same job type again with only the failed version ids and the original folder
        /// id. Example: failures for versions 12 and 34 give FileVersionIds "12,34" and a
        /// description built from the folder's full name and the count 2.
        /// </summary>
        private void CreateNewJobWithFailFiles()
        {
            List<JobParamInfo> jobParams = new List<JobParamInfo>();
            jobParams.Add(new JobParamInfo(DUP_SEARCH_JobParams_FileVerionIds, ArrayToCommaDelimitedString(m_failFiles.Keys)));

            jobParams.Add(new JobParamInfo(DUP_SEARCH_JobParams_FolderId, m_duplicateSearchExtractorJob.FolderId.ToString()));
            Autodesk.Connectivity.WebServices.Folder workingFolder = base.Connection.WebServiceManager.DocumentService.GetFolderById(m_duplicateSearchExtractorJob.FolderId);
            string desc = string.Format(Resource.IndexJobDescription, workingFolder?.FullName, m_failFiles.Count);
            JobQueueServices.Instance.AddJob(base.Connection, DUP_SEARCH_JobType, jobParams, desc, DUP_SEARCH_Job_Priority);
        }

        /// <summary>
        /// Joins items with commas and no spaces: [12, 34, 56] gives "12,34,56", while an empty
        /// collection or null gives an empty string. The capacity is only a starting size of two
        /// characters per item.
        /// </summary>
        private string ArrayToCommaDelimitedString<T>(ICollection<T> array)
        {
            if (array == null)
            {
                return string.Empty;
            }
            StringBuilder commaDelimitedString = new StringBuilder(array.Count * 2);
            foreach (T item in array)
            {
                if (commaDelimitedString.Length > 0)
                {
                    commaDelimitedString.Append(",");
                }
                commaDelimitedString.Append(item.ToString());
            }
            return commaDelimitedString.ToString();
        }

        /// <summary>
        /// Returns true only when there were features for at least one file to send; with none it
        /// returns false, which leaves Execute's outcome at Failure. Exceptions are logged and
        /// rethrown to Execute.
        /// </summary>
        private bool StoreDataToVault(Dictionary<long, DuplicateFeatures> filesDuplicateFeatures)
        {
            if (m_logEnable)
            {
                ExtractorLogUtil.LogDuplicateFeatures(m_context, filesDuplicateFeatures);
            }

            try
            {
                if (filesDuplicateFeatures.Count > 0)
                {
                    // Keys and Values of the same unchanged dictionary enumerate in matching
                    // order, so the i-th version id lines up with the i-th metadata entry.
                    long[] versionIds = filesDuplicateFeatures.Keys.ToArray();
                    List<DupSearchMetaData> dupSearchMetaDataList = new List<DupSearchMetaData>();
                    foreach (DuplicateFeatures duplicateFeatures in filesDuplicateFeatures.Values)
                    {
                        dupSearchMetaDataList.Add(duplicateFeatures.DupSearchMetaData);
                    }

                    Connection.WebServiceManager.AnalyticsService.SetDuplicateSearchEntityData(versionIds, dupSearchMetaDataList.ToArray());

                    if (m_logEnable)
                    {
                        ExtractorLogUtil.LogDuplicateMetaDataInformation(m_context, Connection, versionIds);
                    }

                    // post a new job if there are any downloaded files with error.
                    if(m_failFiles.Count > 0)
                    {
                        // Requeuing happens only after a successful store; if no file produced
                        // features, the method returns false before reaching this point and
                        // nothing is requeued.
                        CreateNewJobWithFailFiles();
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                ExtractorLogUtil.LogInformation(m_context, ex.Message);
                throw ex;
            }
            return false;
        }

        private void InitLog()
        {
            // Logging turns on only when the setting parses as a boolean and is true, for example
            // "True" or "true"; a missing key or a value such as "yes" leaves it off.
            if (Boolean.TryParse(ConfigurationManager.AppSettings["DuplicateSearchExtractorLogEnable"], out bool logParsingSuccessful) && logParsingSuccessful)
            {
                m_logEnable = true;
            }
        }

        private void StoreFailureStatus(long versionId, ExtractorFailureType failureType)
        {
            // Do not retry to extract data from downloaded files. 
            // Because some files with error would cause crash the inventor, it would be difficult to recover.
        }

        private void RemoveFailureStatus(long versionId)
        {
            // Do not get metadata "DuplicateSearchFailureStatus" for retry
        }

        /// <summary>
        /// Uses CloseAll as a liveness probe, and any exception counts as not running. As a side
        /// effect, every document still open is closed. A null server or a null Documents skips the
        /// call and counts as running.
        /// </summary>
        private static bool IsInvServerRunning(InventorServer inventorServer)
        {
            try
            {
                inventorServer?.Documents?.CloseAll();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Files that are not checked out contribute their own EntityIterationId. Checked-out files
        /// are looked up by master id and MaxCheckedInVersionNumber to get their last checked-in
        /// iteration. The HashSet drops duplicates, so two requested ids that resolve to the same
        /// iteration yield one id, and the result does not follow the input order.
        /// </summary>
        private static long[] GetLatestCheckedInFileIds(Connection connection, long[] fileIds)
        {
            HashSet<long> latestCheckedInFileIds = new HashSet<long>();

            List<Connectivity.Services.Document.File> latestFiles = DocServices.Instance.GetLatestFilesByIds(connection, fileIds);

            latestCheckedInFileIds.UnionWith(latestFiles?.Where(f => !f.CheckedOut).Select(f => f.EntityIterationId) ?? new long[] { });

            List<Connectivity.Services.Document.File> checkedOutFiles = latestFiles?.Where(f => f.CheckedOut)?.ToList();

            if (checkedOutFiles != null && checkedOutFiles.Any())
            {
                List<long> masterIDs = new List<long>();
                // The two lists are paired by index, so position i holds the master id and version
                // number of the same checked-out file.
                List<int> maxCheckedInVersionNumbers = new List<int>();

                checkedOutFiles.ForEach(f =>
                {
                    masterIDs.Add(f.MasterId);
                    maxCheckedInVersionNumbers.Add(f.MaxCheckedInVersionNumber);
                });

                List<Autodesk.Connectivity.WebServices.File> predecessorFilesIterations = DocumentServiceMethods.Instance.GetFilesByVersions(connection, masterIDs.ToArray(), maxCheckedInVersionNumbers.ToArray()).ToList();

                latestCheckedInFileIds.UnionWith(predecessorFilesIterations?.Select(f => f.Id) ?? new long[] { });
            }
            return latestCheckedInFileIds.ToArray();
        }
    }
}
