/*
 * Builds, for a set of item revisions, one map from file master id to every file association of
 * those items, each wrapped with its fetched file version, pin flag and cloak flag.
 * GetAllFilesOfAllItem calls GetAllFilesOfItem once per item, appends each per-item map into a
 * shared result, and only then sorts every list with FileVersionCompare. Each item costs four
 * association lookups and one batched version fetch. Apart from the singleton reference, no state
 * is kept between calls; every call builds fresh dictionaries.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Connectivity.Services.Item;
using Connectivity.Services.Document;
using Connectivity.Application.VaultBase;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Lazily created singleton. Creation is not locked, so concurrent first access can build two
    /// instances.
    /// </summary>
    public class FilesOfCOMgr
    {
        /// <summary>
        /// Set only by the Instance getter and never cleared, so one instance serves the process
        /// once it exists.
        /// </summary>
        private static FilesOfCOMgr m_manager = null;

        public static FilesOfCOMgr Instance
        {
            get
            {
                if (m_manager == null)
                {
                    m_manager = new FilesOfCOMgr();
                }
                
                return m_manager;
            }
        }

        /// <summary>
        /// Merges the file associations of all given items, keyed by file master id. Lists from
        /// different items are appended, and each list is then sorted newest version first.
        /// </summary>
        public Dictionary<long, List<FileAssociateOfCO>> GetAllFilesOfAllItem(List<ItemRevision> itemList)
        {
            // Starts empty, so an empty itemList returns an empty map; a null itemList throws at
            // the foreach below.
            Dictionary<long, List<FileAssociateOfCO>> filesOfAllItem = new Dictionary<long, List<FileAssociateOfCO>>();
            foreach (ItemRevision item in itemList)
            {
                Dictionary<long, List<FileAssociateOfCO>> itemFile= GetAllFilesOfItem(item);
                foreach (long masterId in itemFile.Keys)
                {
                    if (!filesOfAllItem.ContainsKey(masterId))
                    {
                        // The per-item list object is stored as is, and later items add into that
                        // same list. For example, item A with two associations for master 7 and
                        // item B with one gives a single list of three.
                        filesOfAllItem.Add(masterId, itemFile[masterId]);
                    }
                    else
                    {
                        List<FileAssociateOfCO> fileAssociateList = itemFile[masterId];
                        List<FileAssociateOfCO> existingList = filesOfAllItem[masterId];
                        foreach (FileAssociateOfCO fileAssociate in fileAssociateList)
                        {
                            existingList.Add(fileAssociate);
                        }
                    }
                }
            }

            // Sorting runs once, after all merging, so each merged list is ordered as a whole.
            // List.Sort is not stable, so entries with equal version numbers may come out in any
            // order.
            foreach (long key in filesOfAllItem.Keys)
            {
                // The comparer holds no state, so a new one per key gives the same result as a
                // shared one.
                FileVersionCompare fileVersionCompare = new FileVersionCompare();
                         
                List<FileAssociateOfCO> fileAssociateList = filesOfAllItem[key];
                if (fileAssociateList != null)
                {
                    fileAssociateList.Sort(fileVersionCompare);
                }
            }

            return filesOfAllItem;
        }

        internal class FileVersionCompare : IComparer<FileAssociateOfCO>
        {
            public int Compare(FileAssociateOfCO x, FileAssociateOfCO y)
            {
                // Negated for descending order, so version 5 sorts before 3.
                return -(x.VersionNumber.CompareTo(y.VersionNumber));
            }
        }

        /// <summary>
        /// Gathers attachment, design doc, native and view-rep drawing associations. Their file
        /// versions are fetched in one call, then the associations are grouped by master id.
        /// </summary>
        private Dictionary<long, List<FileAssociateOfCO>> GetAllFilesOfItem(ItemRevision item)
        {
             Dictionary<long, List<FileAssociateOfCO>> filesOfItem = new Dictionary<long, List<FileAssociateOfCO>>();
             // Attachment and DesignDocs associations come first, then Native, then
             // ViewRepDrawings. This order sets the order of ids and the order in which entries
             // for the same master are appended.
             List<FileAssociation> associations = item.GetFileAssociations(ConnectionManager.Instance.Connection, FileAssociation.AssociationType.Attachment);
             associations.AddRange(item.GetFileAssociations(ConnectionManager.Instance.Connection, FileAssociation.AssociationType.DesignDocs));
             List<FileAssociation> drawings = item.GetFileAssociations(ConnectionManager.Instance.Connection, FileAssociation.AssociationType.Native);
             List<FileAssociation> autoViews = item.GetFileAssociations(ConnectionManager.Instance.Connection, FileAssociation.AssociationType.ViewRepDrawings);
             foreach (FileAssociation fileAssociation in drawings)
             {
                 associations.Add(fileAssociation);
             }
             foreach (FileAssociation fileAssociation in autoViews)
             {
                 associations.Add(fileAssociation);
             }

             if (associations.Count > 0)
             {
                 // ids[i] lines up with associations[i]; duplicate iteration ids are passed to the
                 // fetch as they are.
                 long[] ids = new long[associations.Count];
                 for (int i = 0; i < associations.Count; i++)
                 {
                     FileAssociation fileAssociation = associations[i];
                     ids[i] = fileAssociation.FileIterationID;
                 }
                 List<FileVersion> fileList = new List<FileVersion>();
                 if (ids != null && ids.Length != 0)
                 {
                     // One server call fetches every version for this item. The match below
                     // depends on each returned VersionId equalling the FileIterationID that was
                     // requested.
                     fileList = DocServices.Instance.GetFileVersionsByIDs(ConnectionManager.Instance.Connection, ids);
                     
                 }
           
                 foreach (FileAssociation fileAssociation in associations)
                 {
                     // A one-element list is built for each association. It becomes the map value
                     // when its master id is new; otherwise its single entry is appended to the
                     // existing list.
                     List<FileAssociateOfCO> fileAssociateList = new List<FileAssociateOfCO>();
                     long masterId = 0;
                     bool bCloak = false;

                     FileVersion newFile = null;
                     // Linear match by version id. An association with no matching version gets a
                     // null file, master id 0 and not cloaked, so all unmatched ones share key 0.
                     foreach (FileVersion file in fileList)
                     {
                         if (file.VersionId == fileAssociation.FileIterationID)
                         {
                             newFile = file;
                             masterId = file.MasterId;
                             bCloak = file.File.Cloaked;
                             break;
                         }
                     }        
                     // The fetched version, which is null when unmatched, is passed together with
                     // the association's own FileVersion value, the owning item, the pin flag and
                     // the cloak flag.
                     FileAssociateOfCO fileAssociate = new FileAssociateOfCO(newFile, fileAssociation.FileVersion, item, fileAssociation.IsPinned, bCloak);
                     fileAssociateList.Add(fileAssociate);
                     // Both branches add a new key when it is missing; an existing key has the new
                     // entry appended.
                     if (filesOfItem.Count > 0)
                     {
                         if (filesOfItem.ContainsKey(masterId))
                         {
                             List<FileAssociateOfCO> value = filesOfItem[masterId];
                             foreach (FileAssociateOfCO associate in fileAssociateList)
                             {
                                 value.Add(associate);
                             }
                         }
                         else
                         {
                             filesOfItem.Add(masterId, fileAssociateList);
                         }
                     }
                     else
                     {
                         filesOfItem.Add(masterId, fileAssociateList);
                     }
                 }
             }
            
             // An item with no associations returns an empty map, which adds nothing in
             // GetAllFilesOfAllItem.
             return filesOfItem;
        }

    }
}
