/*
 * Works on sheet set databases that are already open in the sheet set manager, looking each one up
 * by path through a new manager object on every call. It mirrors a sheet set's subset tree into
 * local folders and maps each subset and sheet handle to a data file path under those folders. It
 * also builds maps from file-reference absolute paths to resolved paths, either over the whole
 * database or for one subset or sheet found by handle, and rewrites references' relative names
 * from a caller-supplied absolute-to-relative map. Most results go back through dictionaries the
 * caller passes in. Most COM failures are caught and turned into empty strings, null or false.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;

using ACSMCOMPONENTS24Lib;

namespace Connectivity.DBX.SheetSet
{
    public class SheetSetUtil
    {
        /// <summary>
        /// Created on the first read of Instance and reused after that; the class keeps no other
        /// state, so every caller shares this one object.
        /// </summary>
        private static SheetSetUtil m_singleton = null;
        /// <summary>
        /// Private so that Instance is the only way to obtain an object.
        /// </summary>
        private SheetSetUtil()
        {
        }
        public static SheetSetUtil Instance
        {
            get
            {
                if (m_singleton == null)
                    m_singleton = new SheetSetUtil();
                return m_singleton;
            }
        }

        /// <summary>
        /// The database returned for dstFileName is dereferenced without a check, so the sheet set
        /// must already be open. For destination C:\Out and sheet set "Plans" holding subset "Arch"
        /// with sheet "A1", this creates C:\Out\Plans and C:\Out\Plans\Arch and sets
        /// mainDataFilePath to C:\Out\Plans\Plans.dss. It then adds Arch's handle with
        /// C:\Out\Plans\Arch\Arch.dsu and A1's handle with C:\Out\Plans\Arch\A1.dsh.
        /// </summary>
        public void CreateLocalFoldersAndGenerateDataFilePaths(string dstFileName, string destinationFolder,
            ref string mainDataFilePath, ref Dictionary<string, string> dataFileDict)
        {
            AcSmSheetSetMgrClass sheetSetMgr = new AcSmSheetSetMgrClass();
            IAcSmDatabase database = sheetSetMgr.FindOpenDatabase(dstFileName);
            AcSmSheetSet sheetSet = database.GetSheetSet() as AcSmSheetSet;

            // The sheet set folder has to exist before the walk, because it becomes the parent
            // folder of every top-level subset.
            string parentFolder = CreateSheetSetFolder(sheetSet, destinationFolder, ref mainDataFilePath);

            CreateSubsetFolders(sheetSet, parentFolder, ref dataFileDict);
        }

        private string CreateSheetSetFolder(AcSmSheetSet ss, string parentFolder, ref string mainDataFilePath)
        {
            // Paths are joined with a literal backslash rather than Path.Combine, so the sheet set
            // name is used exactly as returned.
            string newFolderName = parentFolder + @"\" + ss.GetName();
            CreateLocalFolder(newFolderName);

            mainDataFilePath = newFolderName + @"\" + ss.GetName() + ".dss";

            return newFolderName;
        }

        /// <summary>
        /// Walks the tree depth-first starting from the sheet set. Each subset gets its own folder,
        /// and the recursion continues with that folder as the new parent. Sheets only get a
        /// dictionary entry pointing into the current folder. Owned objects that are neither
        /// subsets nor sheets are ignored.
        /// </summary>
        private void CreateSubsetFolders(IAcSmPersist parentItem, string parentFolder,
            ref Dictionary<string, string> dataFileDict)
        {
            Array objects;
            // The returned array is iterated without a null check, so the owner must report an
            // array, even an empty one.
            parentItem.GetDirectlyOwnedObjects(out objects);

            foreach (Object child in objects)
            {
                var subSetObj = child as AcSmSubset;
                var sheetObj = child as AcSmSheet;
                if (subSetObj != null)
                {
                    string localFolderName = CreateSubsetFolder(parentFolder, subSetObj, ref dataFileDict);
                    // Recursing after the subset's folder is created means child folders always
                    // nest inside an existing parent folder.
                    CreateSubsetFolders(subSetObj, localFolderName, ref dataFileDict);
                }
                else if (sheetObj != null)
                {
                    AddSheetDataFileToDictionary(parentFolder, sheetObj, ref dataFileDict);
                }
            }
        }

        /// <summary>
        /// Creates the subset's folder and records its .dsu path under the subset's handle. The
        /// folder is created even when the dictionary entry is rejected.
        /// </summary>
        private string CreateSubsetFolder(string parentFolder, AcSmSubset subSetObj,
            ref Dictionary<string, string> dataFileDict)
        {
            string localFolderName = parentFolder + @"\" + subSetObj.GetName();
            CreateLocalFolder(localFolderName);

            try
            {
                string dataFile = localFolderName + @"\" + subSetObj.GetName() + ".dsu";
                // Dictionary.Add throws ArgumentException when the handle is already a key. The
                // catch below swallows it, so the first path recorded for a handle is kept.
                dataFileDict.Add(subSetObj.GetObjectId().GetHandle(), dataFile);
            }
            catch (ArgumentException)
            {
            }

            return localFolderName;
        }

        /// <summary>
        /// Sheets get no folder of their own; their .dsh file sits in the folder of the owning
        /// subset or sheet set. A duplicate handle is ignored the same way as for subsets, keeping
        /// the first entry.
        /// </summary>
        private void AddSheetDataFileToDictionary(string parentFolderPath, AcSmSheet sheetObj,
            ref Dictionary<string, string> dataFileDict)
        {
            try
            {
                string dataFile = parentFolderPath + @"\" + sheetObj.GetName() + ".dsh";
                dataFileDict.Add(sheetObj.GetObjectId().GetHandle(), dataFile);
            }
            catch (ArgumentException)
            {
            }
        }

        private void CreateLocalFolder(string folderPath)
        {
            // CreateDirectory also creates any missing intermediate folders. The Exists test skips
            // the call for folders that are already there.
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }
        }

        /// <summary>
        /// Any exception from resolving the reference becomes an empty string.
        /// PopulateAbsolutePathToResolvedPathMap then skips that reference instead of aborting the
        /// whole walk.
        /// </summary>
        private string GetResolvedFileName(IAcSmFileReference fileRef)
        {
            try
            {
                return fileRef.ResolveFileName();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Separate overload because layout references are handled through their class type. It
        /// returns an empty string on any exception, as the file-reference version does.
        /// </summary>
        private string GetResolvedFileName(AcSmAcDbLayoutReference layoutRef)
        {
            try
            {
                return layoutRef.ResolveFileName();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// An empty result makes map building skip the reference, and makes
        /// GetNewRelativePathFromDictionary return empty so the reference is left unchanged.
        /// </summary>
        private string GetAbsoluteFileName(IAcSmFileReference_Internal fileRefInternal)
        {
            try
            {
                return fileRefInternal.GetAbsoluteFileName();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// An entry is added only when both paths are non-empty and the absolute path is not yet a
        /// key. So the first resolved path seen for an absolute path wins, and later references to
        /// the same file add nothing. A null internal interface means there is no absolute path to
        /// use as the key, so nothing is added.
        /// </summary>
        private void PopulateAbsolutePathToResolvedPathMap(string resolvedPath, 
            IAcSmFileReference_Internal fileRefInternal,
            Dictionary<string, string> absolutePathToResolvedPathMap)
        {
            if (fileRefInternal == null)
                return;
            string absolutePath = GetAbsoluteFileName(fileRefInternal);
            if (!absolutePathToResolvedPathMap.ContainsKey(absolutePath) &&
                !string.IsNullOrEmpty(resolvedPath) &&
                !string.IsNullOrEmpty(absolutePath))
            {
                absolutePathToResolvedPathMap.Add(absolutePath, resolvedPath);
            }
        }

        /// <summary>
        /// Records only the sheet's layout reference. A null sheet or a sheet without a layout
        /// leaves the map unchanged.
        /// </summary>
        private void AddSheetReferencesToMap(AcSmSheet sheet, Dictionary<string, string> absolutePathToResolvedPathMap)
        {
            if (sheet != null)
            {
                var layoutRef = sheet.GetLayout();
                if (layoutRef != null)
                {
                    string resolvedLayoutFile = GetResolvedFileName(layoutRef);
                    var layoutRefInternal = layoutRef as IAcSmFileReference_Internal;
                    PopulateAbsolutePathToResolvedPathMap(resolvedLayoutFile, layoutRefInternal, absolutePathToResolvedPathMap);
                }
            }
        }

        /// <summary>
        /// Records the subset's default template layout and its new-sheet location. When bRecursive
        /// is true, it then descends into child subsets, which repeat this, and into child sheets,
        /// which add their layouts.
        /// </summary>
        private void AddSubsetReferencesToMap(AcSmSubset subset, Dictionary<string, string> absolutePathToResolvedPathMap,
            bool bRecursive)
        {
            if (subset != null)
            {
                var layoutRef = subset.GetDefDwtLayout();
                if (layoutRef != null)
                {
                    string resolvedLayoutFile = GetResolvedFileName(layoutRef);
                    var layoutRefInternal = layoutRef as IAcSmFileReference_Internal;
                    PopulateAbsolutePathToResolvedPathMap(resolvedLayoutFile, layoutRefInternal, absolutePathToResolvedPathMap);
                }

                var fileRef = subset.GetNewSheetLocation();
                if (fileRef != null)
                {
                    string resolvedSheetFile = GetResolvedFileName(fileRef);
                    var fileRefInternal = fileRef as IAcSmFileReference_Internal;
                    PopulateAbsolutePathToResolvedPathMap(resolvedSheetFile, fileRefInternal, absolutePathToResolvedPathMap);
                }

                // The public caller passes false, so only the subset's own two references are
                // collected.
                if (!bRecursive)
                    return;

                Array objects;
                subset.GetDirectlyOwnedObjects(out objects);
                foreach (Object child in objects)
                {
                    var subSetObj = child as AcSmSubset;
                    var sheetObj = child as AcSmSheet;
                    if (subSetObj != null)
                    {
                        AddSubsetReferencesToMap(subSetObj, absolutePathToResolvedPathMap, bRecursive);
                    }
                    else if (sheetObj != null)
                    {
                        AddSheetReferencesToMap(sheetObj, absolutePathToResolvedPathMap);
                    }
                }
            }
        }

        /// <summary>
        /// An empty handle returns null before any manager call. A database that is not open, a
        /// missing sheet set, or any exception from the lookup also gives null. Callers cast the
        /// result with as, so a handle naming an object of another kind also ends up as null there.
        /// </summary>
        private IAcSmPersist FindPersistObjFromDatabase(string absoluteSheetSetPath, string subsetHandle)
        {
            if (subsetHandle.Length == 0)
                return null;

            try
            {
                AcSmSheetSetMgrClass sheetSetMgr = new AcSmSheetSetMgrClass();
                AcSmDatabase database = sheetSetMgr.FindOpenDatabase(absoluteSheetSetPath) as AcSmDatabase;
                if (database == null)
                {
                    return null;
                }

                // The sheet set itself is not used; this check only rejects a database that has no
                // sheet set.
                AcSmSheetSet sheetSet = database.GetSheetSet() as AcSmSheetSet;
                if (sheetSet == null)
                {
                    return null;
                }

                return database.FindObject(subsetHandle) as IAcSmPersist;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Non-recursive: only the subset's own template layout and new-sheet location are added. A
        /// handle that does not resolve to a subset leaves the map untouched.
        /// </summary>
        public void BuildSubsetAbsolutePathToResolvedPathMap(string absoluteSheetSetPath, string subsetHandle, 
            Dictionary<string, string> absolutePathToResolvedPathMap)
        {
            var subset = FindPersistObjFromDatabase(absoluteSheetSetPath, subsetHandle) as AcSmSubset;
            if (subset != null)
            {
                AddSubsetReferencesToMap(subset, absolutePathToResolvedPathMap, false);
            }
        }

        /// <summary>
        /// Adds only the sheet's layout reference, or nothing if the handle does not resolve to a
        /// sheet.
        /// </summary>
        public void BuildSheetAbsolutePathToResolvedPathMap(string absoluteSheetSetPath, string sheetHandle, 
            Dictionary<string, string> absolutePathToResolvedPathMap)
        {
            var sheet = FindPersistObjFromDatabase(absoluteSheetSetPath, sheetHandle) as AcSmSheet;
            if (sheet != null)
            {
                AddSheetReferencesToMap(sheet, absolutePathToResolvedPathMap);
            }
        }

        /// <summary>
        /// Walks the owner chain starting with the item itself, so a sheet or subset passed in
        /// directly returns true. Reaching the sheet set first, or running out of owners, returns
        /// false. Example: a reference owned by a sheet returns true on its second step, while one
        /// owned directly by the sheet set returns false. The sheet set test runs before the subset
        /// test, so the root never counts as a subset even if it is also exposed as one.
        /// </summary>
        private bool ParentIsASheetOrSubset(IAcSmPersist item) {
            if (item == null)
                return false;

            var p = item;
            while (p != null) {
                if (p is AcSmSheetSet)
                    return false;
                var sheet = p as AcSmSheet;
                var subSet = p as AcSmSubset;
                if (sheet != null || subSet != null)
                    return true;
                p = p.GetOwner();
            }

            return false;
        }

        /// <summary>
        /// Enumerates every persisted object in the database, not only the subset and sheet tree.
        /// It records objects that expose both the public and the internal file reference
        /// interfaces. When bIncludeSubsetsAndSheets is false, anything at or under a sheet or
        /// subset is skipped, which leaves references held above that level. If the database is not
        /// open or has no sheet set, the method returns silently.
        /// </summary>
        public void BuildAbsolutePathToResolvedPathMap(string absoluteSheetSetPath, Dictionary<string, string> absolutePathToResolvedPathMap,
            bool bIncludeSubsetsAndSheets)
        {
            AcSmSheetSetMgrClass sheetSetMgr = new AcSmSheetSetMgrClass();
            AcSmDatabase database = sheetSetMgr.FindOpenDatabase(absoluteSheetSetPath) as AcSmDatabase;
            if (database == null)
            {
                return;
            }

            AcSmSheetSet sheetSet = database.GetSheetSet() as AcSmSheetSet;
            if (sheetSet == null)
            {
                return;
            }

            var enumObjs = database.GetEnumerator();
            IAcSmPersist item = null;
            // Next returns null when the enumeration is exhausted, which ends the loop.
            while ((item = enumObjs.Next()) != null)
            {
                if (!bIncludeSubsetsAndSheets && ParentIsASheetOrSubset(item))
                    continue;

                var fileRef = item as IAcSmFileReference;
                var fileRefInternal = item as IAcSmFileReference_Internal;
                // Both interfaces are needed: the public one to resolve the path, the internal one
                // to read the absolute path used as the key.
                if (fileRef != null && fileRefInternal != null)
                {
                    var resolvedPath = GetResolvedFileName(fileRef);
                    PopulateAbsolutePathToResolvedPathMap(resolvedPath, fileRefInternal, absolutePathToResolvedPathMap);
                }
            }
        }

        /// <summary>
        /// Returns an empty string for an empty path or a path not found in the map.
        /// SetRelativeFileName treats an empty string as "leave this reference unchanged". The
        /// lookup uses the dictionary's own comparer, which is case-sensitive unless the caller
        /// built it otherwise.
        /// </summary>
        private string GetNewRelativePathFromDictionary(string absolutePath, Dictionary<string, string> absolutePathToRelativePathMap)
        {
            if (absolutePath.Length == 0 || !absolutePathToRelativePathMap.ContainsKey(absolutePath))
                return string.Empty;
            return absolutePathToRelativePathMap[absolutePath];
        }

        /// <summary>
        /// Returns true only when a mapped path was found and written. A null reference, a missing
        /// mapping, or any exception, including one from the write itself, gives false. Callers use
        /// true to decide whether to set the changed reference back on its owner.
        /// </summary>
        private bool SetRelativeFileName(IAcSmFileReference_Internal fileRefInternal,
            Dictionary<string, string> absolutePathToRelativePathMap)
        {
            try
            {
                if (fileRefInternal == null)
                    return false;
                string absolutePath = GetAbsoluteFileName(fileRefInternal);
                var newPath = GetNewRelativePathFromDictionary(absolutePath, absolutePathToRelativePathMap);
                if (!string.IsNullOrEmpty(newPath))
                {
                    fileRefInternal.SetRelativeFileName(newPath);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Null-safe wrapper: a missing layout reference returns false, so the caller does not
        /// write it back.
        /// </summary>
        private bool FixDbLayoutRef(AcSmAcDbLayoutReference dbLayoutRef, Dictionary<string, string> absolutePathToRelativePathMap)
        {
            if (dbLayoutRef != null)
            {
                var dbLayoutRefInternal = dbLayoutRef as IAcSmFileReference_Internal;
                return SetRelativeFileName(dbLayoutRefInternal, absolutePathToRelativePathMap);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Null-safe wrapper. A null argument, including a non-block child passed in by
        /// FixCallOutBlocks, returns false.
        /// </summary>
        private bool FixDbBlockReference(AcSmAcDbBlockRecordReference labelBlkRef,
            Dictionary<string, string> absolutePathToRelativePathMap)
        {
            if (labelBlkRef != null)
            {
                var fileRefInternal = labelBlkRef as IAcSmFileReference_Internal;
                return SetRelativeFileName(fileRefInternal, absolutePathToRelativePathMap);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true whenever the collection exists, even if no block reference was changed, so
        /// the caller writes the category back in that case. Children that are not block record
        /// references reach FixDbBlockReference as null and are skipped.
        /// </summary>
        private bool FixCallOutBlocks(IAcSmCalloutBlocks calloutBlk,
            Dictionary<string, string> absolutePathToRelativePathMap)
        {
            if (calloutBlk != null)
            {
                Array objects;
                calloutBlk.GetDirectlyOwnedObjects(out objects);
                foreach (Object child in objects)
                {
                    var dbBlockRef = child as AcSmAcDbBlockRecordReference;
                    FixDbBlockReference(dbBlockRef, absolutePathToRelativePathMap);
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Casts the location reference to its internal interface and rewrites it from the map.
        /// True means the caller should store the reference back on the subset.
        /// </summary>
        private bool FixLocations(IAcSmFileReference fileRef, string sheetsetPath,
            Dictionary<string, string> absolutePathToRelativePathMap)
        {
            if (fileRef != null)
            {
                var fileRefInternal = fileRef as IAcSmFileReference_Internal;
                return SetRelativeFileName(fileRefInternal, absolutePathToRelativePathMap);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Rewrites the sheet's layout reference, then each sheet view's named view and the callout
        /// blocks of the view's category. Each changed reference is passed back to its owner
        /// through SetLayout, SetNamedView or SetCategory. A null view collection or enumerator
        /// skips the views.
        /// </summary>
        private void FixSheetReferencePath(AcSmSheet sheet, 
            Dictionary<string, string> absolutePathToRelativePathMap)
        {
            if (sheet != null)
            {
                var layoutRef = sheet.GetLayout();
                if (FixDbLayoutRef(layoutRef, absolutePathToRelativePathMap))
                {
                    // The layout is set back only when a new relative name was actually written.
                    sheet.SetLayout(layoutRef);
                }

                var viewsColl = sheet.GetSheetViews();

                if (viewsColl != null)
                {
                    var viewItr = viewsColl.GetEnumerator();

                    if (viewItr != null)
                    {
                        var sheetView = viewItr.Next();
                        while (sheetView != null)
                        {
                            var viewRef = sheetView.GetNamedView();
                            if(viewRef != null)
                            {
                                var fileRefInternal = viewRef as IAcSmFileReference_Internal;
                                if (SetRelativeFileName(fileRefInternal, absolutePathToRelativePathMap))
                                {
                                    sheetView.SetNamedView(viewRef);
                                }
                            }

                            // Categories are set back whenever they have a callout block
                            // collection, because FixCallOutBlocks returns true for any non-null
                            // collection.
                            var viewCat = sheetView.GetCategory();
                            if (viewCat != null)
                            {
                                var callOutBlk = viewCat.GetCalloutBlocks();
                                if (FixCallOutBlocks(callOutBlk, absolutePathToRelativePathMap))
                                {
                                    sheetView.SetCategory(viewCat);
                                }
                            }

                            // Advancing at the end of the body means every view, including the
                            // last non-null one, is processed before Next returns null.
                            sheetView = viewItr.Next();
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Private overload. It returns true for any non-null subset, whether or not anything
        /// changed, and false only for null. When bRecursive is true, child subsets and sheets are
        /// fixed too, and the results of those recursive calls are not used.
        /// </summary>
        private bool FixSubsetReferencePaths(AcSmSubset subset, string originalDSTLoc,
            Dictionary<string, string> absolutePathToRelativePathMap,
            bool bRecursive)
        {
            if (subset != null)
            {
                var layoutRef = subset.GetDefDwtLayout();
                if (FixDbLayoutRef(layoutRef, absolutePathToRelativePathMap))
                {
                    subset.SetDefDwtLayout(layoutRef);
                }
  
                var fileRef = subset.GetNewSheetLocation();
                if (FixLocations(fileRef, originalDSTLoc, absolutePathToRelativePathMap))
                {
                    subset.SetNewSheetLocation(fileRef);
                }

                // Without recursion only the subset's own layout and new-sheet location are
                // rewritten.
                if (!bRecursive)
                    return true;

                Array objects;
                subset.GetDirectlyOwnedObjects(out objects);
                foreach (Object child in objects)
                {
                    var subSetObj = child as AcSmSubset;
                    var sheetObj = child as AcSmSheet;
                    if (subSetObj != null)
                    {
                        FixSubsetReferencePaths(subSetObj, originalDSTLoc, absolutePathToRelativePathMap, bRecursive);
                    }
                    else if (sheetObj != null)
                    {
                        FixSheetReferencePath(sheetObj, absolutePathToRelativePathMap);
                    }
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Rewrites every enumerated object that exposes the internal file reference interface and
        /// whose absolute path is a key in the map. Unlike the map builder, it does not require the
        /// public interface. It returns false only when the database is not open or has no sheet
        /// set, and true otherwise even if nothing was rewritten. With bIncludeSubsetsAndSheets
        /// false, references at or under sheets and subsets are left alone.
        /// </summary>
        public bool FixPathInSheetSet(string sheetsetPath, 
            string originalDSTLoc,
            Dictionary<string, string> absolutePathToRelativePathMap,
            bool bIncludeSubsetsAndSheets)
        {
            AcSmSheetSetMgrClass sheetSetMgr = new AcSmSheetSetMgrClass();
            AcSmDatabase database = sheetSetMgr.FindOpenDatabase(sheetsetPath) as AcSmDatabase;
            if (database == null)
            {
                return false;
            }

            var dbLockStatus = database.GetLockStatus();

            AcSmSheetSet sheetSet = database.GetSheetSet() as AcSmSheetSet;
            if (sheetSet == null)
            {
                return false;
            }

            var enumObjs = database.GetEnumerator();
            IAcSmPersist item = null;
            while ((item = enumObjs.Next()) != null)
            {
                if (!bIncludeSubsetsAndSheets && ParentIsASheetOrSubset(item))
                    continue;

                var fileRefInternal = item as IAcSmFileReference_Internal;
                if (fileRefInternal != null)
                {
                    SetRelativeFileName(fileRefInternal, absolutePathToRelativePathMap);
                }
            }

            return true;
        }

        /// <summary>
        /// A handle that resolves to no subset counts as success and returns true. Because the
        /// private overload is given a non-null subset here, this method also returns true when a
        /// subset is found.
        /// </summary>
        public bool FixSubsetReferencePaths(string sheetsetPath, string subsetHandle, string originalDSTLoc, 
            Dictionary<string, string> absolutePathToRelativePathMap,
            bool bRecursive)
        {
            var subset = FindPersistObjFromDatabase(sheetsetPath, subsetHandle) as AcSmSubset;
            if (subset == null)
                return true;

            return FixSubsetReferencePaths(subset, originalDSTLoc, absolutePathToRelativePathMap, bRecursive);
        }

        /// <summary>
        /// Does nothing when the handle does not resolve to a sheet in an open database.
        /// </summary>
        public void FixSheetReferencePaths(string sheetsetPath, string sheetHandle,
            Dictionary<string, string> absolutePathToRelativePathMap)
        {
            var sheet = FindPersistObjFromDatabase(sheetsetPath, sheetHandle) as AcSmSheet;
            if (sheet != null)
            {
                FixSheetReferencePath(sheet, absolutePathToRelativePathMap);
            }
        }

        /// <summary>
        /// Writes newRelativePath directly, with no map lookup. The as-cast result is used without
        /// a check, so fileRef must also implement the internal interface. A null fileRef or an
        /// empty path throws before anything is written.
        /// </summary>
        public void FixReferencePath(IAcSmFileReference fileRef, string newRelativePath)
        {
            if (fileRef == null)
            {
                throw new ArgumentNullException("fileRef");
            }
            if (string.IsNullOrEmpty(newRelativePath))
            {
                throw new ArgumentException("Parameter newRelative is null or empty.");
            }
            (fileRef as IAcSmFileReference_Internal).SetRelativeFileName(newRelativePath);
        }
               
        /// <summary>
        /// Static so it can be used without going through Instance; the result is whatever
        /// FindOpenDatabase returns for the path.
        /// </summary>
        public static IAcSmDatabase GetOpenedDatabase(string sheetSetFilePath)
        {
            AcSmSheetSetMgr sheetSetManager = new AcSmSheetSetMgrClass();
            return sheetSetManager.FindOpenDatabase(sheetSetFilePath);
        }

        /// <summary>
        /// Starts the search at the sheet set root, which is passed as an IAcSmSubset. It returns
        /// null when the database has no sheet set or no sheet matches.
        /// </summary>
        public static IAcSmSheet GetSheetObject(IAcSmDatabase db, string sheetFilePath)
        {
            IAcSmSheetSet sheetSet = db.GetSheetSet();
            if (sheetSet == null)
            {
                return null;
            }

            return FindSheetByFilePath(sheetSet, sheetFilePath);
        }

        /// <summary>
        /// Searches depth-first in enumerator order and returns the first match found, including
        /// matches inside nested subsets. A sheet matches when the data file its database reports
        /// for the sheet's handle equals sheetFilePath, ignoring case. For example,
        /// c:\out\plans\a1.dsh matches C:\Out\Plans\A1.dsh. Sheets whose database lacks the
        /// Internal2 interface cannot match.
        /// </summary>
        private static IAcSmSheet FindSheetByFilePath(IAcSmSubset subSet, string sheetFilePath)
        {
            if (subSet == null)
            {
                return null;
            }

            IAcSmEnumComponent enumComponent = subSet.GetSheetEnumerator();
            if (enumComponent == null)
            {
                return null;
            }

            IAcSmComponent comp = enumComponent.Next();
            while (comp != null)
            {
                IAcSmSheet sheetObj = comp as IAcSmSheet;
                IAcSmSubset subsetObj = comp as IAcSmSubset;
                if (sheetObj != null)
                {
                    var objId = sheetObj.GetObjectId();
                    if (objId != null)
                    {
                        string handle = objId.GetHandle();
                        var sheetSetDb = objId.GetDatabase() as IAcSmDatabase_Internal2;
                        if (sheetSetDb != null &&
                            String.Compare(sheetSetDb.GetDataFile(handle), sheetFilePath, true) == 0)
                        {
                            return sheetObj;
                        }
                    }
                }
                else if (subsetObj != null)
                {
                    IAcSmSheet foundSheetObj = FindSheetByFilePath(subsetObj, sheetFilePath);
                    if (foundSheetObj != null)
                    {
                        return foundSheetObj;
                    }
                }
                comp = enumComponent.Next();
            }

            return null;
        }

        /// <summary>
        /// Looks only at the sheet's directly owned children, not deeper ones, and keys each file
        /// reference by its handle. Children without an id or with an empty handle are left out.
        /// Dictionary.Add means a repeated handle among the children would throw ArgumentException.
        /// </summary>
        public static Dictionary<string, IAcSmFileReference> GetSheetFileReferencesAndHandleMap(IAcSmSheet sheet)
        {
            Dictionary<string, IAcSmFileReference> fileRefsToHandleMap = new Dictionary<string, IAcSmFileReference>();
            Array objects;
            sheet.GetDirectlyOwnedObjects(out objects);
            if (objects == null)
            {
                return fileRefsToHandleMap;
            }
            foreach (Object child in objects)
            {
                var fileRef = child as IAcSmFileReference;
                if (fileRef != null)
                {
                    IAcSmObjectId objId = fileRef.GetObjectId();
                    if (objId != null)
                    {
                        string handle = objId.GetHandle();
                        if (!string.IsNullOrEmpty(handle))
                        {
                            fileRefsToHandleMap.Add(handle, fileRef);
                        }
                    }
                }
            }
            return fileRefsToHandleMap;
        }

        /// <summary>
        /// Compares upper-cased names, so "Plan" and "PLAN" collide. The first occurrence only
        /// registers its name; each later one is added in its original casing under the parent
        /// subset's name. Example: siblings "Plan", "PLAN" and "plan" under "Arch" produce {"Arch":
        /// ["PLAN", "plan"]}. Only duplicates whose owner casts to a subset with a non-empty name
        /// are recorded. Because the key is the parent's name, parents that share a name share one
        /// list.
        /// </summary>
        private void CollectSubsetInfo(AcSmSubset subSetObj, List<string> subsetNames, Dictionary<string, List<string>> nodesWithDuplicateSubsets)
        {
            if (subSetObj != null)
            {
                var subsetName = subSetObj.GetName();
                var subSetNameUpper = subsetName.ToUpper();
                if (subsetNames.Contains(subSetNameUpper))
                {
                    var parent = subSetObj.GetOwner() as AcSmSubset;
                    if (parent != null && parent.GetName().Length > 0)
                    {
                        // subset with duplicate name found
                        var parentSubsetName = parent.GetName();
                        if (!nodesWithDuplicateSubsets.ContainsKey(parentSubsetName))
                        {
                            // first subset with duplicate name found
                            List<string> sameLevelSubsets = new List<string>();
                            sameLevelSubsets.Add(subsetName);
                            nodesWithDuplicateSubsets.Add(parentSubsetName, sameLevelSubsets);
                        }
                        else
                        {
                            // add duplicate subsets without parent subset names
                            nodesWithDuplicateSubsets[parentSubsetName].Add(subsetName);
                        }
                    }
                }
                else
                {
                    subsetNames.Add(subSetNameUpper);
                }
            }
        }

        /// <summary>
        /// Same rules as CollectSubsetInfo, applied to sheet names: the first occurrence is not
        /// listed, and the key is the owning subset's name.
        /// </summary>
        private void CollectSheetInfo(AcSmSheet sheetObj, List<string> sheetNames, Dictionary<string, List<string>> nodesWithDuplicateSheets)
        {
            if (sheetObj != null)
            {
                var sheetName = sheetObj.GetName();
                var sheetNameUpper = sheetName.ToUpper();
                if (sheetNames.Contains(sheetNameUpper))
                {
                    var parent = sheetObj.GetOwner() as AcSmSubset;
                    if (parent != null && parent.GetName().Length > 0)
                    {
                        // sheet with duplicate name found
                        var parentSubsetName = parent.GetName();
                        if (!nodesWithDuplicateSheets.ContainsKey(parentSubsetName))
                        {
                            // first sheet with duplicate name found
                            List<string> sameLevelSheets = new List<string>();
                            sameLevelSheets.Add(sheetName);
                            nodesWithDuplicateSheets.Add(parentSubsetName, sameLevelSheets);
                        }
                        else
                        {
                            // add duplicate sheets without parent subset names
                            nodesWithDuplicateSheets[parentSubsetName].Add(sheetName);
                        }
                    }
                }
                else
                {
                    sheetNames.Add(sheetNameUpper);
                }
            }
        }

        /// <summary>
        /// Creates new name lists for each subset, so duplicates are detected only among siblings.
        /// Sheets and subsets are tracked in separate lists, so a sheet and a subset with the same
        /// name do not count as duplicates. Each child subset's name is checked before the method
        /// descends into that subset.
        /// </summary>
        private void CollectDuplicateSubsetAndSheetNames(AcSmSubset subset, Dictionary<string, List<string>> nodesWithDuplicateSubsets,
            Dictionary<string, List<string>> nodesWithDuplicateSheets)
        {
            if (subset == null)
                return;

            List<string> sheetNames = new List<string>();
            List<string> subsetNames = new List<string>();

            Array objects;
            subset.GetDirectlyOwnedObjects(out objects);

            foreach (Object child in objects)
            {
                var subSetObj = child as AcSmSubset;
                var sheetObj = child as AcSmSheet;
                if (sheetObj != null)
                {
                    CollectSheetInfo(sheetObj, sheetNames, nodesWithDuplicateSheets);
                }
                else if (subSetObj != null)
                {
                    CollectSubsetInfo(subSetObj, subsetNames, nodesWithDuplicateSubsets);
                    CollectDuplicateSubsetAndSheetNames(subSetObj, nodesWithDuplicateSubsets, nodesWithDuplicateSheets);
                }
            }
        }

        /// <summary>
        /// The database is dereferenced without a check, so the sheet set must be open. If the
        /// sheet set does not cast to AcSmSubset, the collector receives null and both dictionaries
        /// stay unchanged.
        /// </summary>
        public void CollectDuplicateSubsetAndSheetNamesInSheetset(string absoluteSheetsetPath,
            Dictionary<string, List<string>> nodesWithDuplicateSubsets, Dictionary<string, List<string>> nodesWithDuplicateSheets)
        {
            AcSmSheetSetMgrClass sheetSetMgr = new AcSmSheetSetMgrClass();
            IAcSmDatabase database = sheetSetMgr.FindOpenDatabase(absoluteSheetsetPath);
            AcSmSubset sheetSet = database.GetSheetSet() as AcSmSubset;

            CollectDuplicateSubsetAndSheetNames(sheetSet, nodesWithDuplicateSubsets, nodesWithDuplicateSheets);
        }
    }
}
