/*
 * Supplies the file rows for a change order's associated-records view and applies the user's file
 * additions and removals to that change order. GetAssociatedRecords either rebuilds file records
 * from the server or picks them out of an already loaded list. AddSelectedObjects and
 * RemoveSelectedObjects edit the caller's associatedCORecords list, then push the whole list back
 * into the change order through COAssociatedRecordUtils.UpdateCurrentCOWithRecords. Those two
 * methods share the caller's deleteRecords dictionary: removals queue originally loaded files in
 * it, and additions read it so queued files can come back without a restriction check. Load errors
 * are kept in Excption instead of being thrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Document;
using Connectivity.Explorer.Document;
using Connectivity.Application.VaultBase;
using Connectivity.Services.Item;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Explorer.ChangeOrderObjects;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Handles file records only. Apart from Excption it holds no state, so each call works on the
    /// change order and lists passed in, and some calls change them.
    /// </summary>
    class COAssociatedRecordFilesViewer : ICOAssociatedRecordViewer
    {
        #region ICOAssociatedRecordViewer Members

        /// <summary>
        /// Returns file records for currentCO. When forceRefresh is true they are rebuilt from the
        /// server; otherwise they are filtered from allAssociatedRecords. If an exception is
        /// thrown, the records collected so far are returned and the exception goes to Excption.
        /// </summary>
        public List<ICOAssociatedRecord> GetAssociatedRecords(ChangeOrder currentCO, List<ICOAssociatedRecord> allAssociatedRecords,
		                                                      bool forceRefresh)
        {
            var results = new List<ICOAssociatedRecord>();
            try
            {
                if (forceRefresh)
                {
                    // With no stored file version ids, no server call is made and the result is
                    // empty.
                    if (currentCO.FileVersionIds.Count > 0)
                    {
                        IEnumerable<FileVersion> fileVersions;
                        // Open orders show the latest version of each file. Orders in the
                        // Cancelled or Closed state show the exact versions stored on the order.
                        if (currentCO.StateName != "Cancelled" && currentCO.StateName != "Closed")
                        {
                            fileVersions = DocServices.Instance.GetLatestFilesByIds(ConnectionManager.Instance.Connection, currentCO.FileVersionIds.ToArray())
                                .Select(f => f.FileVersion);
                        }
                        else
                        {
                            fileVersions = DocServices.Instance.GetFileVersionsByIDs(ConnectionManager.Instance.Connection,
                                                                                                    currentCO.FileVersionIds.ToArray());
                        }
                        foreach (var ver in fileVersions)
                        {
                            // Cloaked versions get no record and their master id is not recorded.
                            if (!ver.IsCloaked)
                            {
                                // Keeps AssociatedFileMasterIds free of duplicates while adding
                                // any master id it lacks, so a refresh also updates the order
                                // itself.
                                if (!currentCO.AssociatedFileMasterIds.Contains(ver.File.MasterId))
                                {
                                    currentCO.AssociatedFileMasterIds.Add(ver.File.MasterId);
                                }
                                results.Add(new COAssociatedRecordFile(ver, currentCO.Id));
                            }
                        }
                    }
                }
                else
                {
                    // Without a refresh no server call is made; only records of the file type pass
                    // through, in their original order.
                    foreach (var record in allAssociatedRecords)
                    {
                        if (record is COAssociatedRecordFile)
                        {
                            results.Add(record);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only set here and never cleared, so after a later successful call it still holds
                // the last failure.
                Excption = ex;
            }

            return results;
        }
		
		/// <summary>
		/// Does nothing; this viewer does not take nested providers.
		/// </summary>
		public void AddCOAssociatedRecordDataSourceProvider(ICOAssociatedRecordViewer provider)
		{
            return;
		}

        public string Name
        {
            get
            {
                return Resource.COAssoRecordDSFilesProvider;
            }
        }
		
		/// <summary>
		/// With a null form nothing happens. Otherwise the form's initial search is set to the
		/// cached property provider for file explorer objects.
		/// </summary>
		public void SetInitialSearchProvider(AdvancedSearchForm searchForm)
        {
            if (searchForm == null)
            {
                return;
            }
            List<PropertyProvider> list = new List<PropertyProvider>();
            PropertyProvider provider = ExplorerApp.PropertyManager.GetProviderCache(typeof(FileExplorerObject));
            searchForm.SetInitialSearchProvider(provider);
        }

        /// <summary>
        /// Turns selected explorer objects into new file records for currentCO and returns only the
        /// records it added. An empty result means nothing was added.
        /// </summary>
        public List<ICOAssociatedRecord> AddSelectedObjects(ChangeOrder currentCO, ArrayList selectedObjects, 
                                                        Dictionary<CORecordsTabControl.RecordType, List<ICOAssociatedRecord>> deleteRecords,
                                                        List<ICOAssociatedRecord> associatedCORecords)
        {
            // A null or empty selection, or no change order, returns an empty list before any
            // server call.
            if (selectedObjects == null || selectedObjects.Count == 0 || currentCO == null)
            {
                return new List<ICOAssociatedRecord>();
            }

            List<long> fileMasterIDs = new List<long>();
            // Each element of selectedObjects must be an IExplorerObject. Objects that are neither
            // files nor file versions are skipped.
            foreach (IExplorerObject selectedObject in selectedObjects)
            {
                File file = null;
                if (selectedObject is FileExplorerObject)
                {
                    file = ((FileExplorerObject)selectedObject).File;
                }
                else if (selectedObject is FileVersionExplorerObject)
                {
                    file = ((FileVersionExplorerObject)selectedObject).FileVersion.File;
                }
                else
                {
                    continue;
                }

                // Keeps one entry per master id. For example, a file selected both as a file and
                // as one of its versions gives a single id.
                if (file != null && !fileMasterIDs.Contains(file.MasterId))
                {
                    fileMasterIDs.Add(file.MasterId);
                }
            }

            if (fileMasterIDs.Count == 0)
            {
                return new List<ICOAssociatedRecord>();
            }

            List<FileVersion> deleteFileVers = new List<FileVersion>();
            // deleteRecords must already hold a File key, or this indexer throws. Only the
            // versions of file records are collected.
            foreach (ICOAssociatedRecord record in deleteRecords[CORecordsTabControl.RecordType.File])
            {
                if (record is COAssociatedRecordFile)
                {
                    deleteFileVers.Add(((COAssociatedRecordFile)record).CurrentFileVersion);
                }
            }

            List<File> files = null;
            try
            {
                files = DocServices.Instance.GetLatestFilesByMasterIds(ConnectionManager.Instance.Connection, fileMasterIDs.ToArray());
            }
            catch (Exception ex)
            {
                // After a failure files stays null, the block below is skipped, and an empty list
                // is returned.
                Library.ShowError(ex);
            }
            
            List<ICOAssociatedRecord> objects = new List<ICOAssociatedRecord>();
            List<FileExplorerObject> addFileExpObjs = new List<FileExplorerObject>();
            List<long> existMasterIDs = new List<Int64>();
            if (files != null && files.Count > 0)
            {
                ArrayList array = new ArrayList();
                RestrictionsDialog.RestrictionReasonPair pair = null;
                foreach (File file in files)
                {
                    // A file whose latest version is queued for deletion is re-added without a
                    // restriction check or a duplicate check. Other files must pass
                    // CheckFileRestriction first.
                    if (!deleteFileVers.Contains(file.FileVersion))
                    {
                        pair = COAssociatedRecordUtils.CheckFileRestriction(file);
                        if (pair != null)
                        {
                            // Restricted files are collected for the dialog and never become
                            // records.
                            array.Add(pair);
                        }
                        else if (!existMasterIDs.Contains(file.MasterId))
                        {
                            // existMasterIDs stops the same master id from being added twice on
                            // this path.
                            existMasterIDs.Add(file.MasterId);
                            addFileExpObjs.Add(new FileExplorerObject(file));
                        }
                    }
                    else
                    {
                        addFileExpObjs.Add(new FileExplorerObject(file));
                    }
                }

                if (array.Count > 0)
                {
                    // Shown modally once for all restricted files, after the loop and before any
                    // records are created.
                    RestrictionsDialog dialog = new RestrictionsDialog(array);
                    dialog.ItemsDisplay = true;
                    dialog.ShowDetails = true;
                    dialog.SetMessagesExplicit(Resource.AddToCORestrictionTitle, Resource.COForFileRestrictionInfo, string.Empty, string.Empty);
                    dialog.ShowDialog();
                }

                List<FileExplorerObject> addFileObjects = new List<FileExplorerObject>();
                if (addFileExpObjs.Count > 0)
                {
                    //Remove the selected file objects that are already associated
                    foreach (FileExplorerObject fileExp in addFileExpObjs)
                    {
                        bool isFound = false;
                        // A file is skipped when any existing file record has the same master id,
                        // so adding a file twice creates no second record.
                        foreach (ICOAssociatedRecord amr in associatedCORecords)
                        {
                            if (amr is COAssociatedRecordFile)
                            {
                                COAssociatedRecordFile amrFile = (COAssociatedRecordFile)amr;
                                if (amrFile.CurrentFileVersion.MasterId == fileExp.File.MasterId)
                                {
                                    isFound = true;
                                    break;
                                }
                            }
                        }

                        if (!isFound && !addFileObjects.Contains(fileExp))
                        {
                            addFileObjects.Add(fileExp);
                        }
                    }

                    foreach (FileExplorerObject expObj in addFileObjects)
                    {
                        COAssociatedRecordFile newRecord = new COAssociatedRecordFile(((Connectivity.Services.Document.File)expObj.File).FileVersion, currentCO.Id);
                        // Appends to the caller's list, so associatedCORecords holds old and new
                        // records when the order is updated below.
                        associatedCORecords.Add(newRecord);
                        objects.Add(newRecord);
                    }

                    //Update the current CO
                    List<ItemRevision> updateItemRevs;
                    List<FileVersion> updateFileVers;
                    // Rewrites currentCO from the full record list. The returned item revision and
                    // file version lists are not used here.
                    COAssociatedRecordUtils.UpdateCurrentCOWithRecords(currentCO,
                                                                    associatedCORecords,
                                                                    out updateItemRevs, out updateFileVers);
                }
            }

            return objects;
        }

        public void RemoveSelectedObjects(ChangeOrder currentCO, IList<IExplorerObject> removedObjects, 
                                          Dictionary<CORecordsTabControl.RecordType, List<long>> originalRecordIDs,
                                          Dictionary<CORecordsTabControl.RecordType, List<ICOAssociatedRecord>> deleteRecords,
                                          List<ICOAssociatedRecord> associatedCORecords)
        {
            // Each removed object is cast to ICOAssociatedRecord by the foreach, so every element
            // must implement it. Non-file records are ignored.
            foreach (ICOAssociatedRecord removeObj in removedObjects)
            {
                if (removeObj is COAssociatedRecordFile)
                {
                    COAssociatedRecordFile fileRemoveRecord = (COAssociatedRecordFile)removeObj;
                    foreach (ICOAssociatedRecord record in associatedCORecords)
                    {
                        if (record is COAssociatedRecordFile)
                        {
                            COAssociatedRecordFile fileRecord = (COAssociatedRecordFile)record;
                            if (fileRecord.CurrentFileVersion.MasterId == fileRemoveRecord.CurrentFileVersion.MasterId)
                            {
                                // Removes only the first record with the same master id. The break
                                // is needed because going on with the enumeration after Remove
                                // would throw.
                                associatedCORecords.Remove(record);
                                break;
                            }
                        }
                    }

                    // A file is queued for deletion only if its master id was among the
                    // original record ids and it is not already queued, so one removal adds at
                    // most one entry; files added since the order was loaded are never queued here.
                    if (originalRecordIDs[CORecordsTabControl.RecordType.File].Contains(fileRemoveRecord.CurrentFileVersion.MasterId)
                        && !deleteRecords[CORecordsTabControl.RecordType.File].Contains(removeObj))
                    {
                        deleteRecords[CORecordsTabControl.RecordType.File].Add(removeObj);
                    }
                }
            }

            List<ItemRevision> updateItemRevs;
            List<FileVersion> updateFileVers;
            // Called even when nothing was removed, so currentCO always matches
            // associatedCORecords after this method.
            COAssociatedRecordUtils.UpdateCurrentCOWithRecords(currentCO,
                                                                    associatedCORecords,
                                                                    out updateItemRevs, out updateFileVers);

        }
        #endregion

        public override string ToString()
        {
            // Makes string formatting of the viewer show its resource name.
            return Name;
        }

        #region Properties

        /// <summary>
        /// Holds the last exception caught by GetAssociatedRecords. The other methods neither set
        /// nor read it.
        /// </summary>
        public Exception Excption { get; set; }

        #endregion
    }
}
