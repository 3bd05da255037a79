/*
 * Helpers for change order commands in the explorer. They read item-revision and file-version
 * selections from the records tab of the active change order detail form or preview pane. They
 * rewrite a change order's associated id lists from its associated records, and they refresh
 * explorer views by clearing cached properties and then notifying the context's change list.
 * GetRecordSelectionInfo collects a selection set and expands items with their unreleased
 * children. It resolves files to their latest versions and sorts every record into valid records
 * or restriction reasons inside a RecordSelectionInfomation. UpdateCommand applies similar
 * per-object checks to decide whether a command is shown and enabled.
 */
using System.Collections;
using System.Collections.Generic;

using Connectivity.Services.Item;
using Connectivity.Services.Document;

using Autodesk.DataManagement.Client.Framework.Currency;

using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Document;
using System.Linq;
using Connectivity.Explorer.Foundation;
using Connectivity.Explorer.Item;
using static Connectivity.Explorer.Framework.RestrictionsDialog;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Holds no state of its own; every method works from its arguments and shared singletons such
    /// as ConnectionManager.Instance and the service instances.
    /// </summary>
    public static class COAssociatedRecordUtils
    {
        #region Get Selections and Update in context

        /// <summary>
        /// Returns a revision only when the records tab has exactly one item revision and no file
        /// versions selected; an empty or mixed selection, or no resolvable tab, gives null.
        /// </summary>
        public static ItemRevision GetSingleSelectedItemRevision(ExplorerCommandContext context)
        {
            CORecordsTabControl recordsTabControl = GetRecordsTabControl(context);

            if (recordsTabControl != null && recordsTabControl.SelectedItemRevs.Count == 1 && recordsTabControl.SelectedFileRevs.Count == 0)
            {
                return recordsTabControl.SelectedItemRevs[0];
            }

            return null;
        }

        /// <summary>
        /// Yields the tab's SelectedItemRevs only when no file versions are selected alongside
        /// them; otherwise, or with no tab, a new empty list, so callers never get null.
        /// </summary>
        public static List<ItemRevision> GetMultiSelectedItemRevisions(ExplorerCommandContext context)
        {
            CORecordsTabControl recordsTabControl = GetRecordsTabControl(context);
            if (recordsTabControl != null && recordsTabControl.SelectedFileRevs.Count == 0)
            {
                return recordsTabControl.SelectedItemRevs;
            }

            return new List<ItemRevision>();
        }

        /// <summary>
        /// Mirror of GetSingleSelectedItemRevision: exactly one file version and no item revisions,
        /// else null.
        /// </summary>
        public static FileVersion GetSingleSelectedFileVersion(ExplorerCommandContext context)
        {
            CORecordsTabControl recordsTabControl = GetRecordsTabControl(context);

            if (recordsTabControl != null && recordsTabControl.SelectedFileRevs.Count == 1 && recordsTabControl.SelectedItemRevs.Count == 0)
            {
                return recordsTabControl.SelectedFileRevs[0];
            }
            return null;
        }

        /// <summary>
        /// Mirror of GetMultiSelectedItemRevisions: any item revision in the selection, or no tab,
        /// gives a new empty list rather than null.
        /// </summary>
        public static List<FileVersion> GetMultiSelectedFileVersions(ExplorerCommandContext context)
        {
            CORecordsTabControl recordsTabControl = GetRecordsTabControl(context);
            if (recordsTabControl != null && recordsTabControl.SelectedItemRevs.Count == 0)
            {
                return recordsTabControl.SelectedFileRevs;
            }

            return new List<FileVersion>();
        }

        /// <summary>
        /// Null when no records tab can be found in the active control.
        /// </summary>
        public static ChangeOrder GetRelatedChangeOrder(ExplorerCommandContext context)
        {
            CORecordsTabControl recordsTabControl = GetRecordsTabControl(context);

            if (recordsTabControl != null)
            {
                return recordsTabControl.CurrentCO;
            }

            return null;
        }

        /// <summary>
        /// Null both when nothing is active and when the active control is not a CODetailForm.
        /// </summary>
        public static CODetailForm GetDetailForm(ExplorerCommandContext context)
        {
            if (context.ActiveControl == null)
            {
                return null;
            }

            CODetailForm detailForm = null;
            if (context.ActiveControl.Control is CODetailForm)
            {
                detailForm = context.ActiveControl.Control as CODetailForm;
            }

            return detailForm;
        }

        /// <summary>
        /// Recognises two layouts. If the active control is a detail form, the tab is reached
        /// through its TabControl. Otherwise the first child control is checked for a preview tab
        /// control. Any other layout gives null, and every selection getter above then falls back
        /// to its null or empty result.
        /// </summary>
        public static CORecordsTabControl GetRecordsTabControl(ExplorerCommandContext context)
        {
            if (context.ActiveControl == null)
            {
                return null;
            }
            CORecordsTabControl recordsTabControl = null;
            if (context.ActiveControl.Control is CODetailForm)
            {
                // Cannot be null here, because the type check on the same control has just passed.
                CODetailForm detailForm = GetDetailForm(context);
                recordsTabControl = detailForm.TabControl.RecordsTabControl;
            }
            else if (context.ActiveControl.Control.Controls.Count > 0)
            {
                // Only the first child is inspected; if it is any other type, `as` yields null and
                // the method returns null.
                COPreviewTabControl previewTabControl = context.ActiveControl.Control.Controls[0] as COPreviewTabControl;
                if (previewTabControl != null)
                {
                    recordsTabControl = previewTabControl.RecordsTabControl;
                }
            }
            return recordsTabControl;
        }

        #endregion

        /// <summary>
        /// Returns false whenever the connection is down, even for an empty list. When connected,
        /// an empty list yields true. The loop stops at the first file that is not checked out, or
        /// is checked out under a different user id.
        /// </summary>
        public static bool FilesInSelectionSetAreCheckedOutToMe(List<FileVersion> selections)
        {
            if (!ConnectionManager.Instance.Connection.IsConnected)
            {
                return false;
            }

            long myUserId = ConnectionManager.Instance.Connection.UserID;
            bool bAllCheckedOutToMe = true;
            foreach (FileVersion fv in selections)
            {
                if (!fv.File.CheckedOut || fv.File.CheckedOutUserId != myUserId)
                {
                    bAllCheckedOutToMe = false;
                    break;
                }
            }

            return bAllCheckedOutToMe;
        }

        /// <summary>
        /// Maps each latest File back to its FileVersion, so the versions returned are the tips and
        /// not the versions passed in; removing duplicates is left to
        /// GetLatestFilesWithoutDuplicate.
        /// </summary>
        public static List<FileVersion> GetLatestFileVersionsWithoutDuplicate(List<FileVersion> fileVersions)
        {
            List<File> files = GetLatestFilesWithoutDuplicate(fileVersions);
            List<FileVersion> versions = new List<FileVersion>();
            foreach (File file in files)
            {
                versions.Add(file.FileVersion);
            }

            return versions;
        }

        /// <summary>
        /// Splits the records by runtime type into item revisions and file versions; a record of
        /// neither type is dropped. All four id lists of currentCO are then rebuilt so that each
        /// master id and its iteration or version id share an index. Example: items with (master
        /// 10, iteration 11) and (20, 21) give AssociatedItemMasterIds [10, 20] and
        /// ItemIterationIds [11, 21]. The split lists are also handed back through the out
        /// parameters.
        /// </summary>
        public static void UpdateCurrentCOWithRecords(ChangeOrder currentCO, List<ICOAssociatedRecord> associatedCORecords, out List<ItemRevision> itemRevs, out List<FileVersion> fileVersions)
        {
            itemRevs = new List<ItemRevision>();
            fileVersions = new List<FileVersion>();

            foreach (ICOAssociatedRecord assocRecord in associatedCORecords)
            {
                COAssociatedRecordItem coAssocItem = assocRecord as COAssociatedRecordItem;
                if (coAssocItem != null)
                {
                    itemRevs.Add(coAssocItem.CurrentItemRev);
                }
                else
                {
                    COAssociatedRecordFile coAssocFile = assocRecord as COAssociatedRecordFile;
                    if (coAssocFile != null)
                    {
                        fileVersions.Add(coAssocFile.CurrentFileVersion);
                    }
                }
            }

            // Clearing first makes the order reflect exactly the given records; without it, ids
            // from earlier calls would remain and repeat.
            currentCO.AssociatedItemMasterIds.Clear();
            currentCO.ItemIterationIds.Clear();
            currentCO.AssociatedFileMasterIds.Clear();
            currentCO.FileVersionIds.Clear();

            foreach (ItemRevision itemRev in itemRevs)
            {
                currentCO.AssociatedItemMasterIds.Add(itemRev.MasterID);
                currentCO.ItemIterationIds.Add(itemRev.IterationID);
            }

            foreach (FileVersion fv in fileVersions)
            {
                currentCO.AssociatedFileMasterIds.Add(fv.MasterId);
                currentCO.FileVersionIds.Add(fv.VersionId);
            }
        }

        /// <summary>
        /// A null or empty input returns a new empty list without a server call. Otherwise each
        /// version's File is passed, in input order, to the request wrapper, and its result is
        /// returned as is.
        /// </summary>
        public static List<File> GetLatestFilesWithoutDuplicate(List<FileVersion> fileVersions)
        {
            if (fileVersions == null || fileVersions.Count == 0)
            {
                return new List<File>();
            }

            List<File> files = new List<File>();

            foreach (var ver in fileVersions)
            {
                files.Add(ver.File);
            }

            return RequestWrapper.GetLatestFilesRequestWrapper(files, true);
        }

        /// <summary>
        /// Refreshes views for files given as versions. Any exception from the lookup or the
        /// refresh is caught and ignored, so a failure leaves views as they were and the caller is
        /// not told.
        /// </summary>
        public static void UpdateFileInContext(ExplorerCommandContext context, List<FileVersion> coAssociatedFileVersions)
        {
            if (context == null || coAssociatedFileVersions == null || coAssociatedFileVersions.Count == 0)
            {
                return;
            }

            try
            {
                List<File> tipFiles = GetLatestFilesWithoutDuplicate(coAssociatedFileVersions);

                UpdateFiles(context, tipFiles);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same refresh as the version-based overload, but the latest files are looked up directly
        /// by master id; exceptions are likewise caught and ignored.
        /// </summary>
        public static void UpdateFileInContext(ExplorerCommandContext context, List<long> coAssociatedFileMasterIds)
        {
            if (context == null || coAssociatedFileMasterIds == null || coAssociatedFileMasterIds.Count == 0)
            {
                return;
            }

            try
            {
                List<File> tipFiles = DocServices.Instance.GetLatestFilesByMasterIds(ConnectionManager.Instance.Connection, coAssociatedFileMasterIds.ToArray());

                UpdateFiles(context, tipFiles);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clears the property cache of every latest version in one call before notifying the
        /// change list, so the objects that OnUpdate refreshes do not show previously cached
        /// property values. A null list returns early; an empty list skips both steps.
        /// </summary>
        private static void UpdateFiles(ExplorerCommandContext context, List<File> tipFiles)
        {
            if (context == null || tipFiles == null)
            {
                return;
            }

            if (tipFiles.Count > 0)
            {
                var entities = new List<IEntity>();
                tipFiles.ForEach(e => entities.Add(e.FileVersion));
                FoundationRequestWrapper.ClearPropertyCacheByEntity(entities, Connectivity.Request.Foundation.Shared.PropertyUtils.EClearType.Properties);
            }

            foreach (File file in tipFiles)
            {
                // A new explorer object is built for each file and passed to the change list with
                // the flag set to true.
                FileExplorerObject fileEO = new FileExplorerObject(file);
                context.ChangeList.OnUpdate(fileEO, true);
            }
        }

        /// <summary>
        /// Refreshes both the files and the items of a change order after its state changes. If the
        /// passed order carries no version or iteration ids, it is reloaded by id. If it still has
        /// none, nothing happens. Otherwise the versions and revisions are fetched and their caches
        /// cleared in a single call, then each one is sent to the change list. Any exception is
        /// caught and ignored.
        /// </summary>
        public static void UpdateItemsAndFilesAfterChangeState(ExplorerCommandContext context, ChangeOrder changeOrder)
        {
            if (changeOrder == null)
            {
                return;
            }

            try
            {
                if ((changeOrder.FileVersionIds == null || changeOrder.FileVersionIds.Count == 0) && (changeOrder.ItemIterationIds == null || changeOrder.ItemIterationIds.Count == 0))
                {
                    // The passed instance may hold empty id lists, so the order is fetched again
                    // by id before the method concludes that nothing is associated.
                    changeOrder = ChangeOrderMgr.Instance.GetChangeOrderById(changeOrder.Id, true);
                }
                // Checked again after the reload; an order with no associated files or items ends
                // here.
                if ((changeOrder.FileVersionIds == null || changeOrder.FileVersionIds.Count == 0) && (changeOrder.ItemIterationIds == null || changeOrder.ItemIterationIds.Count == 0))
                {
                    return;
                }

                List<FileVersion> fileVers = new List<FileVersion>();
                List<ItemRevision> itemRevs = new List<ItemRevision>();
                List<IEntity> entities = new List<IEntity>();

                if (changeOrder.FileVersionIds != null && changeOrder.FileVersionIds.Count > 0)
                {
                    fileVers = DocServices.Instance.GetFileVersionsByIDs(ConnectionManager.Instance.Connection, changeOrder.FileVersionIds.ToArray());
                    if (fileVers.Any())
                    {
                        // Files and items are gathered into one entity list so a single
                        // cache-clear request covers both.
                        fileVers.ForEach(e => entities.Add(e));
                    }
                }
                if (changeOrder.ItemIterationIds != null && changeOrder.ItemIterationIds.Count > 0)
                {
                    itemRevs = ItemServices.Instance.GetItemRevisionsByItemIterationIds(ConnectionManager.Instance.Connection, changeOrder.ItemIterationIds);
                    if (itemRevs.Any())
                    {
                        itemRevs.ForEach(e => entities.Add(e));
                    }
                }

                if (entities.Any())
                {
                    FoundationRequestWrapper.ClearPropertyCacheByEntity(entities, Connectivity.Request.Foundation.Shared.PropertyUtils.EClearType.Properties);
                }

                foreach (var fileVer in fileVers)
                {
                    // The explorer object wraps the version's File, not the version itself.
                    FileExplorerObject fileEO = new FileExplorerObject(fileVer.File);
                    // Need to add this in case no "StateChange" (such as the CO was created from "Checked-Out" status.)
                    fileEO.COStateChanged = true;
                    context.ChangeList.OnUpdate(fileEO, true);
                }

                foreach (var itemRev in itemRevs)
                {
                    ItemRevisionExplorerObject itemRevEO = new ItemRevisionExplorerObject(itemRev);
                    context.ChangeList.OnUpdate(itemRevEO, true);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Unlike the file overloads, this clears no property cache and has no try/catch, so an
        /// exception from the item service reaches the caller.
        /// </summary>
        public static void UpdateItemInContext(ExplorerCommandContext context, List<long> itemIterationIds)
        {
            if (context == null || itemIterationIds == null || itemIterationIds.Count == 0)
            {
                return;
            }

            List<ItemRevision> itemRevs = ItemServices.Instance.GetItemRevisionsByItemIterationIds(ConnectionManager.Instance.Connection, itemIterationIds);
            foreach (ItemRevision itemRev in itemRevs)
            {
                context.ChangeList.OnUpdate(new ItemRevisionExplorerObject(itemRev), true);
            }
        }

        /// <summary>
        /// Returns the first reason that applies, in this priority: controlled by a change order,
        /// then checked out, then cloaked. It returns null when none applies. For a controlled
        /// file, the orders linked to it are looked up, and those whose StateName is exactly
        /// "Cancelled" or "Closed" are skipped. Only the first remaining order's number goes into
        /// the message. If none remains, COInfo stays string.Empty, but a pair is still returned,
        /// so the file still counts as restricted.
        /// </summary>
        public static RestrictionReasonPair CheckFileRestriction(File file)
        {
            RestrictionReasonPair fileRestriction = null;
            if (file.ControlledByChangeOrder)
            {
                List<ChangeOrderFile> coFiles = COServices.Instance.GetChangeOrderFilesByFileMasterId(ConnectionManager.Instance.Connection, file.MasterId);

                List<ChangeOrder> resCOs = new List<ChangeOrder>();
                if (coFiles != null)
                {
                    foreach (ChangeOrderFile coFile in coFiles)
                    {
                        if (coFile.ChangeOrder.StateName != "Cancelled" && coFile.ChangeOrder.StateName != "Closed")
                        {
                            resCOs.Add(coFile.ChangeOrder);
                        }
                    }
                }

                string COInfo = string.Empty;
                if (resCOs.Count > 0)
                {
                    COInfo = string.Format(Resource.fileControlledByCORestriction, resCOs[0].Number);
                }
                fileRestriction = new RestrictionReasonPair(file.Name, COInfo);
            }
            else if (file.CheckedOut)
            {
                fileRestriction = new RestrictionReasonPair(file.Name, Resource.CheckedOutFileReason);
            }
            else if (file.Cloaked)
            {
                fileRestriction = new RestrictionReasonPair(file.Name, Resource.CloakedFileReason);
            }
            return fileRestriction;
        }

        /// <summary>
        /// Builds the analysis result in four stages. First, item revisions and file versions are
        /// collected from the selection. Then items are expanded with their unreleased children for
        /// this change order, and files are resolved to their latest versions. Finally each item
        /// and each latest file is checked for restrictions. Objects of any other type in the
        /// selection are ignored.
        /// </summary>
        public static RecordSelectionInfomation GetRecordSelectionInfo(ChangeOrder changeOrder, ExplorerSelectionSet selectionSet)
        {
            // Initialize the results
            List<ItemRevisionExplorerObject> itemRevisions = new List<ItemRevisionExplorerObject>();
            List<long> itemRevIdsForProcess = new List<long>();
            List<FileVersion> fileVers = new List<FileVersion>();
            if (selectionSet != null && selectionSet.Objects != null)
            {
                foreach (IExplorerObject ieo in selectionSet.Objects)
                {
                    if (ieo is ItemRevisionExplorerObject)
                    {
                        itemRevisions.Add(ieo as ItemRevisionExplorerObject);
                        // Master ids are collected only to look up child items below; the
                        // revisions themselves are already queued for analysis.
                        itemRevIdsForProcess.Add((ieo as ItemRevisionExplorerObject).ItemRevision.MasterId);
                    }
                    else if (ieo is ItemUIObject)
                    {
                        // An ItemUIObject that has no revision is skipped entirely.
                        if ((ieo as ItemUIObject).ItemRevision != null)
                        {
                            itemRevisions.Add((ieo as ItemUIObject).ItemRevision);
                            itemRevIdsForProcess.Add((ieo as ItemUIObject).ItemRevision.ItemRevision.MasterId);
                        }
                    }
                    else if (ieo is FileExplorerObject)
                    {
                        // A FileExplorerObject contributes its file's FileVersion; that version is
                        // replaced by the tip version later anyway.
                        fileVers.Add(((File)(ieo as FileExplorerObject).File).FileVersion);
                    }
                    else if (ieo is FileVersionExplorerObject)
                    {
                        fileVers.Add((ieo as FileVersionExplorerObject).FileVersion);
                    }
                }
            }

            // Obtains the child items of associated items if any.
            if (itemRevIdsForProcess.Count > 0)
            {
                // The list is replaced by the master ids the service returns for the change order
                // and the selected masters. A null or empty answer simply adds no children, and
                // the selected items are kept either way.
                itemRevIdsForProcess = COServices.Instance.GetUnreleasedChildMasterIDsByItemMasterIDs(ConnectionManager.Instance.Connection, changeOrder.Id, itemRevIdsForProcess, true);
                if (itemRevIdsForProcess != null && itemRevIdsForProcess.Count > 0)
                {
                    List<ItemRevision> childItemRevs = ItemServices.Instance.GetTipItemRevisionsByMasterIds(ConnectionManager.Instance.Connection, itemRevIdsForProcess);
                    foreach (ItemRevision itemRev in childItemRevs)
                    {
                        itemRevisions.Add(new ItemRevisionExplorerObject(itemRev));
                    }
                }
            }

            // Stays null when no files were selected; the file-analysis step checks for null
            // before using it.
            List<File> tipFiles = null;
            if (fileVers.Count > 0)
            {
                tipFiles = GetLatestFilesWithoutDuplicate(fileVers);
            }

            // The result after analysis.
            RecordSelectionInfomation analysisResult = new RecordSelectionInfomation();

            // Analyze the item revs
            ArrayList itemRestrictions = new ArrayList();
            // For items, collecting restrictions and marking revisions valid are separate steps. A
            // revision is added as valid whenever it is not ControlledByChangeOrder, whatever
            // CheckItemRestriction returned for it.
            if (itemRevisions.Count > 0)
            {
                Autodesk.DataManagement.Client.Framework.Currency.ExceptionRestriction exprestriction = null;
                List<ExceptionRestriction> restrictions = new List<ExceptionRestriction>();
                foreach (ItemRevisionExplorerObject itemRevEO in itemRevisions)
                {
                    exprestriction = ItemRestrictionUtility.CheckItemRestriction(itemRevEO.ItemRevision);

                    if (exprestriction != null)
                    {
                        restrictions.Add(exprestriction);
                    }
                    if (!itemRevEO.ItemRevision.ControlledByChangeOrder)
                    {
                        analysisResult.AddItemRevision(itemRevEO.ItemRevision);
                    }

                }
                if (restrictions.Count > 0)
                {
                    // All item restrictions are turned into reason pairs in one batch and appended
                    // after the loop.
                    itemRestrictions = ItemRestrictionUtility.GetRestrictionReasonPairs(restrictions);
                    analysisResult.AddRestrictions(itemRestrictions);
                }
            }

            // Analyze the file vers.
            if (tipFiles != null && tipFiles.Count > 0)
            {
                RestrictionReasonPair restriction = null;
                // Each latest file ends up either as a restriction or as a valid record, never
                // both. A valid file contributes its latest FileVersion.
                foreach (File file in tipFiles)
                {
                    restriction = CheckFileRestriction(file);

                    if (restriction != null)
                    {
                        analysisResult.AddRestriction(restriction);
                    }
                    else
                    {
                        analysisResult.AddFileVersion(file.FileVersion);
                    }
                }
            }

            return analysisResult;
        }

        /// <summary>
        /// Sets the state of an associate-records command. When the change order feature is
        /// disabled, the command is hidden. Otherwise it is shown but disabled until the selection
        /// has been checked. A null selection set leaves it shown and disabled.
        /// </summary>
        public static void UpdateCommand(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            if (!ItemCOUIEnablementCache.Instance.COEnabled)
            {
                commandState.Visible = false;
                return;
            }

            commandState.Visible = true;
            commandState.Enabled = false;

            ExplorerSelectionSet selectionSet = context.CurrentSelectionSet;
            if (selectionSet == null)
            {
                return;
            }

            // bEnable starts true and turns false only for an item that is CO-controlled or new.
            // bEnableFile turns true for any file that is neither controlled, checked out nor
            // cloaked. bEnableOther turns true for any unsupported object type. Examples: a single
            // new item gives bEnable false and bEnableFile false, so the command is disabled; a
            // single free file gives true and stays enabled.
            bool bEnable = true;
            bool bEnableFile = false;
            bool bEnableOther = false;
            foreach (IExplorerObject selectionObj in selectionSet.Objects)
            {
                ItemRevisionExplorerObject itemRevEO = null;
                FileVersionExplorerObject fileVersionEO = null;

                if (selectionObj is ItemUIObject)
                {
                    // A BOM component entry disables the command at once, whatever else is
                    // selected.
                    if ((selectionObj as ItemUIObject).BOMComponent != null) // Refdes or other component item in Item Find results
                    {
                        commandState.Enabled = false;
                        return;
                    }

                    itemRevEO = (selectionObj as ItemUIObject).ItemRevision;
                }
                else if (selectionObj is ItemRevisionExplorerObject)
                {
                    itemRevEO = (selectionObj as ItemRevisionExplorerObject);
                }
                else if (selectionObj is FileExplorerObject)
                {
                    // A FileExplorerObject is wrapped as a version object so that both file kinds
                    // go through the same file check below.
                    fileVersionEO = new FileVersionExplorerObject(((File)(selectionObj as FileExplorerObject).File).FileVersion);
                }
                else if (selectionObj is FileVersionExplorerObject)
                {
                    fileVersionEO = (selectionObj as FileVersionExplorerObject);
                }
                else // Disable the "Set as CO Associated Record" command if any of selected objects are not item revisions, file versions and item find results.
                {
                    bEnableOther = true;
                    break;
                }

                if (itemRevEO != null)
                {
                    // Breaks on the first blocked item, so objects after it are not examined.
                    if (itemRevEO.ItemRevision.ControlledByChangeOrder || itemRevEO.ItemRevision.IsNew)
                    {
                        bEnable = false;
                        break;
                    }
                }
                if (fileVersionEO != null)
                {
                    if (!fileVersionEO.FileVersion.File.ControlledByChangeOrder && !fileVersionEO.FileVersion.File.CheckedOut && !fileVersionEO.FileVersion.File.Cloaked)
                    {
                        bEnableFile = true;
                    }
                }
            }

            // Enabled when bEnable or bEnableFile holds and no unsupported object was seen.
            commandState.Enabled = (bEnable || bEnableFile) && !bEnableOther;
        }
    }

    /// <summary>
    /// Accumulates the outcome of GetRecordSelectionInfo: restriction reasons, plus the item
    /// revisions and file versions that can be associated. The properties expose the internal lists
    /// as IEnumerable, so anything added later is visible through them.
    /// </summary>
    public class RecordSelectionInfomation
    {
        private List<RestrictionReasonPair> m_restrictionReasonPairs = new List<RestrictionReasonPair>();
        private List<ItemRevision> m_itemRevs = new List<ItemRevision>();
        private List<FileVersion> m_fileVers = new List<FileVersion>();

        public IEnumerable<RestrictionReasonPair> RestrictionReasonPairs
        {
            get { return m_restrictionReasonPairs; }
        }

        public IEnumerable<ItemRevision> ValidItemRevisions
        {
            get { return m_itemRevs; }
        }

        public IEnumerable<FileVersion> ValidFileVersions
        {
            get { return m_fileVers; }
        }

        /// <summary>
        /// A null restriction is ignored.
        /// </summary>
        public void AddRestriction(RestrictionReasonPair restriction)
        {
            if (restriction == null)
            {
                return;
            }

            m_restrictionReasonPairs.Add(restriction);
        }

        /// <summary>
        /// Casts each ArrayList element to RestrictionReasonPair; a null element is added as is,
        /// unlike in AddRestriction, and an element of another type throws InvalidCastException.
        /// </summary>
        public void AddRestrictions(ArrayList restrictions)
        {
            if (restrictions == null)
            {
                return;
            }

            foreach (RestrictionReasonPair restriction in restrictions)
            {
                m_restrictionReasonPairs.Add(restriction);
            }
        }

        /// <summary>
        /// A null revision is ignored, as is a null version in AddFileVersion.
        /// </summary>
        public void AddItemRevision(ItemRevision itemRev)
        {
            if (itemRev == null)
            {
                return;
            }
            m_itemRevs.Add(itemRev);
        }

        public void AddFileVersion(FileVersion fv)
        {
            if (fv == null)
            {
                return;
            }
            m_fileVers.Add(fv);
        }
    }
}
