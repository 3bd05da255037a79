/*
 * Rolls the lifecycle of the selected files back to a previous state. OnExecute gathers file
 * versions from the selection and asks the server for a rollback preview. It turns each
 * restriction code into a message with decodeReason, then shows either a failure list or a
 * confirmation list. On Yes it calls the server rollback, clears property caches for the affected
 * versions and their same-master siblings, and reports the files to the change list. Linked
 * restrictions name a parent file by id, so parentPathMap must be filled with those ids before
 * decodeReason runs. The map is built lazily during one execution and set back to null on every
 * exit.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Common.Utils;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Common;
using Connectivity.Request.Document;
using Connectivity.Request.Document.Request.File;
using Connectivity.Request.Foundation;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Request.Foundation.Shared;
using Connectivity.Request.Runtime;

using AdW = Autodesk.Connectivity.WebServices;
using AdF = Autodesk.DataManagement.Client.Framework;

using File = Connectivity.Services.Document.File;
using FileVersion = Connectivity.Services.Document.FileVersion;
using FilePath = Connectivity.Services.Document.FilePath;


namespace Connectivity.Explorer.DocumentPS
{
    [AssociatedObjectType(Type = typeof(FileExplorerObject))]
    [AssociatedObjectType(Type = typeof(FileVersionExplorerObject))]
    public class FileRollbackLifecycleCommand : ExplorerCommand
    {
        /// <summary>
        /// Restriction codes matched against the Code of each preview restriction and the
        /// RestrictionCode of parsed exception restrictions; decodeReason has one message per
        /// constant, and any other code produces no message.
        /// </summary>
        private const long RestricLinked = 1;
        private const long RestricAttachment = 3;
        private const long RestricReference = 4;
        private const long RestricLabel = 5;
        private const long RestricLatestVersion = 8;
        private const long RestricLocked = 9;
        private const long RestricNullRevision = 10;
        private const long RestricCheckedOut = 20;
        private const long RestricInvalidTargetRollbackLifecycleState = 21;

        /// <summary>
        /// Cached map - key: file id, 
        /// value: Full filename with path in the vault file system. e.g. $/VLTDemo_1/3. Test Items/02_10_0008 Mounting Plate.ipt
        /// It's to improve the performance of query.
        /// </summary>
        private ParentPathMap parentPathMap = null;

        public FileRollbackLifecycleCommand()
        {
        }

        /// <summary>
        /// Steps run in a fixed order: preview, fill path map, decode reasons, confirm, roll back,
        /// clear caches, update UI; a restriction or a non-Yes answer ends the chain before any
        /// server change.
        /// </summary>
        public override void OnExecute(ExplorerCommandContext context)
        {
            ExplorerSelectionSet selectionSet = context.CurrentSelectionSet;
            int count;
            // isSelectionMix also reports true for a missing or empty selection, so the command
            // runs only when every selected object is a file or a file version.
            if (isSelectionMix<FileExplorerObject, FileVersionExplorerObject>(selectionSet, out count))
                return;

            List<File> files = CommandUtils.RefreshFileListFromSelectionSet(selectionSet);

            ArrayList restrictionReasonPairList = new ArrayList();
            List<FileVersion> fileVers = new List<FileVersion>();

            foreach (Connectivity.Services.Document.File file in files)
            {
                // Cloaked files and files without a version get a generic inaccessible reason and
                // are left out of the id list, so the preview covers only accessible files; the
                // added pair still forces the failure dialog later.
                if (file.Cloaked || null == file.FileVersion)
                {
                    RestrictionsDialog.RestrictionReasonPair rrPair = new RestrictionsDialog.RestrictionReasonPair(
                        Resource.cloakedFile,
                        Resource.fileIsInaccessible);
                    restrictionReasonPairList.Add(rrPair);

                    continue;
                }

                fileVers.Add(file.FileVersion);
            }

            // The first accessible version is the one BuildExceptionResult names if the preview
            // call throws; it is null when nothing was accessible, and then an exception yields
            // only what RestrictionUtils and the parser return.
            FileVersion currentFileVer = fileVers.Count > 0 ? fileVers[0] : null;

            long[] fileIDList = new long[fileVers.Count];
            for (int fileCount = 0; fileCount < fileVers.Count; ++fileCount)
                fileIDList[fileCount] = fileVers[fileCount].Id;

            AdW.FileRollbackStatus[] status = null; // preview result
            AdW.FileRollbackStatus fileStatus = null; // iterator
            try
            {
                // The later loops read fileVers[i] next to status[i], so they take the returned
                // statuses to be in the same order as fileIDList.
                status = Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection
                    .WebServiceManager.DocumentServiceExtensions.GetLifecycleRollbackTargetFiles(fileIDList);

                // A null or empty preview ends the command without any message; the finally block
                // still clears parentPathMap.
                if (null == status || 1 > status.Length)
                    return;

                // Collects the Param of every linked restriction across all files, without
                // duplicates, so ParentPathMap resolves all parent paths in one batch before any
                // reason is decoded.
                HashSet<string> deps = new HashSet<string>();
                for (int i = 0; i < status.Length; ++i)
                {
                    fileStatus = status[i];
                    if (null == fileStatus || null == fileStatus.RestricArray || 1 > fileStatus.RestricArray.Length)
                        continue;

                    IEnumerable<AdW.FileDelRestricEx> infos = fileStatus.RestricArray.Where(r => r.Code == RestricLinked && !String.IsNullOrEmpty(r.Param));

                    // Files with no linked restriction that carries a parameter add nothing to
                    // deps.
                    if (null == infos || null == infos.FirstOrDefault())
                        continue;

                    deps.UnionWith(infos.Select(p => p.Param));
                }

                if (deps.Count > 0)
                {
                    // The map is created only when there are ids to look up; decodeReason inserts
                    // an empty parent name while the map is null.
                    if (parentPathMap == null)
                        parentPathMap = new ParentPathMap();
                    parentPathMap.addRange(deps);
                }

                // generate the preview list
                FileVersion next = null;
                FileVersion currentFile = null;

                for (int i = 0; i < status.Length; ++i) // list of results
                {
                    if (null == status[i])
                        continue;

                    fileStatus = status[i];

                    currentFile = fileVers[i];

                    if (null == fileStatus.RestricArray || 1 > fileStatus.RestricArray.Length)
                        continue;

                    for (int restricIndex = 0; restricIndex < status[i].RestricArray.Length; ++restricIndex)
                    {
                        AdW.FileDelRestricEx restricCode = status[i].RestricArray[restricIndex];
                        if (null == restricCode)
                            continue;

                        // Codes outside the constants decode to null and are skipped here, so they
                        // add no pair and do not block the rollback.
                        String restricReason = decodeReason(restricCode.Code, restricCode.Param, restricCode.Param2);
                        if (String.IsNullOrEmpty(restricReason))
                            continue;

                        restrictionReasonPairList.Add(new RestrictionsDialog.RestrictionReasonPair(currentFile.Name, restricReason));
                    }
                }

                // Fail if there's any problem
                if (restrictionReasonPairList.Count > 0)
                {
                    using (RestrictionsDialog restricForm = new RestrictionsDialog(restrictionReasonPairList))
                    {
                        restricForm.SetMessagesExplicit(Resource.FileRollbackLifecycleFailed, Resource.RollBackFailedSubTitle, null, Resource.RollBackFailedListText);
                        restricForm.ShowDetails = true;
                        restricForm.ShowDialog();
                        parentPathMap = null;
                        return;
                    }
                }

                {// ok to do it
                    ArrayList arrayList = new ArrayList();
                    for (int i = 0; i < status.Length; ++i)
                    {
                        currentFile = fileVers[i];
                        // Builds one confirmation line per file from the current and target state
                        // names; delRev adds the revision-delete text only when the revision ids
                        // differ, e.g. current revision B with target revision A gives the text
                        // with label A, while equal ids give an empty string.
                        next = new FileVersion(status[i].File);

                        // generate info for each file
                        String delRev = currentFile.RevisionInfo.RevisionId != next.RevisionInfo.RevisionId ?
                            String.Format(Resource.RollbackFileToPreviousStateRevisionDeleteText, next.RevisionInfo.RevisionLabel) : String.Empty;

                        String tip = String.Format(Resource.RollBackDetailsText,
                            currentFile.LifecycleInfo.StateName,
                            next.LifecycleInfo.StateName,
                            delRev
                            );

                        arrayList.Add(new RestrictionsDialog.RestrictionReasonPair(currentFile.Name, tip));
                    }

                    using (RestrictionsDialog restricForm = new RestrictionsDialog(arrayList))
                    {
                        restricForm.Buttons = RestrictionsDialog.ButtonConfiguration.YesCancel;
                        restricForm.SetMessagesExplicit(Resource.cmdRollbackFileToPreviousStateHint, Resource.RollBackContinueSubTitle, Resource.RollBackContinueSubSubTitle, Resource.RollBackContinueListText);
                        restricForm.Type = RestrictionsDialog.DialogType.Confirmation;
                        restricForm.ShowDetails = true;

                        // Cancel or closing the dialog counts as not Yes and aborts before the
                        // server is changed.
                        if (DialogResult.Yes != restricForm.ShowDialog())
                        {
                            parentPathMap = null;
                            return;
                        }
                    }

                    if (0 == status.Length)
                        return;

                    // Target ids and their MaxCkInVerNum values are passed to
                    // RollbackToTargetFiles as two arrays that must stay aligned by index.
                    long[] fileId2s = new long[status.Length];
                    int[] fileMaxCkInVerNums = new int[status.Length];
                    for (int i = 0; i < status.Length; ++i)
                    {
                        fileId2s[i] = status[i].File.Id;
                        fileMaxCkInVerNums[i] = status[i].File.MaxCkInVerNum;
                    }

                    // record the original to clear the property cache
                    currentFileVer = new FileVersion(status[0].File);

                    AdW.File[] rollbackFiles =
                        Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection
                        .WebServiceManager.DocumentServiceExtensions.RollbackToTargetFiles(
                        fileId2s, fileMaxCkInVerNums);

                    // clear the property cache

                    HashSet<long> masterIds = new HashSet<long>();
                    HashSet<FileVersion> updatableFiles = new HashSet<FileVersion>();
                    HashSet<FileVersion> refreshablesFiles = new HashSet<FileVersion>();

                    // Master ids of the rolled-back files are gathered without duplicates so each
                    // master is queried once.
                    foreach (AdW.File file in rollbackFiles)
                    {
                        if (!masterIds.Contains(file.MasterId))
                        {
                            masterIds.Add(file.MasterId);
                        }
                    }

                    // The order of masterids is the order GetFilesByMasterIds answers in; the loop
                    // below pairs fileAcps[i] with masterids[i].
                    long[] masterids = masterIds.Cast<long>().ToArray();

                    AdW.FileArray[] fileAcps = Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection
                        .WebServiceManager.DocumentService.GetFilesByMasterIds(masterids);

                    Dictionary<long, AdW.File[]> mIdToFiles = new Dictionary<long, AdW.File[]>();
                    for (int i = 0; i < masterids.Length; ++i)
                    {
                        mIdToFiles.Add(masterids[i], fileAcps[i].Files);
                    }

                    // From here the set holds file ids of versions already queued for dependency
                    // clearing, so a version reached from two statuses is queued once.
                    masterIds.Clear();
                    foreach (AdW.FileRollbackStatus eachStatus in status)
                    {
                        next = new FileVersion(eachStatus.File);

                        long currentFileId = eachStatus.File.Id;

                        AdW.File[] allLinkedSipMembers = null;
                        mIdToFiles.TryGetValue(eachStatus.File.MasterId, out allLinkedSipMembers);
                        if (null == allLinkedSipMembers || 0 == allLinkedSipMembers.Length)
                            continue;

                        // Members up to and including the target go to refreshablesFiles, members
                        // after it go to updatableFiles, e.g. members [v1, v2, v3, v4] with target
                        // v2 put v1 and v2 in the first set and v3 and v4 in the second; if the
                        // target is absent, all go to refreshablesFiles.
                        for (int i = 0; i < allLinkedSipMembers.Length; ++i)
                        {
                            if (null == allLinkedSipMembers[i])
                                continue;

                            refreshablesFiles.Add(new FileVersion(allLinkedSipMembers[i]));
                            if (allLinkedSipMembers[i].Id == currentFileId)
                            {
                                for (int fileIndex = i + 1; fileIndex < allLinkedSipMembers.Length; ++fileIndex)
                                {
                                    if (null == allLinkedSipMembers[fileIndex] || masterIds.Contains(allLinkedSipMembers[fileIndex].Id))
                                        continue;

                                    updatableFiles.Add(new FileVersion(allLinkedSipMembers[fileIndex]));
                                    masterIds.Add(allLinkedSipMembers[fileIndex].Id);
                                }

                                break;
                            }
                        }
                    }

                    // Versions after the target get a Dependency clear and every scanned version a
                    // Columns clear; each request runs only when its set is non-empty.
                    if (updatableFiles.Count > 0)
                    {
                        ClearPropertyCache request = new ClearPropertyCache(Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection, (IEnumerable<Connectivity.Request.Foundation.Currency.IEntity>)updatableFiles, PropertyUtils.EClearType.Dependency);
                        RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
                    }

                    if (refreshablesFiles.Count > 0)
                    {
                        ClearPropertyCache request = new ClearPropertyCache(Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection, (IEnumerable<Connectivity.Request.Foundation.Currency.IEntity>)refreshablesFiles, PropertyUtils.EClearType.Columns);
                        RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
                    }

                    // to update the ui
                    for (int i = 0; i < rollbackFiles.Length; ++i)
                    {
                        // Each rolled-back file is passed to the change list as updated so the
                        // explorer views can redraw it.
                        context.ChangeList.OnUpdate(new FileExplorerObject(new FileVersion(rollbackFiles[i]).File), true);
                    }
                }
            }
            catch (Exception ex)
            {
                // A null result falls back to the library error display; otherwise the collected
                // pairs are listed in a failure dialog.
                ArrayList restricReasonPairList = BuildExceptionResult(currentFileVer, ex);
                if (restricReasonPairList == null)
                {
                    AdF.Forms.Library.ShowError(ex);
                }
                else
                {
                    using (RestrictionsDialog restricForm = new RestrictionsDialog(restricReasonPairList))
                    {
                        restricForm.SetMessagesExplicit(Resource.FileRollbackLifecycleFailed, Resource.FileRollbackLifecycleFailedReasons, null, String.Empty);
                        restricForm.ShowDetails = true;
                        restricForm.ShowDialog();
                    }
                }
            }
            finally
            {
                // Runs on every exit, including the early returns inside try, so a later run does
                // not reuse paths resolved for an earlier selection.
                parentPathMap = null;
            }
        }

        /// <summary>
        /// Enabled for any selection made only of files or file versions; a mixed selection is
        /// shown but disabled, and one with no matching object (including an empty one, where count
        /// is 0) is hidden.
        /// </summary>
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            commandState.Enabled = true;
            commandState.Visible = true;

            ExplorerSelectionSet selectionSet = context.CurrentSelectionSet;
            int count;
            if (isSelectionMix<FileExplorerObject, FileVersionExplorerObject>(selectionSet, out count))
            {
                commandState.Enabled = false;
                commandState.Visible = count > 0;
            }
        }

        /// <summary>
        /// Starts from the pairs RestrictionUtils builds from the exception and adds parsed
        /// restrictions for currentFileVer; when the parser finds none, it falls back to the
        /// service error message. Returns null when no source yields anything.
        /// </summary>
        public ArrayList BuildExceptionResult(FileVersion currentFileVer, Exception ex)
        {
            ArrayList restricReasonPairList = RestrictionUtils.GetRestrictionReasonPairList(ex);

            IList<AdF.Currency.ExceptionRestriction> restrictions = AdF.Library.ExceptionParser.GetRestrictions(ex);

            if (null != restrictions && 0 < restrictions.Count)
            {
                if (null == restricReasonPairList)
                    restricReasonPairList = new ArrayList();

                BuildRestrictionAndReason(currentFileVer, restrictions, ref restricReasonPairList);
            }
            else
            {
                String reason = null;

                BuildRestrictionReason(ex, out reason);

                if (null != currentFileVer && !String.IsNullOrEmpty(currentFileVer.Name) && !String.IsNullOrEmpty(reason))
                {
                    if (null == restricReasonPairList)
                        restricReasonPairList = new ArrayList();

                    restricReasonPairList.Add(new RestrictionsDialog.RestrictionReasonPair(currentFileVer.Name, reason));
                }
            }

            return restricReasonPairList;
        }

        /// <summary>
        /// Adds nothing when any argument is null or the list is empty. Linked restrictions carry
        /// the parent file id in Params[2], so those ids go into parentPathMap before decoding;
        /// other codes pass Params[1] as their parameter.
        /// </summary>
        public void BuildRestrictionAndReason(FileVersion currentFileVer, IList<AdF.Currency.ExceptionRestriction> restrictions, ref ArrayList restricReasonPairList)
        {
            if (null == currentFileVer || null == restrictions || 1 > restrictions.Count || null == restricReasonPairList)
                return;

            string name = currentFileVer.Name;
            IEnumerable<AdF.Currency.ExceptionRestriction> delLinks = restrictions.Where(pr => pr.RestrictionCode == RestricLinked);
            if (delLinks.Count() > 0)
            {
                IEnumerable<string> masterIds = delLinks.Select(p => p.Params[2]);
                if (null != masterIds)
                {
                    if (parentPathMap == null)
                        parentPathMap = new ParentPathMap();
                    parentPathMap.addRange(masterIds);
                }
            }

            foreach (AdF.Currency.ExceptionRestriction restriction in restrictions)
            {
                String reason = decodeReason(restriction.RestrictionCode,
                    restriction.RestrictionCode == RestricLinked ? restriction.Params[2] : restriction.Params[1], restriction.Params[2]);
                // A pair is added only when both the file name and the decoded reason are
                // non-empty, so unknown codes add nothing.
                if (!String.IsNullOrEmpty(name) && !String.IsNullOrEmpty(reason))
                {
                    restricReasonPairList.Add(new RestrictionsDialog.RestrictionReasonPair(name, reason));
                }
            }
        }

        //
        // Get the restriction reason from a given exception
        //
        public void BuildRestrictionReason(Exception ex, out String reason)
        {
            reason = null;

            // Only a VaultServiceErrorException can yield a reason; a parser failure is swallowed
            // and leaves reason null, so the caller adds no pair.
            if (ex is AdW.VaultServiceErrorException)
            {
                try
                {
                    reason = (new AdF.Vault.Internal.VaultServiceErrorExceptionParser()).GetMessage(ex as AdW.VaultServiceErrorException);
                }
                catch
                {
                    reason = null;
                }
            }
        }

        //
        // Coverts a restriction code and params into a UI-ready string.
        //
        public String decodeReason(long code, String param, String param2)
        {
            // Returns null for codes without a case. For RestricLinked the param is a file id
            // looked up in parentPathMap, giving an empty name when the map is null or has no
            // path; the next three cases insert param or an empty string; the rest use fixed
            // texts.
            String retval = null;

            switch (code)
            {
                case RestricLinked:
                    {
                        String parent = (String.IsNullOrEmpty(param) || null == parentPathMap) ? "" : parentPathMap.getPath(param);

                        retval = String.Format(Resource.FileRollbackError_DependentParent, parent);
                    }
                    break;
                case RestricAttachment:
                    retval = String.Format(Resource.FileRollbackError_LinkedToItem, param == null ? "" : param);

                    break;
                case RestricReference:
                    retval = String.Format(Resource.FileRollbackError_AttachedToItem, param == null ? "" : param);

                    break;
                case RestricLabel:
                    retval = String.Format(Resource.FileRollbackError_Label, param == null ? "" : param);

                    break;
                case RestricLatestVersion:
                    retval = String.Format(Resource.FileRollbackError_LatestVersion);

                    break;
                case RestricLocked:
                    retval = String.Format(Resource.FileRollbackError_Locked);

                    break;
                case RestricNullRevision:
                    retval = String.Format(Resource.FileRollbackError_NullRevision);

                    break;
                case RestricCheckedOut:
                    retval = String.Format(Resource.FileRollbackError_CheckedOut);

                    break;
                case RestricInvalidTargetRollbackLifecycleState:
                    retval = String.Format(Resource.FileRollbackError_InvalidTargetRollbackLifecycleState);

                    break;

                default:
                    break;
            }

            return retval;
        }

        //
        // Returns true if one of objects in the selection set types matches with one of the given types.
        // Otherwise, returns false.
        // e.g. if calling with <FileExplorerObject, FileVersionExplorerObject> types and
        //      there're mixes of FileExplorerObject and FileVersionExplorerObject objects in the selection set,
        //      returns true.
        //
        public bool isSelectionMix<T1, T2>(ExplorerSelectionSet selSet, out int count)
            where T1 : class
            where T2 : class
        {
            // count is the number of objects of type T1 or T2; e.g. two files and one folder give
            // count 2 and true, three files or versions give count 3 and false.
            count = 0;
            if (null == selSet || 0 == selSet.Objects.Count)
                return true;

            foreach (IExplorerObject r in selSet.Objects)
            {
                if (null != dynamic_cast<Object, T1, T2>(r))
                    count++;
            }

            return count < selSet.Objects.Count;
        }

        /// <summary>
        /// Returns r as T1 if it is one, else as T2, else null; callers use it only as a type test.
        /// </summary>
        public T dynamic_cast<T, T1, T2>(Object r)
            where T : class
            where T1 : class, T
            where T2 : class, T
        {
            if (null != r)
            {
                if (null != (r as T1))
                    return (r as T1);
                else if (null != (r as T2))
                    return (r as T2);
            }

            return null;
        }
    }

    //
    // A map from the id of a file to its current file path in the vault file system.
    // Used to convert a restriction report to human-readable dependency information.
    //
    public class ParentPathMap
    {
        /// <summary>
        /// idToPath maps file id to full path; masterIdToPath caches the path per master so other
        /// versions of the same master reuse it without another query.
        /// </summary>
        private Dictionary<long, string> idToPath = new Dictionary<long, string>();
        private Dictionary<long, string> masterIdToPath = new Dictionary<long, string>();

        public ParentPathMap()
        {
        }

        //
        // parentId is supposed to be the id of a file
        // return an empty string if not found
        //
        public String getPath(String parentId)
        {
            String retval = null;
            // Convert.ToInt64 throws on non-numeric text; an unknown id or a null or empty stored
            // path returns an empty string.
            idToPath.TryGetValue(Convert.ToInt64(parentId), out retval);

            return String.IsNullOrEmpty(retval) ? "" : retval;
        }

        //
        // strIds must be the ids of files
        //
        public void addRange(IEnumerable<String> strIds)
        {
            // Returns when every string is null or empty.
            if (null == strIds || null == strIds.Where(r => !String.IsNullOrEmpty(r)).FirstOrDefault())
                return;

            IEnumerable<long> ids = strIds.Where(r => !String.IsNullOrEmpty(r)).Select(s => Convert.ToInt64(s)).Where(r => !idToPath.Keys.Contains(r));
            if (ids.Count() < 1)
                return;

            // Ids already in idToPath are filtered out and the rest are deduplicated before one
            // fetch of their versions.
            long[] needsToUpdate = new HashSet<long>(ids).Cast<long>().ToArray();
            List<FileVersion> fileVersions = Connectivity.Services.Document.DocServices.Instance.GetFileVersionsByIDs(Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection, needsToUpdate);

            // Versions whose master already has a cached path are mapped at once; for the rest one
            // version per master is kept, e.g. versions 11 and 12 of master 5 send only 11 to the
            // path query, and both are mapped later.
            List<FileVersion> fileVersionsUnique = new List<FileVersion>();
            fileVersions.ForEach(r =>
            {
                String path = null;
                long id = r.MasterId;

                if (masterIdToPath.TryGetValue(id, out path))
                {
                    // found
                    idToPath.Add(r.Id, path == null ? "" : path);
                }
                else
                {
                    if (null == fileVersionsUnique.Where(p => p.MasterId == id).FirstOrDefault())
                        fileVersionsUnique.Add(r);
                }
            });

            if (null != fileVersionsUnique.FirstOrDefault())
            {
                GetFilePathsByFileVersions queryPath = new GetFilePathsByFileVersions(Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection, fileVersionsUnique);
                RequestRuntimeManager.Instance.RequestExecutor.Execute(queryPath);

                List<FilePath> paths = queryPath.Result;
                // Paths are matched to fileVersionsUnique by position, so they are used only when
                // the counts agree; otherwise those ids stay unmapped and getPath returns an empty
                // string for them.
                if (null != paths && paths.Count == fileVersionsUnique.Count)
                {
                    for (int i = 0; i < paths.Count; ++i)
                    {
                        long id = fileVersionsUnique[i].MasterId;
                        String path = paths[i].FullName;

                        masterIdToPath.Add(id, path);
                        fileVersions.Where(r => r.MasterId == id).ToList().ForEach(p => idToPath.Add(p.Id, path));
                    }
                }
            }
        }
    }
}
