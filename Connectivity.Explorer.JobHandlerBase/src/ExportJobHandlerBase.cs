/*
 * Turns a vault CAD file into an exported file such as DWF, PDF, DXF or STEP for job-processor
 * jobs, and checks the result back into the vault. Execute builds the typed job T, loads the
 * source version and rejects checked-out or historical versions. It downloads the file with its
 * dependents and attachments into a fresh temporary folder, then asks the subclass for options and
 * for the export itself. Each produced file is then added or updated in the vault, with optional
 * lifecycle, revision and property sync, attachment to the source and a copy to a publish folder.
 * The m_ fields carry per-job state from Execute into the helpers, and a finally block deletes the
 * temporary folder and, on the last retry, queues the next export the job asks for.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Connectivity.JobProcessor.Extensibility;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Internal;
using Autodesk.DataManagement.Client.Framework.Internal.ExtensionMethods;
using Autodesk.DataManagement.Client.Framework.Library;
using Autodesk.DataManagement.Client.Framework.Vault;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Connectivity.ClientShared.Doc.API.BASE;
using Connectivity.Common;
using Connectivity.Common.Utils;
using Connectivity.Common.Vault.Interfaces;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.Objects;
using Connectivity.Explorer.Framework;
using Connectivity.Proxies.Document;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Document.Request.File;
using Connectivity.Request.Document.Request.KnowledgeVault;
using Connectivity.Request.Document.Shared.Utils;
using Connectivity.Request.ExtensionHandler.FileResolution;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Internal;
using Connectivity.Request.Runtime;
using Connectivity.Request.Vault.Request.InventorProjectFile;
using Connectivity.Services.Document;
using Connectivity.Services.Job;
using DocFileAssociationTypeEnum = Connectivity.Services.Document.FileAssociationTypeEnum;
using DWFCreateCenter = DWFGenerator.DWFCreateCenter;
using DWFGeneratorResult = DWFGenerator.DWFGeneratorResult;
using DWFGeneratorStatusEnum = DWFGenerator.DWFGeneratorStatusEnum;
using File = Connectivity.Services.Document.File;
using FileAssociationTypeEnum = Autodesk.Connectivity.WebServices.FileAssociationTypeEnum;
using Folder = Connectivity.Services.Document.Folder;
using JobParamInfo = Connectivity.Services.Job.JobParamInfo;
using JobQueueServices = Connectivity.Services.Job.JobQueueServices;
using Path = System.IO.Path;
using EntityInstance = Connectivity.Request.Foundation.Currency.EntityInstance;
using PropertyValue = Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties.PropertyValue;
using PropertyDefinition = Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties.PropertyDefinition;
using PropertyDefinitionDictionary = Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties.PropertyDefinitionDictionary;
using VQInternal = Autodesk.DataManagement.Client.Framework.Vault.Internal;

namespace Connectivity.Explorer.JobHandlerBase
{
    /// <summary>
    /// T is the concrete job wrapper. Execute builds it through Activator.CreateInstance with the
    /// raw IJob as the only constructor argument, so any T used here needs a public constructor
    /// that accepts that job. Without one, CreateInstance throws MissingMethodException before any
    /// work starts.
    /// </summary>
    public abstract class ExportJobHandlerBase<T> : ActionJobHandlerBase
        where T : IJob
    {
        /// <summary>
        /// Root marker for vault virtual paths. Every vault-to-local path conversion in this class
        /// passes it as the virtual root, with the temporary or target directory as the local root.
        /// </summary>
        protected const string VIRTUAL_ROOT = "$";

        /// <summary>
        /// Joins a vault folder's full name to a file name. It is used when looking up an existing
        /// output file and when building the expected path of a new attachment.
        /// </summary>
        protected const string VIRTURAL_PATH_SEPARATOR = "/";

        /// <summary>
        /// Each member is a distinct power of two, so several follow-up exports combine in one
        /// value; for example Dwf | Pdf is 0x6. Execute's finally block tests only Dwf, Pdf, Dxf,
        /// DxfFlatPattern and Stp.
        /// </summary>
        [Flags]
        protected enum ExportJobType
        {
            SyncPropOnly = 0x1, //49075 update properties only
            Dwf = 0x2,
            Pdf = 0x4,
            Dxf = 0x8,
            DxfFlatPattern = 0x10,
            Stp = 0x20
        }

        #region Members

        /// <summary>
        /// Source file of the running job, set in Execute from the job's version id. The download,
        /// naming, property, lifecycle and attachment helpers read it instead of taking a file
        /// parameter, so they work only after Execute has assigned it.
        /// </summary>
        private File m_cadFile;

        /// <summary>
        /// Vault folder that receives the output. Execute first sets it to the source's first
        /// parent folder, and GetProviderOptions may replace it through its ref parameter before
        /// the upload loop runs.
        /// </summary>
        private Folder m_parentFolder; //default to the folder of this CAD file

        /// <summary>
        /// Result of CreateExportedFile. Its Names array lists the local output files that the
        /// upload loop walks and that LocalExportFile exposes.
        /// </summary>
        private DWFGeneratorResult m_publishResult;

        /// <summary>
        /// Temporary directory created per run under a new GUID name. DownloadFileAndDependents and
        /// FillLocalPathAndPathMap map vault paths under it, and CleanUp deletes it in Execute's
        /// finally block.
        /// </summary>
        private string m_strDownloadDirectory;

        /// <summary>
        /// Set by GetProviderOptions. It switches on lifecycle and revision sync in the upload loop
        /// and, through GetMatchingNamingRule, decides whether the built-in naming rule may apply,
        /// so it must be set before ComputeFileName runs.
        /// </summary>
        private bool m_shouldSyncStateAndRevision;

        /// <summary>
        /// Source of publish options. Execute resets it against the current connection and reads
        /// the options again on every run, so each job uses the options in force when it executes.
        /// </summary>
        private readonly BaseOptionsManager optionManager;

        /// <summary>
        /// Only stores the manager; no options are read until Execute.
        /// </summary>
        public ExportJobHandlerBase(BaseOptionsManager optionManager)
        {
            this.optionManager = optionManager;
        }

        /// <summary>
        /// Source extensions, without dots, that this handler accepts. CanProcess matches job types
        /// against them, and Execute joins them with | into the extension pattern of the built-in
        /// naming rule.
        /// </summary>
        protected abstract string[] SupportedExtensions { get; }

        /// <summary> The file the running job exported, or null before it is made. </summary>
        protected Uri LocalExportFile
        {
            // Only the first produced name is exposed, and a result whose Names is null gives null
            // rather than a Uri.
            get { return m_publishResult?.Names == null ? null : new Uri(m_publishResult.Names[0]); }
        }

        /// <summary>
        /// Output extension without the dot. Execute adds a leading dot for the output file name
        /// and upper-cases the value for log messages.
        /// </summary>
        protected abstract string Extension { get; }

        #endregion Members

        #region Abstract Methods

        /// <summary>
        /// Reads the source version id from the typed job. Execute passes the T instance it built,
        /// not the raw queued job.
        /// </summary>
        protected abstract long GetFileVersionId(IJob job);

        /// <summary>
        /// The follow-up jobs the queued job asks for, as the job carries them (DWF, PDF and STEP
        /// update options); false when it asks for none.
        /// </summary>
        protected virtual bool GetUpdateJobOption(IJob job, out ExportJobType flags)
        {
            // Starts at zero, so a job of any type not listed below gets no flags and a false
            // result.
            flags = default(ExportJobType);
            if (job is DxfCreateJob dxfJob)
            {
                // Example: a DXF job with UpdateViewOption and UpdatePdfOption set and
                // UpdateStpOption clear ends with Dwf | Pdf, 0x6, and the method returns true.
                // This base version never sets Dxf or DxfFlatPattern; only an override can.
                flags |= dxfJob.UpdateViewOption ? ExportJobType.Dwf : 0;
                flags |= dxfJob.UpdatePdfOption ? ExportJobType.Pdf : 0;
                flags |= dxfJob.UpdateStpOption ? ExportJobType.Stp : 0;
            }
            else if (job is StepCreateJob stepJob)
            {
                flags |= stepJob.UpdateViewOption ? ExportJobType.Dwf : 0;
                flags |= stepJob.UpdatePdfOption ? ExportJobType.Pdf : 0;
            }
            else if (job is PdfCreateJob pdfJob)
            {
                flags |= pdfJob.UpdateViewOption ? ExportJobType.Dwf : 0;
            }
            return flags != 0;
        }

        /// <summary>
        /// Prefix that CanProcess joins with a dot and each supported extension to recognise job
        /// types.
        /// </summary>
        protected abstract string GetJobPrefix();

        /// <summary>
        /// Lets the subclass read its options and prepare the export, and a Failure return stops
        /// Execute before any output is made. It may redirect parentFolder and must assign both out
        /// flags. Execute uses them to decide on attaching the output, on syncing state and
        /// revision, and on the naming rule.
        /// </summary>
        protected abstract JobOutcome GetProviderOptions(string localPathWithFileName,
                                                         string downloadDirectory,
                                                         PublishOptions publishOptions,
                                                         IJobProcessorServices context,
                                                         ref Folder parentFolder, //in-out parameter; see Upload To Folder Inventor Settings
                                                         out bool shouldFileAttached,
                                                         out bool shouldSyncStateAndRevision);//inout

        /// <summary>
        /// Performs the export from srcPath to filePath. Execute always passes null for layout and
        /// treats any status other than Success, or a null Names array, as failure.
        /// </summary>
        protected abstract DWFGeneratorResult CreateExportedFile(string srcPath, string filePath, ArrayList layout);

        #endregion Abstract Methods

        #region Overrides

        /// <summary>
        /// Returns Failure early when the base check fails, the version cannot be loaded, or the
        /// source is checked out or historical. From the check-out test on, every exit, including
        /// an exception, passes through the finally block. A failure on one output returns at once
        /// and leaves the outputs already handled in the vault.
        /// </summary>
        public override JobOutcome Execute(IJobProcessorServices context, IJob job)
        {
            // Any result other than Success from the base class is reported as Failure.
            if (base.Execute(context, job) != JobOutcome.Success)
            {
                return JobOutcome.Failure;
            }

            // The typed job wraps the same raw job. The subclass hooks and the follow-up logic
            // read from it, while the finally block still reads RetriesCount from the raw job's
            // Params.
            var exportJob = (IJob) Activator.CreateInstance(typeof (T), args: new object[] { job });
            // Reset comes before RetrieveOptions so that the PublishOptions read later in Execute
            // belong to this connection.
            optionManager.Reset(Connection, false);
            optionManager.RetrieveOptions();

            //38639 ID could have been deleted during queue
            long fileVersionId = GetFileVersionId(exportJob);
            try
            {
                // Any exception from the lookup, not only a missing id, is logged with the id. The
                // job then ends before the try/finally, so no temporary folder is made and no
                // follow-up job is queued in this case.
                m_cadFile = DocServices.Instance.GetFileByVersionId(Connection, fileVersionId);
            }
            catch
            {
                string getFileMessage = string.Format(format: Resource.InvalidFileVersionId, arg0: fileVersionId);
                context.Log(message: getFileMessage, type: MessageType.Error);
                return JobOutcome.Failure;
            }

            // Captured before the try so the finally block can queue follow-up jobs for this exact
            // version even when the upload loop fails or throws.
            FileVersion importFileVersion = m_cadFile.FileVersion;

            // Filled only in the finally block, by GetUpdateJobOption.
            ExportJobType flags =
                default (ExportJobType); // -- flags for effectiveness, update properties and document extension attachment

            try
            {
                // A file checked out by anyone stops the job. The log names the user holding it,
                // found through the admin service by the checked-out user id.
                if (m_cadFile.CheckedOut)
                {
                    string checkedOutUserName = Connection.WebServiceManager.AdminService
                                                          .GetUserByUserId(m_cadFile.CheckedOutUserId).Name;
                    string checkedOutMessage = string.Format(format: Resource.ErrVaultCadFileIsCheckedOut,
                                                             arg0: m_cadFile.Name,
                                                             arg1: checkedOutUserName);
                    context.Log(message: checkedOutMessage, type: MessageType.Error);
                    return JobOutcome.Failure;
                }

                // Only the newest version of the newest revision may be exported. Retry is turned
                // off because a later attempt would find the same historical version.
                if (!m_cadFile.RevisionInfo.IsTipVersionOfTipRevision)
                {
                    context.Log(message: string.Format(format: Resource.HistoricalVersionError, arg0: Extension.ToUpper()),
                                type: MessageType.Error);
                    context.AllowRetry = false;
                    return JobOutcome.Failure;
                }

                // Retrieve the parent folder; track the download directory so we can clean it up under all
                // conditions
                // Download the file.
                m_parentFolder = m_cadFile.ParentFolders[0];
                // A GUID-named folder gives each run its own download location. It is assigned
                // before the download so that the finally block can remove it even if the download
                // throws.
                m_strDownloadDirectory = FileSystemRequest
                    .GetTemporaryDirectory(Guid.NewGuid().ToString()).FullName;

                // The source's vault folder is mapped under the temporary directory, and the
                // source file name is joined to it to form the local input path of the export.
                string localPath = RequestWrapper.LocalPathFromVirtualPathRequestWrapper(virtualPath: m_parentFolder.FullName,
                                                                                         virtualRoot: VIRTUAL_ROOT,
                                                                                         localRoot: m_strDownloadDirectory);
                string fileName = Path.Combine(path1: localPath, path2: m_cadFile.Name);

                // Must run after m_strDownloadDirectory is set, because every downloaded path is
                // mapped under that directory. It throws on the first failed download, and that
                // exception leaves Execute through the finally block.
                DownloadFileAndDependents();

                // The generator singleton works in the source file's local folder until CleanUp
                // releases it in the finally block.
                DWFCreateCenter.Instance.WorkingFolder = localPath;

                // Retrieve publish options

                PublishOptions activePublishOptions = optionManager.PublishOptions;

                bool shouldExportedFileAttached;
                // The subclass may point m_parentFolder elsewhere, and it sets
                // m_shouldSyncStateAndRevision, which ComputeFileName reads next, so this call has
                // to come before naming.
                if (GetProviderOptions(localPathWithFileName: fileName,
                                       downloadDirectory: m_strDownloadDirectory,
                                       publishOptions: activePublishOptions,
                                       context: context,
                                       parentFolder: ref m_parentFolder,
                                       shouldFileAttached: out shouldExportedFileAttached,
                                       shouldSyncStateAndRevision: out m_shouldSyncStateAndRevision)
                    == JobOutcome.Failure)
                {
                    return JobOutcome.Failure;
                }

                // Built-in naming rule, used only when no rule is configured. With
                // SupportedExtensions of ipt and iam the string is
                // \.(ipt|iam)$/<_name_><_underscore_><Revision><_ext_>: two parts split by a
                // slash, which GetMatchingNamingRule turns into one rule.
                const string namingTag = "_name_";
                const string underscoreTag = "_underscore_";
                const string revisionTag = "<Revision>";
                const string extTag = "_ext_";
                string formatString = string.Format(@"\.({0})$/<{1}><{2}>{3}<{4}>",
                                                    string.Join(separator: "|", value: SupportedExtensions),
                                                    namingTag,
                                                    underscoreTag,
                                                    revisionTag,
                                                    extTag);
                // An Extension of pdf, for example, gives .pdf.
                string extension = $".{Extension}";
                PropertyDefinitionDictionary activeFilePropDefs;
                Dictionary<PropertyDefinition, PropertyValue> propDefToValueMap;
                // A null name, from no matching rule or an invalid result, falls back to the
                // source name plus the extension, so Part1.ipt becomes Part1.ipt.pdf. The out
                // values carry the property data that UpdateFileProperties reuses, and they stay
                // null when the rule had no property tags.
                string exportedFileName = ComputeFileName(extension: extension,
                                                          defaultNamingHistorical: formatString,
                                                          activeFilePropertyDefs: out activeFilePropDefs,
                                                          propDefToValueMap: out propDefToValueMap)
                                          ?? m_cadFile.Name + extension;

                // perform the actual DWF creation
                m_publishResult = CreateExportedFile(srcPath: fileName,
                                                     filePath: Path.Combine(path1: localPath, path2: exportedFileName),
                                                     layout: null);

                // Failure statuses are turned into text by GetPublishFailureMessage, which a
                // subclass may override.
                if (m_publishResult.Status != DWFGeneratorStatusEnum.Success)
                {
                    string publishFailureMessage = GetPublishFailureMessage(status: m_publishResult.Status);
                    context.Log(message: publishFailureMessage, type: MessageType.Error);
                    // job failure will be based on number of export job failures.
                    return JobOutcome.Failure;
                }

                // A successful status with no names ends the job as Failure without any log entry.
                if (m_publishResult.Names == null)
                {
                    return JobOutcome.Failure;
                }

                // Old design-representation attachments of the source that have the same extension
                // as the first output are detached before the upload. Their master ids are kept so
                // that reusing those files below skips the dependency check.
                IEnumerable<long> removedFileMasterIds =
                    RemoveDesignRepresentationFileAttachment(extension: Path.GetExtension(path: m_publishResult.Names[0]));

                // Each produced file goes through all steps (add or find, sync, check in, attach,
                // publish) before the next one starts. Null or empty entries in Names are skipped.
                for (int i = 0; i < m_publishResult.Names.Length; i++)
                {
                    // 3652 Add support to handle external dependency return zero
                    if (!String.IsNullOrEmpty(value: m_publishResult.Names[i]))
                    {
                        // The vault target keeps the local file name and sits in m_parentFolder,
                        // so a folder full name F and a file X.pdf give F/X.pdf.
                        string localFileNameWithExt = Path.GetFileName(path: m_publishResult.Names[i]);
                        string vaultFilePath =
                            m_parentFolder.FullName + VIRTURAL_PATH_SEPARATOR + localFileNameWithExt;

                        File destFile = RequestWrapper.FindFileByPath(virtualPathName: vaultFilePath);
                        // Only a newly added file counts as a property sync. The flag later picks
                        // SyncPropertiesComment over UpdateFileComment as the check-in comment.
                        bool shouldSyncProperties = destFile == null;
                        if (shouldSyncProperties)
                            // No matching Vault file; create new file
                        {
                            // New outputs are added as DesignRepresentation files from the local
                            // export. They are then checked out and checked in again below, so the
                            // properties can be written.
                            destFile = RequestWrapper.AddFileRequestWrapper(parentFolder: m_parentFolder,
                                                                            localFilePath: m_publishResult.Names[i],
                                                                            fileComment: Resource.CreateFileComment,
                                                                            UDPs: null,
                                                                            bomData: null,
                                                                            classification: FileClassification.DesignRepresentation,
                                                                            false);
                        }
                        // Do not allow if the existing file is used by other files
                        else if (removedFileMasterIds == null ||
                                 !removedFileMasterIds.Contains(value: destFile.MasterId))
                        {
                            // Looks for files that depend on the existing output: parent
                            // Dependency associations, with no recursion and no children. If any
                            // exist, overwriting is refused, and the log uses the service error
                            // parser's message for code 1008, formatted with the vault path.
                            var associations =
                                Connection.WebServiceManager.DocumentService.GetFileAssociationLitesByIds(new[]
                                                                                                          {
                                                                                                              destFile.EntityIterationId
                                                                                                          },
                                                                                                          FileAssocAlg
                                                                                                              .Actual,
                                                                                                          FileAssociationTypeEnum
                                                                                                              .Dependency,
                                                                                                          false,
                                                                                                          FileAssociationTypeEnum
                                                                                                              .None,
                                                                                                          false, false,
                                                                                                          false, false);
                            if (associations != null && associations.Any())
                            {
                                string errFileNotCheckin =
                                    new VQInternal.VaultServiceErrorExceptionParser().GetMessage(1008);
                                context.Log(message: string.Format(format: errFileNotCheckin, arg0: vaultFilePath),
                                            type: MessageType.Error);
                                return JobOutcome.Failure;
                            }
                        }

                        // Set when lifecycle sync fails in a way the job tolerates for now. The
                        // file is still checked in, attached and published, and the job returns
                        // Failure at the end of this iteration.
                        bool shouldUndoCheckout = false;
                        if (m_shouldSyncStateAndRevision)
                        {
                            // Determines if state of existing file needs to be forcibly set. This would only be true if the
                            // pre-existing file was left in a state that allowed changing the properties but NOT changing the
                            // state (e.g.. In Work or In Review by security service when user is ex CAD user). In those
                            // circumstances, we need to bypass the state change security check by using the fileservices API
                            // directly.
                            try
                            {
                                // Determine target lifecycle state based on state of CAD model
                                LfCycDef destLcDef = Connection.WebServiceManager.LifeCycleService
                                                               .GetLifeCycleDefinitionsByIds(new[]
                                                                                             {
                                                                                                 destFile.LifecycleInfo.DefinitionId
                                                                                             }).First();

                                // The target state is chosen from the destination file's own
                                // lifecycle definition. The kind of the source state (released,
                                // obsolete or work in progress) narrows the candidates, and then
                                // its name picks one.
                                LfCycState destState = GetDestinationState(srcState: m_cadFile.LifecycleInfo,
                                                                           destLcDef: destLcDef);
                                if (destState == null)
                                {
                                    // State not found transitional state so just reset the status
                                    context.Log(message: String.Format(format: Resource.SyncStateError, arg0: Extension.ToUpper(),
                                                                       arg1: String.Format(format: Resource.StateNotDefinedError,
                                                                                           arg0: m_cadFile.LifecycleInfo.StateName,
                                                                                           arg1: destLcDef.DispName)),
                                                type: MessageType.Error);
                                    shouldUndoCheckout = true;
                                }
                                else if(destState.Id != destFile.LifecycleInfo.StateId)
                                {
                                    // The state is set by master id through the extensions
                                    // service, with the chosen state's first CommArray entry, or
                                    // null when there is none. A null, empty or id-less reply ends
                                    // the job as Failure without a log entry.
                                    long[] fileMasterIds = new[] { destFile.ServerState.MasterId };
                                    long[] lfCycStateIds = new[] { destState.Id };
                                    Autodesk.Connectivity.WebServices.File[] files = Connection.WebServiceManager.DocumentServiceExtensions.UpdateFileLifeCycleStates(fileMasterIds, lfCycStateIds, destState.CommArray.FirstOrDefault());
                                    if (files == null || !files.Any() || files[0] == null || files[0].Id <= 0)
                                        return JobOutcome.Failure;

                                    // The returned server object replaces destFile, so the
                                    // revision check and the check-out see the new state and
                                    // version.
                                    destFile = new Services.Document.File(files[0]);
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any exception in state sync is logged and deferred through
                                // shouldUndoCheckout instead of stopping the upload. This includes
                                // SingleOrDefault in PickDestinationState meeting two matching
                                // states.
                                context.Log(message: String.Format(format: Resource.SyncStateError, arg0: Extension.ToUpper(),
                                                                   arg1: ExceptionParser.GetMessage(exception: ex)),
                                            type: MessageType.Error);
                                shouldUndoCheckout = true;
                            }

                            // The revision is synced whenever the labels differ, even if state
                            // sync failed just above. Equal labels skip this block.
                            if (destFile.ServerState.FileRev.Label != m_cadFile.ServerState.FileRev.Label)
                            {
                                // Change the revision number.
                                try
                                {
                                    // Get revision definition ids of source and destination
                                    long destRevDefId = destFile.ServerState.FileRev.RevDefId;
                                    // Only the source definition id is sent. The destination id is
                                    // kept only to choose between the two update calls.
                                    long srcRevDefId = m_cadFile.ServerState.FileRev.RevDefId;

                                    // Set id array for revision update
                                    long[] fileIds = { destFile.FileVersion.VersionId };
                                    long[] revDefIds = { srcRevDefId };
                                    string[] newLabels = { m_cadFile.ServerState.FileRev.Label };
                                    Autodesk.Connectivity.WebServices.File[] destFileArray = null;
                                    try
                                    {
                                        // Update the revision number only. This will throw the first time the numbers are modified 
                                        // because the new and old revdef IDs are different.
                                        destFileArray =
                                            Connection.WebServiceManager.DocumentServiceExtensions
                                                      .UpdateFileRevisionNumbers(fileIds, newLabels,
                                                                                 Resource.SyncRevisionComment);
                                    }
                                    catch
                                    {
                                        // If the revision numbers values are the same, then the update revision number service 
                                        // will throw an exception. For this, we will use the UpdateRevisionDefinitionAndNumbers
                                        // service call, which will update the revision definitions and revision number.
                                        if (destRevDefId != srcRevDefId)
                                        {
                                            // Fallback when the label-only call throws. With
                                            // different definition ids, both definition and label
                                            // are taken from the source. With equal ids the
                                            // exception is rethrown to the outer catch, which logs
                                            // SyncRevisionError and fails the job.
                                            destFileArray =
                                                Connection.WebServiceManager.DocumentServiceExtensions
                                                          .UpdateRevisionDefinitionAndNumbers(fileIds, revDefIds,
                                                                                              newLabels,
                                                                                              Resource.SyncRevisionComment);
                                        }
                                        else
                                        {
                                            throw;
                                        }
                                    }

                                    // A missing or id-less result fails the job without a log
                                    // entry, unlike the exception path.
                                    if (destFileArray == null || !destFileArray.Any() ||
                                        destFileArray[0] == null || destFileArray[0].Id <= 0)
                                        return JobOutcome.Failure;

                                    destFile = new Services.Document.File(apiObject: destFileArray[0]);
                                }
                                catch (Exception e)
                                {
                                    context.Log(message: String.Format(format: Resource.SyncRevisionError,
                                                                       arg0: Extension.ToUpper(),
                                                                       arg1: ExceptionParser.GetMessage(exception: e)),
                                                type: MessageType.Error);
                                    return JobOutcome.Failure;
                                }
                            }
                        }

                        // New and existing targets alike are checked out to this machine with the
                        // exported file as the local path, so the check-in below takes its content
                        // from that same path.
                        RequestWrapper.CheckoutLatestFileVersionRequestWrapper(fileVersion: destFile,
                                                                               destFolder: m_parentFolder,
                                                                               machineName: Environment.MachineName,
                                                                               localFilePath: m_publishResult.Names[i],
                                                                               comment: String.Empty,
                                                                               bomData: null,
                                                                               syncProvider: null);
                        try
                        {
                            // Properties are written between check-out and check-in. If either
                            // step throws, the check-out is undone and the exception leaves
                            // Execute through the finally block.
                            UpdateFileProperties(file: destFile, activeFilePropDefs: activeFilePropDefs, propDefToValueMap: propDefToValueMap);

                            RequestWrapper.CheckinFileVersionWithDependenciesRequestWrapper(fileVersion: destFile,
                                                                                            comment: shouldSyncProperties
                                                                                                ? Resource.SyncPropertiesComment
                                                                                                : Resource.UpdateFileComment,
                                                                                            obsolete: false,
                                                                                            localFilePath: m_publishResult.Names[i],
                                                                                            dependencies: null,
                                                                                            BOMRelativeFilePath: destFile
                                                                                               .Name,
                                                                                            BOMData: null,
                                                                                            matchingBOMData: false,
                                                                                            knowledgeVaultOverRoute: false,
                                                                                            isMultiSiteSyncFile: false);
                        }
                        catch (Exception ex)
                        {
                            RequestWrapper.UndoCheckoutRequestWrapper(fileVersion: destFile,
                                                                      localFilePath: null);
                            throw ex;
                        }

                        // The option comes from GetProviderOptions. The attachment goes on the
                        // source version captured before the loop, and any error there ends the
                        // job after FileAttachmentError is logged.
                        if (shouldExportedFileAttached)
                        {
                            // Add design representation file as an attachment to the source document
                            try
                            {
                                AddDesignRepresentationFileAttachment(fileVersion: destFile.FileVersion,
                                                                      versionId: importFileVersion.VersionId);
                            }
                            catch
                            {
                                context.Log(message: string.Format(format: Resource.FileAttachmentError, arg0: Extension.ToUpper()),
                                            type: MessageType.Error);
                                return JobOutcome.Failure;
                            }
                        }

                        // Publish settings are read again for each output from the
                        // PublishProjectFiles category. A null or empty Publish_Folder_Location
                        // turns local publishing off, and Publish_Folder_Structure is read only
                        // when a location is set.
                        BasePublishOption projectFilesOptions = activePublishOptions.OptionByCategory(category: OptionCategory.PublishProjectFiles);
                        var exportPublishFolderLocation = (string) projectFilesOptions.NameValueMap[
                            key: "Publish_Folder_Location"];
                        if (!string.IsNullOrEmpty(value: exportPublishFolderLocation))
                        {
                            var isFilePublishFolderStructure =
                                (bool) projectFilesOptions.NameValueMap[key: "Publish_Folder_Structure"];
                            // A false result fails the job. False comes from a null version, a
                            // copy exception, or, in structure mode, no local folder being formed
                            // for the last parent.
                            if (!CopyFileToPublishFolder(fileVersion: destFile.FileVersion,
                                                         publishFolderPath: exportPublishFolderLocation,
                                                         isFilePublishFolderStructure: isFilePublishFolderStructure, 
                                                         exportedFileName: m_publishResult.Names[i]))
                            {
                                context.Log(message: string.Format(format: Resource.FilePublicationError, arg0: Extension.ToUpper()),
                                            type: MessageType.Error);
                                return JobOutcome.Failure;
                            }
                        }

                        if (shouldUndoCheckout)
                        {
                            return JobOutcome.Failure;
                        }
                    }
                }
            }
            finally
            {
                // Runs on every exit from the try, including exceptions. It releases the generator
                // with releaseAll false and deletes the download directory, swallowing errors from
                // both.
                CleanUp(downloadDirectory: m_strDownloadDirectory, alwaysRelease: false);

                //3652 Update effectiveness job and sync job to obey configured job retry count and job retry interval
                var currentRetryTrial = JobQueueOptionsCache.Instance.JobQueueRetryDisplay;
                // The run counts as the last trial when the cached retry display is 0 or the raw
                // job's RetriesCount equals it. For example, a display of 3 with RetriesCount 3
                // allows queuing, while RetriesCount 1 does not.
                var isLastRetryTrial = currentRetryTrial == 0
                                    || (job.Params.TryGetValue(key: "RetriesCount", out var retryCount)
                                        && Convert.ToInt32(value: retryCount) == currentRetryTrial);

                // Follow-up jobs are queued here whether the export succeeded, failed or threw, as
                // long as the job asks for one and this is the last trial.
                var updateJobAllowed = exportJob           != null
                                    && GetUpdateJobOption(job: exportJob, flags: out flags)
                                    && importFileVersion   != null
                                    && isLastRetryTrial; // after last retry trial only

                if (updateJobAllowed)
                {
                    var shouldDwf     = (flags & ExportJobType.Dwf)             != 0;
                    var shouldPdf     = (flags & ExportJobType.Pdf)             != 0;
                    var shouldDxf     = (flags & ExportJobType.Dxf)             != 0;
                    var shouldDxfFlat = (flags & ExportJobType.DxfFlatPattern)  != 0;
                    var shouldStp     = (flags & ExportJobType.Stp)             != 0;

                    // Only one follow-up job is queued: the first that applies, in the order DXF,
                    // STEP, PDF, DWF. The remaining flags are handed on to that job so it can
                    // queue the next one. Example: Dwf | Pdf queues a PdfCreateJob with
                    // updateViewOption true, which, when run through this class, queues a
                    // DwfCreateJob.
                    IJob addJob = null;
                    if (shouldDxf || shouldDxfFlat)
                    {
                        // DXF and flat-pattern requests are merged into one DXF job type by
                        // ConvertToDxfType.
                        DxfCreateJob.DxfLcTypes dxfType = DxfCreateJob.ConvertToDxfType(isDxf2D: shouldDxf, isFlatPattern: shouldDxfFlat);
                        addJob = new DxfCreateJob(vaultName: exportJob.VaultName,
                                                  fileVersionId: importFileVersion.VersionId,
                                                  fileName: importFileVersion.Name,
                                                  updateView: shouldDwf,
                                                  updatePdf: shouldPdf,
                                                  updateStp: shouldStp,
                                                  dxfTypes: dxfType);
                    }
                    else if (shouldStp)
                    {
                        addJob = new StepCreateJob(vaultName: exportJob.VaultName,
                                                  fileVersionId: importFileVersion.VersionId,
                                                  fileName: importFileVersion.Name,
                                                  updateView: shouldDwf,
                                                  updatePdf: shouldPdf);
                    }
                    else if (shouldPdf)
                    {
                        addJob = new PdfCreateJob(vaultName: exportJob.VaultName,
                                                  fileVersionId: importFileVersion.VersionId,
                                                  fileName: importFileVersion.Name,
                                                  updateViewOption: shouldDwf);
                    }
                    else if (shouldDwf)
                    {
                        addJob = new DwfCreateJob(vaultName: exportJob.VaultName,
                                                  fileVersionId: importFileVersion.VersionId,
                                                  fileName: importFileVersion.Name);
                    }
                    if (addJob != null)
                    {
                        // After queuing, the job type is also recorded through CipService as a
                        // background command.
                        AddJob(addJob: addJob);
                        CipService.RecordCommandExecuted(commandName: addJob.JobType,
                                                         context: CommandContext.Background);
                    }
                }
            }
            // Reached only when every produced file passed without an early return. A deferred
            // lifecycle failure has already returned Failure inside the loop.
            return JobOutcome.Success;
        }

        /// <summary>
        /// A job type matches when, lower-cased, it starts with the prefix, a dot and one supported
        /// extension. Anything after that is ignored, so prefix.ipt.extra also matches when ipt is
        /// supported.
        /// </summary>
        public override bool CanProcess(string jobType) => SupportedExtensions
           .Any(ext => jobType.ToLower().StartsWith((GetJobPrefix() + $".{ext}").ToLower()));

        #endregion Overrides

        #region Protected Methods

        /// <summary>
        /// Virtual so a subclass can phrase generator failures its own way; the default uses the
        /// generator's utility.
        /// </summary>
        protected virtual string GetPublishFailureMessage(DWFGeneratorStatusEnum status)
            => DWFGenerator.Util.GetPublishFailureMessage(status: status);

        /// <summary>
        /// Copies every key and value of the job's Params into JobParamInfo entries. It then queues
        /// the job on the current connection with its type, description and priority, and ignores a
        /// null job.
        /// </summary>
        protected void AddJob(IJob addJob)
        {
            if (addJob == null)
            {
                return;
            }

            var jobParamList = new List<JobParamInfo>();
            foreach (string key in addJob.Params.Keys)
            {
                jobParamList.Add(item: new JobParamInfo(name: key, value: addJob.Params[key: key]));
            }
            JobQueueServices.Instance.AddJob(vdfConn: Connection, type: addJob.JobType, jobParams: jobParamList,
                                             description: addJob.Description, priority: addJob.Priority);
        }

        /// <summary>
        /// Helper for GetProviderOptions implementations. It reads As_Attachment,
        /// Upload_To_Source_FileLoc, Upload_Vault_Path and Sync_LCState_And_Revision_As_Source from
        /// one option set, and each bool cast throws if its value is not a bool.
        /// </summary>
        protected void GetProviderPublishOptions(BasePublishOption publishOptions,
                                                 ref Folder parentFolder, //in-out parameter; see Upload To Folder Inventor Settings
                                                 out bool shouldExportedFileAttached,
                                                 out bool m_shouldSyncStateAndRevision)//inout
        {
            shouldExportedFileAttached =
                (bool) publishOptions.NameValueMap[key: "As_Attachment"];
            // When the output should not go to the source folder, the configured vault path
            // replaces parentFolder. A path that resolves to no folder throws a
            // JobFrameworkException for display, naming the extension and the path.
            if (!(bool) publishOptions.NameValueMap[key: "Upload_To_Source_FileLoc"])
            {
                // Publish Project Files section
                //     Upload to source folder = false
                //     For Project Files..., Upload to:  Vaultpath = value
                //Update m_parentFolder with the Upload to folder
                var vaultPath = publishOptions.NameValueMap[key: "Upload_Vault_Path"].ToString();

                parentFolder = RequestWrapper.GetFolderByPathRequestWrapper(virtualPath: vaultPath);
                if (parentFolder == null)
                {
                    throw new JobFrameworkException(
                        message: string.Format(format: Resource.ErrVaultPathDoesNotExist, arg0: Extension.ToUpper(), arg1: vaultPath),
                        displayToUser: true);
                }
            }

            // The out parameter has the same name as the field and hides it here, so only the
            // parameter is written.
            m_shouldSyncStateAndRevision =
                (bool) publishOptions.NameValueMap[key: "Sync_LCState_And_Revision_As_Source"];
        }

        /// <summary>
        /// Downloads the source version together with everything it references, recursively, plus
        /// its attachments and hidden files, into m_strDownloadDirectory. It relies on m_cadFile
        /// and m_strDownloadDirectory being set, which Execute does first.
        /// </summary>
        public void DownloadFileAndDependents()
        {
            var fileIds = new[] {m_cadFile.FileVersion.VersionId};
            List<List<FileVersion.Path>> resolvedPaths =
                DocServices.Instance.GetRevisionAssociatedFilePaths(Connection: Connection, revisionIds: fileIds,
                                                                    relAssoc: DocFileAssociationTypeEnum.None,
                                                                    topAssoc: false, Attachments: DocFileAssociationTypeEnum.AttachmentFile,
                                                                    recurse: true, parentIsLibraryMember: false, includeHidden: true, isLightweight: true);
            // A null result, or a null first list, downloads nothing and raises no error. The
            // first list belongs to the single version id that was asked for.
            if (resolvedPaths == null)
            {
                return;
            }
            List<FileVersion.Path> filePathsToBeDownloaded = resolvedPaths[index: 0];
            if (filePathsToBeDownloaded == null)
            {
                return;
            }

            // Download files
            var resolveSettings = new FileResolutionSettings();
            // The same vault-to-local mapping is given twice, to the resolve settings' PathMap and
            // as the target of each download, so resolution and download use the same local paths.
            FillLocalPathAndPathMap(filePaths: filePathsToBeDownloaded, resolveSettings: resolveSettings);
            // ToDictionary is keyed by FileVersion, so a version that appeared twice in the list
            // would throw ArgumentException.
            var failedDependencies =
                FileUtils.DownloadFiles(connection: Connection,
                                        fileVrsnsAndToPaths: filePathsToBeDownloaded.ToDictionary(x => x.FileVersion,
                                                                                       x => RequestWrapper.LocalPathFromVirtualPathRequestWrapper(virtualPath: x.VirtualPath,
                                                                                                                                                  virtualRoot: VIRTUAL_ROOT,
                                                                                                                                                  localRoot: m_strDownloadDirectory)),
                                        downloadDirPath: m_strDownloadDirectory,
                                        updatePath: true,
                                        resolveSettings: resolveSettings)
                                  .FileResults.Where(x => x.Exception != null);

            // Only the first failed file's exception is rethrown; the others are dropped.
            if (failedDependencies.Any())
            {
                throw failedDependencies.First().Exception;
            }
        }

        /// <summary>
        ///  Download Inventor Project File to the specified directory and
        ///  return a full path to that file on local system
        /// 
        ///  Set the return result as null on a failure
        /// </summary>
        public string DownloadInventorProjectFileAndReturnPath(string downloadDirectory)
        {
            // Null stays the result when no project file is found, and any error while forming the
            // path or downloading also gives null rather than an exception.
            string projectFilePath = null;
            File projectFile = GetDefaultInventorProjectFile();
            if (projectFile != null)
            {
                try
                {
                    // The project file goes under downloadDirectory, at the local image of its
                    // first vault parent folder.
                    projectFilePath = Path.Combine(path1: RequestWrapper.LocalPathFromVirtualPathRequestWrapper(virtualPath: projectFile.ParentFolders[0].FullName,
                                                                                                                virtualRoot: VIRTUAL_ROOT,
                                                                                                                localRoot: downloadDirectory),
                                                   path2: projectFile.Name);

                    RequestWrapper.DownloadFileVersionRequestWrapper(fileVersion: projectFile.FileVersion,
                                                                     localPath: projectFilePath,
                                                                     syncProvider: VaultUtils.CommandMultiSiteSyncProvider);
                }
                catch
                {
                    return null;
                }
            }
            return projectFilePath;
        }

        #endregion Protected Methods

        #region File Copy

        //3066 Publish to public folder structure is the same structure where the file is located in vault
        private bool CopyFileToPublishFolder(FileVersion fileVersion,
                                             string publishFolderPath,
                                             bool isFilePublishFolderStructure, string exportedFileName)
        {
            // Copies the exported file into publishFolderPath under the vault file's name. The
            // result starts false and stays false for a null version or an empty path.
            bool result = false;

            if (fileVersion == null || string.IsNullOrEmpty(value: publishFolderPath))
            {
                return result;
            }
            var rootFolderInfo = new DirectoryInfo(path: publishFolderPath);

            // The root folder is created when it does not exist yet.
            if (!rootFolderInfo.Exists)
            {
                FileSystemRequest.CreateLocalDirectory(directory: rootFolderInfo.FullName);
            }

            // Structure mode rebuilds each vault parent folder's path under the root and copies
            // the file into it, once per parent folder. The other mode copies straight into the
            // root.
            if (isFilePublishFolderStructure)
            {
                var parentFolders = RequestWrapper.GetParentFolders(file: fileVersion.File);
                foreach (Folder folder in parentFolders)
                {
                    // Create directory 
                    var vFolder = VirtualFolder.FromVirtualFolderPath(pathString: folder.FullName);
                    DirectoryInfo targetFolderInfo = null;

                    // Each sub-folder path of the vault folder is formed and created locally in
                    // turn. targetFolderInfo ends as the last non-empty path formed, which is
                    // where the copy lands.
                    var directories = vFolder.GetSubFolderPaths();
                    foreach (var directory in directories)
                    {
                        string strFolder = directory.FormLocalPath(rootFolder: rootFolderInfo.FullName);

                        if (!string.IsNullOrEmpty(value: strFolder))
                        {
                            targetFolderInfo = new DirectoryInfo(path: strFolder);

                            if (!targetFolderInfo.Exists)
                            {
                                FileSystemRequest.CreateLocalDirectory(directory: targetFolderInfo.FullName);
                            }
                        }
                    }

                    if (targetFolderInfo != null)
                    {
                        // The file name is joined to the folder path with a separator. The
                        // result is true only when the last parent
                        // folder copied.
                        string fullpathWithFilename = Path.Combine(path1: targetFolderInfo.FullName, path2: fileVersion.File.Name);

                        result =
                            CopyFileToPublishFolderInternal(fullpathWithFilename: fullpathWithFilename, exportedFileName: exportedFileName);
                    }
                }
            }
            else
            {
                // A trailing separator is used as is; otherwise Path.Combine adds one. So C:\Out\
                // and C:\Out both give C:\Out\Name.pdf.
                string fullpathWithFilename = publishFolderPath.EndsWith(Path.DirectorySeparatorChar.ToString())
                                                  ? publishFolderPath + fileVersion.File.Name
                                                  : Path.Combine(path1: publishFolderPath, path2: fileVersion.File.Name);
                result = CopyFileToPublishFolderInternal(fullpathWithFilename: fullpathWithFilename, exportedFileName: exportedFileName);
            }
            return result;
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Releases the generator, then deletes the download directory. Release errors are
        /// swallowed here and DeleteLocalDirectory swallows its own, so cleanup does not throw. The
        /// default releases everything, and Execute passes false.
        /// </summary>
        private void CleanUp(string downloadDirectory, bool alwaysRelease = true)
        {
            try
            {
                DWFCreateCenter.Instance.Release(releaseAll: alwaysRelease);
            }
            catch
            {
            }
            DeleteLocalDirectory(downloadDirectory: downloadDirectory);
        }

        private bool CopyFileToPublishFolderInternal(string fullpathWithFilename, string exportedFileName)
        {
            try
            {
                // An existing target's attributes are reset to Normal first, so a read-only copy
                // left by an earlier run can be overwritten.
                if (System.IO.File.Exists(path: fullpathWithFilename))
                {
                    FileSystemRequest.SetFileAttributes(filePath: fullpathWithFilename,
                                                        attributes: FileAttributes.Normal);
                }
                // A missing exported file is skipped silently and still reports true; only an
                // exception reports false.
                if (System.IO.File.Exists(path: exportedFileName))
                    FileSystemRequest.CopyLocalFile(sourceFilePath: exportedFileName,
                                                    destinationFilePath: fullpathWithFilename, overwrite: true);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void DeleteLocalDirectory(string downloadDirectory)
        {
            try
            {
                // A null or empty path has nothing to delete.
                if (string.IsNullOrEmpty(value: downloadDirectory))
                {
                    return;
                }
                DirectoryInfo directoryInfo = new DirectoryInfo(path: downloadDirectory);
                if (directoryInfo.Exists)
                {
                    RequestWrapper.DeleteLocalDirectoryRequestWrapper(directoryInfo: directoryInfo);
                }
            }
                // 35780 Block exception propagation during cleanup which might cause job failure state after completion
            catch (Exception)
            {
            }
        }

        #endregion Cleanups

        #region Inventor project file

        private File GetDefaultInventorProjectFile()
        {
            // First tries the user-specified project file name, looked up on the server. Failing
            // that, it asks for the project file location and looks that path up. The result is
            // null when both attempts give nothing.
            File result = null;

            // Get the current IPJ file name
            var getUserSpecifiedIpjRequest = new GetUserSpecifiedInventorProjectFile();
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request: getUserSpecifiedIpjRequest);
            string projectFileName = getUserSpecifiedIpjRequest.Result;

            if (projectFileName != null)
            {
                // Request file from server
                var getMatchingIpjRequest = new GetInventorProjectFile(connection: Connection, projectFileName: projectFileName);

                RequestRuntimeManager.Instance.RequestExecutor.Execute(request: getMatchingIpjRequest);
                result = getMatchingIpjRequest.Result;
            }

            // Reached both when no name was specified and when the named file was not found on the
            // server.
            if (result == null)
            {
                // Ask which IPJ should be used if not specified by user
                var getProjectFileLocationRequest = new GetInventorProjectFileLocation(connection: Connection);
                RequestRuntimeManager.Instance.RequestExecutor.Execute(request: getProjectFileLocationRequest);
                string ipjFileSystemPath = getProjectFileLocationRequest.Result;

                if (!string.IsNullOrEmpty(value: ipjFileSystemPath))
                {
                    // Request file from server
                    FindFileByPath getFile = new FindFileByPath(Connection: Connection, virtualPath: ipjFileSystemPath);
                    RequestRuntimeManager.Instance.RequestExecutor.Execute(request: getFile);
                    result = getFile.Result;
                }
            }

            return result;
        }

        #endregion

        #region DWP & DWF & DXF

        private void FillLocalPathAndPathMap(List<FileVersion.Path> filePaths,
                                             FileResolutionSettings resolveSettings)
        {
            foreach (FileVersion.Path prop in filePaths)
            {
                // Each version's PathMap entry is keyed by a new EntityInstance wrapping it and
                // gets the same local path DownloadFileAndDependents downloads it to.
                var entityInstance = new EntityInstance(entity: prop.FileVersion);
                resolveSettings.PathMap[dataObject: entityInstance] =
                    RequestWrapper.LocalPathFromVirtualPathRequestWrapper(virtualPath: prop.VirtualPath,
                                                                          virtualRoot: VIRTUAL_ROOT,
                                                                          localRoot: m_strDownloadDirectory);
            }
        }

        private LfCycState GetDestinationState(IFileLifecycleInfo srcState, LfCycDef destLcDef)
        {
            // Null inputs give null, which Execute logs as a state-not-defined error and defers
            // through shouldUndoCheckout.
            if (srcState == null || destLcDef == null)
            {
                return null;
            }

            LfCycState destState = null;
            // The candidates are released states for a consumable source, obsolete states for an
            // obsolete source, and all remaining states otherwise.
            if (srcState.IsConsumable)
                // More than one released state - pick the default
            {
                destState = PickDestinationState(destStateCandidates: destLcDef.StateArray.Where(predicate: x => x.ReleasedState),
                                                 preferredStateName: srcState.StateName);
            }
            else if (srcState.IsObsolete)
            {
                // More than one obsolete state - pick the default
                destState = PickDestinationState(destStateCandidates: destLcDef.StateArray.Where(predicate: x => x.ObsoleteState),
                                                 preferredStateName: srcState.StateName);
            }
            else
            {
                // More than one wip state - pick the default...all are <wip>
                destState = PickDestinationState(destStateCandidates: destLcDef.StateArray.Where(predicate: x => !x.ReleasedState && !x.ObsoleteState),
                                                 preferredStateName: srcState.StateName);
            }
            return destState;
        }

        private static LfCycState PickDestinationState
            (IEnumerable<LfCycState> destStateCandidates, string preferredStateName)
        {
            // Empty candidates give null.
            if (destStateCandidates == null || !destStateCandidates.Any())
            {
                return null;
            }

            // Picks the candidate whose display name equals the source state name, ignoring case
            // under the current culture; next the single default state; last the first candidate.
            // With a source state Released and candidates Released and Approved, Released wins.
            // SingleOrDefault throws if two candidates pass the same test.
            LfCycState destinationState = destStateCandidates.SingleOrDefault(predicate: x => string.Equals(a: x.DispName, b: preferredStateName,
                                                                    comparisonType: StringComparison.CurrentCultureIgnoreCase));
            if (destinationState == null)
            {
                destinationState = destStateCandidates.SingleOrDefault(predicate: x => x.IsDflt);
            }
            if (destinationState == null)
            {
                // Safe to call here because the candidates were checked to be non-empty above.
                destinationState = destStateCandidates.First();
            }
            return destinationState;
        }

        /// <summary>
        /// Copies source property values onto file, but only for definitions bound to file's
        /// category as user-defined property behaviors. All values are written in one
        /// UpdateFileProperties call on the file's master id.
        /// </summary>
        public void UpdateFileProperties(File file,
                                         PropertyDefinitionDictionary activeFilePropDefs,
                                         Dictionary<PropertyDefinition, PropertyValue> propDefToValueMap)
        {
            // Without data from ComputeFileName, the source's active user-defined properties are
            // queried here, without system ones. The result stays local to this call, so each call
            // queries again.
            if (activeFilePropDefs == null)
            {
                QueryProperties(parentfileIteration: m_cadFile.ConvertToVdfIEntity(Connection: Connection) as FileIteration,
                                activeFilePropertyDefs: out activeFilePropDefs,
                                propDefToValueMap: out propDefToValueMap,
                                IncludeSystem: false);
            }

            // Only the UserDefinedProperties behavior of the destination category is requested.
            // Its behavior ids are then compared with property definition ids.
            var categoryInfo = Connection.WebServiceManager.CategoryService.GetCategoryConfigurationById(categoryId: file.ServerState.Cat.CatId,
                                                                                                         requestedBehaviors: new[]
                                                                                                                             {
                                                                                                                                 BehaviorClassName
                                                                                                                                     .UserDefinedProperties
                                                                                                                             });

            var destFilePropDefs = new List<PropertyDefinition>();
            var destFileBehaviors = categoryInfo.BhvCfgArray.FirstOrDefault().BhvArray;

            // A definition is kept when any behavior id equals its id. The inner break stops one
            // definition from being added more than once.
            if (destFileBehaviors != null && destFileBehaviors.Length != 0)
            {
                foreach (PropertyDefinition propDef in activeFilePropDefs.Values)
                {
                    foreach (var behavior in destFileBehaviors)
                    {
                        if (behavior.Id == propDef.Id)
                        {
                            destFilePropDefs.Add(item: propDef);
                            break;
                        }
                    }
                }
            }

            // No bound definitions means no server call.
            if (destFilePropDefs.Count() == 0)
            {
                return;
            }

            var propInstParamList = new List<PropInstParam>();
            foreach (var prop in destFilePropDefs)
            {
                try
                {
                    // Definitions without a value in the map are skipped. Any exception while
                    // reading a value becomes a JobFrameworkException for display.
                    if (propDefToValueMap.Any(x => x.Key.Id == prop.Id))
                    {
                        var kvPair = propDefToValueMap.First(x => x.Key.Id == prop.Id);
                        PropInstParam propParam = new PropInstParam {PropDefId = kvPair.Key.Id, Val = kvPair.Value.Value};
                        propInstParamList.Add(item: propParam);
                    }
                }
                catch
                {
                    throw new JobFrameworkException(message: Resource.UpdateFilePropertiesError, displayToUser: true);
                }
            }

            // The server is called only when at least one value was found.
            if (propInstParamList.Any())
            {
                PropInstParamArray propParams = new PropInstParamArray {Items = propInstParamList.ToArray()};
                // masterId of the destination iteration
                Connection.WebServiceManager.DocumentService.UpdateFileProperties(masterFileIds: new[] {file.MasterId},
                                                                                  propertyParams: new[] {propParams});
            }
        }

        private void QueryProperties(FileIteration parentfileIteration,
                                     out PropertyDefinitionDictionary activeFilePropertyDefs,
                                     out Dictionary<PropertyDefinition, PropertyValue> propDefToValueMap,
                                     bool IncludeSystem)
        {
            // Active user-defined definitions always, plus system ones when IncludeSystem is set.
            // ComputeFileName asks for system ones, and UpdateFileProperties does not.
            PropertyDefinitionFilter filterType =
                PropertyDefinitionFilter.IncludeUserDefined | PropertyDefinitionFilter.OnlyActive;

            if (IncludeSystem)
            {
                filterType = filterType | PropertyDefinitionFilter.IncludeSystem;
            }

            activeFilePropertyDefs =
                Connection.PropertyManager.GetPropertyDefinitions(entityClassId: "FILE",
                                                                  entityCategory: null, filterType: filterType);
            // Values are read for the single given iteration only, over all definitions just
            // fetched.
            propDefToValueMap = Connection.PropertyManager.GetPropertyValues(
                entityOrEntities: parentfileIteration.ToSingleItemEnumerable(),
                propDefs: activeFilePropertyDefs.Values, settings: null)
                .GetValues(entity: parentfileIteration);
        }

        /// <summary>
        /// Returns the output name from the first matching naming rule, or null when no rule
        /// matches, the result is empty, or it has invalid file-name characters. Properties are
        /// queried, with system ones, only when the rule carries property tags, and are then handed
        /// back to Execute.
        /// </summary>
        private string ComputeFileName(string extension,
                                       string defaultNamingHistorical,
                                       out PropertyDefinitionDictionary activeFilePropertyDefs,
                                       out Dictionary<PropertyDefinition, PropertyValue> propDefToValueMap)
        {
            activeFilePropertyDefs = null;
            propDefToValueMap = null;

            NamingRule matchingRule = GetMatchingNamingRule(m_shouldSyncStateAndRevision, defaultNamingHistorical);

            if (matchingRule == null)
            {
                return null;
            }

            // GetExtraTag lists the rule's property tags with their brackets, which
            // GetMatchingPropTagToValuePairs strips.
            List<string> propTags = matchingRule.GetExtraTag();

            string fileName;
            if (matchingRule != null && propTags.Count > 0)
            {
                QueryProperties(parentfileIteration: m_cadFile.ConvertToVdfIEntity(Connection: Connection) as FileIteration,
                                activeFilePropertyDefs: out activeFilePropertyDefs,
                                propDefToValueMap: out propDefToValueMap,
                                IncludeSystem:         true);
                var matchingPairs = GetMatchingPropTagToValuePairs(propertyTags: propTags, propDefToValueMap: propDefToValueMap);
                fileName = matchingRule.GenerateName(m_cadFile.Name, matchingPairs) + extension;
            }
            else
            {
                fileName = matchingRule.GenerateName(m_cadFile.Name) + extension;
            }

            // On Windows, for example, a property value containing a colon or slash makes the name
            // invalid, so Execute falls back to the plain source name plus extension.
            if (string.IsNullOrEmpty(value: fileName) || fileName.IndexOfAny(anyOf: Path.GetInvalidFileNameChars()) >= 0)
            {
                return null;
            }

            return fileName;
        }

        private NamingRule GetMatchingNamingRule(bool shouldSyncStateAndRevision, string defaultNamingHistorical)
        {
            // Rules come from the DesignRepresentation.Naming setting as slash-separated pieces
            // read in pairs, and the first rule whose IsMatch accepts the source name wins.
            string namingRules = AppConfigurationManager.GetString(key: "DesignRepresentation.Naming");
            // With no setting, a tip revision or a job without state and revision sync gets no
            // rule and thus the default name. Only a non-tip revision under sync uses the built-in
            // rule.
            if (string.IsNullOrEmpty(value: namingRules))
            {
                // Assume default naming rule for Tip if naming rule is empty
                if (m_cadFile.RevisionInfo.IsTipRevision || !shouldSyncStateAndRevision)
                {
                    return null;
                }
                namingRules = defaultNamingHistorical;
            }
            String[] namingRulesList = namingRules.Split('/');

            List<NamingRule> namingRuleCollection = new List<NamingRule>();

            int ruleStartingIndex = 0;

            // Pieces are taken two at a time in order, filenameFormat then regexstr. An odd last
            // piece is ignored, so five pieces give two rules.
            int ruleCount = (namingRulesList.Length) / 2;
            for (int i = 0; i < ruleCount; ++i)
            {
                namingRuleCollection.Add(item: new NamingRule(filenameFormat: namingRulesList[ruleStartingIndex++],
                                                              regexstr: namingRulesList[ruleStartingIndex++]));
            }

            foreach (NamingRule rule in namingRuleCollection)
            {
                if (rule.IsMatch(filename: m_cadFile.Name))
                {
                    return rule;
                }
            }
            return null;
        }

        private Dictionary<string, string> GetMatchingPropTagToValuePairs(
            List<string> propertyTags, Dictionary<PropertyDefinition, PropertyValue> propDefToValueMap)
        {
            // Maps each tag, brackets included, to its value string for NamingRule.GenerateName.
            Dictionary<string, string> matchingPairs = new Dictionary<string, string>();

            foreach (string propertyNameWithBrackets in propertyTags)
            {
                // Strips the first and last character, so <Revision> becomes Revision.
                string propertyNameWithoutBrackets =
                    propertyNameWithBrackets.Substring(startIndex: 1, length: propertyNameWithBrackets.Length - 2);
                PropertyValue value = null;
                try
                {
                    // The system name is tried first and the display name second, both ignoring
                    // case. First throws InvalidOperationException when nothing matches, and that
                    // is caught, so an unknown tag just gets no entry.
                    value = propDefToValueMap
                            .First(kvp => kvp.Key.SystemName
                                             .Equals(value: propertyNameWithoutBrackets,
                                                     comparisonType: StringComparison.OrdinalIgnoreCase)).Value;
                }
                catch (InvalidOperationException)
                {
                    try
                    {
                        value = propDefToValueMap
                                .First(kvp => kvp.Key.DisplayName.Equals(value: propertyNameWithoutBrackets,
                                                                         comparisonType: StringComparison.OrdinalIgnoreCase))
                               .Value;
                    }
                    catch (InvalidOperationException) { }
                }

                if (value != null && value.Value != null)
                {
                    // Dates are formatted with the configured naming rule date format
                    string valueString = null;
                    // Dates are formatted only when DesignRepresentation.Naming.DateFormat is set
                    // and usable; otherwise the date tag gets no value. For example, the format
                    // yyyyMMdd gives eight digits, year first.
                    if (value.PropertyDefinition.DataType == PropertyDefinition.PropertyDataType.DateTime)
                    {
                        string namingRuleDateFormat =
                            AppConfigurationManager.GetString(key: "DesignRepresentation.Naming.DateFormat");
                        try
                        {
                            if (!string.IsNullOrEmpty(value: namingRuleDateFormat))
                            {
                                valueString = Convert.ToDateTime(value: value.Value).ToString(format: namingRuleDateFormat);
                            }
                        }
                        catch (FormatException) { }
                    }
                    else
                    {
                        valueString = value.Value.ToString();
                    }
                    // When a tag occurs twice, the first value found wins.
                    if (!matchingPairs.ContainsKey(key: propertyNameWithBrackets) && valueString != null)
                    {
                        matchingPairs.Add(key: propertyNameWithBrackets, value: valueString);
                    }
                }
            }

            return matchingPairs;
        }

        #endregion DWP & DWF & DXF

        #region Design representation file as attachment

        //3285 Add new option to clean up attachments before design representation file is added for Inventor
        private void AddDesignRepresentationFileAttachment(FileVersion fileVersion, long versionId)
        {
            // Builds an attachment association whose child is the output version and whose
            // expected path is its first parent folder plus the version name. The association is
            // then added to the source version given by versionId.
            FileAssocParam fileAssocParam = new FileAssocParam();
            fileAssocParam.CldFileId = fileVersion.VersionId;
            fileAssocParam.ExpectedVaultPath =
                fileVersion.File.ParentFolders[0].FullName + VIRTURAL_PATH_SEPARATOR +
                fileVersion.VersionName;
            fileAssocParam.Source = String.Empty;
            fileAssocParam.RefId = String.Empty;
            fileAssocParam.Typ = AssociationType.Attachment;
            DocumentServiceMethods.Instance.AddDesignRepresentationFileAttachment(Connection: Connection, parentVersionId: versionId,
                                                                                  fileAssocParam: fileAssocParam);
        }

        private IEnumerable<long> RemoveDesignRepresentationFileAttachment(string extension)
        {
            // With no extension or no attachments the result is null, which Execute treats as
            // nothing removed.
            if (String.IsNullOrEmpty(value: extension))
            {
                return null;
            }

            // Child association ids of the current source iteration are passed on to GetFilesByIds
            // as they come.
            var attachmentMasterIds = GetChildFileAssociationsByIds(fileIds: new[] { m_cadFile.FileVersion.EntityIterationId },
                                                                    associationAlgorithm: FileAssocAlg.Actual,
                                                                    associationType: FileAssociationTypeEnum.Attachment,
                                                                    childRecurse: false,
                                                                    includeLibraryFiles: false,
                                                                    includeRelatedDocuments: false,
                                                                    includeHidden: false)
                                                                   .Select(x => x.CldFileId);

            if (attachmentMasterIds == null || !attachmentMasterIds.Any())
            {
                return null;
            }

            // Only design-representation files whose name has the given extension are kept. The
            // Where runs again on each enumeration over the one fetched array, so the returned ids
            // need no further server call.
            var attachments =
                Connection.WebServiceManager.DocumentService.GetFilesByIds(fileIds: attachmentMasterIds.ToArray()).Where(x => 
                     x.FileClass == FileClassification.DesignRepresentation
                  && x.Name.HasExtension(extension: extension));

            foreach (var attachment in attachments)
            {
                // Each matching file is detached from the source's current version.
                DocumentServiceMethods.Instance.RemoveDesignRepresentationFileAttachment(Connection: Connection,
                                                                                         parentVersionId: m_cadFile.FileVersion.VersionId,
                                                                                         fileId: attachment.Id);
            }

            return attachments.Select(selector: x => x.MasterId);
        }

        //A dependency chain refers to a list of File Associations of type relationship
        //that are children of the same parent.  In order to retrieve a list of file
        //associations belonging to a single dependency chain, each file would (through
        //a series of FileAssocLite objects) have to be recursively traversed while
        //getting file dependencies of nodes.
        private IEnumerable<FileAssocLite> GetChildFileAssociationsByIds(IEnumerable<long> fileIds,
                                                            FileAssocAlg associationAlgorithm,
                                                            FileAssociationTypeEnum associationType,
                                                            bool childRecurse,
                                                            bool includeLibraryFiles,
                                                            bool includeRelatedDocuments,
                                                            bool includeHidden)
        {
            // The parent association type is None and the requested type applies to children, so
            // only associations below the given files are returned.
            return Connection.WebServiceManager.DocumentService.GetFileAssociationLitesByIds(fileIds.ToArray(),
                                                                                             associationAlgorithm,
                                                                                             FileAssociationTypeEnum.None,
                                                                                             false,
                                                                                             associationType,
                                                                                             childRecurse,
                                                                                             includeLibraryFiles,
                                                                                             includeRelatedDocuments,
                                                                                             includeHidden);
        }


        #endregion
    }
}
