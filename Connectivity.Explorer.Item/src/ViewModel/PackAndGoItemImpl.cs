/*
 * Drives the pack-and-go wizard for one or more selected item revisions: it builds the revision
 * choices shown to the user, records the revision picked for each selection, and turns each pick
 * into the list of files to package. The calls depend on one another in order. ToGetContents fills
 * the per-selection revision lists and tip iteration ids, and the handler from
 * GetToGetValueChangedMethod picks a revision from those lists. GetDependents then asks the item
 * service for that revision's files, adds project files and hidden-relation children, merges
 * versions by master id and filters by package type and settings. The file, visualization and
 * related-file options are stored through ApplicationPreferences and are read again in the
 * constructor and before the settings dialog opens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Connectivity.Application.VaultBase;
using Connectivity.Common.Utils;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.ViewModel;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Services.Document;
using Connectivity.Services.Item;
using static Autodesk.DataManagement.Client.Framework.Forms.Library;
using FileClassification = Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification;
using PluginOperationNode = Connectivity.Request.Document.Currency.ExtensionHandler.PluginOperationNode;

namespace Connectivity.Explorer.Item.ViewModel
{
    internal class PackAndGoItemImpl : CommonPackAndGo
    {
        /// <summary>
        /// State kept for one selected revision. tipRevItemIterationId is set in ToGetContents, and
        /// bomEffectiveRevsion stays null until OnToGetValueChanged assigns it.
        /// </summary>
        public class ContextInfo
        {
            public ItemRevisionExplorerObject itemRevision;
            public Int64 tipRevItemIterationId;
            public BOMEffectiveRevision bomEffectiveRevsion;
        }

        /// <summary>
        /// Holds one entry per selected revision, in input order. A count above one turns on the
        /// multi-selection paths.
        /// </summary>
        private List<ContextInfo> m_contextInfoes = new List<ContextInfo>();
        /// <summary>
        /// Keyed by ContextInfo reference, since ContextInfo does not override equality. The values
        /// are the ordered revision choices built by ReorderItemRevisionList, and
        /// OnToGetValueChanged indexes into them.
        /// </summary>
        private Dictionary<ContextInfo, List<BOMEffectiveRevision>> m_itemRevisionToContentList =
            new Dictionary<ContextInfo, List<BOMEffectiveRevision>>();
        /// <summary>
        /// Preference keys. RELATIONSHIP_RADIO stores the file option and VISUALIZATION_RADIO
        /// stores the visualization option, both as ints.
        /// </summary>
        private const string PREFERENCE_CATEGORY = "PackAndGoMainCategory";
        private const string PREFERENCE_RELATIONSHIP_RADIO = "PackAndGoSettingItemRelationships";
        private const string PREFERENCE_VISUALIZATION_RADIO = "PackAndGoSettingItemsVisualization";
        private const string PREFERENCE_RELATEDFILES_CHECK = "PackAndGoSettingItemsRelatedFiles";
        private ItemDataMgr m_itemDataMgr;
        public PackAndGoItemImpl(List<ItemRevisionExplorerObject> itemRevisionList)
        {
            foreach (var itemRevision in itemRevisionList)
            {
                var contextInfo = new ContextInfo();
                contextInfo.itemRevision = itemRevision;
                contextInfo.tipRevItemIterationId = 0;
                contextInfo.bomEffectiveRevsion = null;

                m_contextInfoes.Add(contextInfo);
            }

            // These hard-coded values come first because the preference getters below pass the
            // current property values as their third argument.
            FileOptions = PackAndGoFileOptions.LinkedFiles;
            VisualizationOptions = PackAndGoVisualizationOptions.Include;
            IncludeRelatedFiles = false;

            PackedObjectType = PackedObjectType.Item;
            // Five selections make IsMultiSelected true; exactly one makes it false, and the
            // single-selection branches then read m_contextInfoes[0].
            IsMultiSelected = m_contextInfoes.Count > 1;

            FileOptions = (PackAndGoFileOptions)Enum.ToObject(typeof(PackAndGoFileOptions), GetPreferenceFileOption());
            VisualizationOptions = (PackAndGoVisualizationOptions)Enum.ToObject(typeof(PackAndGoVisualizationOptions), GetPreferenceVisualization());
            IncludeRelatedFiles = GetIncludeRelatedFiles();

            // GetItemDataMgr returns null when the view is not a data provider or has no
            // ItemDataMgr model. In that case a new ItemDataMgr is created instead.
            m_itemDataMgr = GetItemDataMgr();
            if (m_itemDataMgr == null)
            {
                m_itemDataMgr = new ItemDataMgr();
            }
        }

        private PackAndGoFileOptions FileOptions { get; set; }

        private PackAndGoVisualizationOptions VisualizationOptions { get; set; }

        private bool IncludeRelatedFiles { get; set; }

        /// <summary>
        /// Builds a pack-and-go context from the file's name and class, then asks the request layer
        /// for the file's project. GetDependents allows for a null result.
        /// </summary>
        public override File GetProjectForFile(File file)
        {
            Connectivity.Request.Document.Currency.ExtensionHandler.PackAndGoContext packAndGoContext =
                RequestWrapper.GetPackAndGoContextRequestWrapper(file.Name, file.FileVersion.FileClass.ToString());
            return RequestWrapper.GetProjectForFileRequestWrapper(packAndGoContext, file);
        }

        public override string DisplayTitle
        {
            get
            {
                if (IsMultiSelected)
                {
                    // When several items are selected, one shared title resource is used instead
                    // of a single item name.
                    return String.Format(Resource.IDS_PACK_ITEM_TITLE, Resource.IDS_UPDATEITEMS_WIZARD_SECOND_TITLE);
                }
                else
                {
                    return String.Format(Resource.IDS_PACK_ITEM_TITLE, m_contextInfoes[0].itemRevision.Name);
                }
            }
        }

        public override string ToGetText
        {
            get { return Resource.IDS_PACK_ITEM_TO_GET_TEXT; }
        }

        public override string DefaultPackageName
        {
            get
            {
                if (IsMultiSelected)
                {
                    // With several items, no single name fits, so the base class default package
                    // name is used.
                    return base.DefaultPackageName;
                }
                else
                {
                    var itemRevision = m_contextInfoes[0].itemRevision;
                    return itemRevision.Name;
                }
            }
        }

        public override bool IsSettingsButtonVisible
        {
            get { return true; }
        }

        public override bool IsIncludeDependentsButtonVisible
        {
            get { return false; }
        }

        protected override bool GetRevisionSupported()
        {
            return false;
        }

        /// <summary>
        /// Returns the entries for the "to get" list. With one selection, each entry is one
        /// revision choice, and its index is later passed to OnToGetValueChanged. With several
        /// selections, the list holds either one shared revision label or the base entries. Along
        /// the way this method fills tipRevItemIterationId and m_itemRevisionToContentList, which
        /// the later steps read.
        /// </summary>
        public override List<string> ToGetContents()
        {
            var toGetContents = new List<string>();
            string commonRev = null;
            bool bCommonRev = true;
            foreach (var contextInfo in m_contextInfoes)
            {
                ItemRevision selItemRevision = contextInfo.itemRevision.ItemRevision;

                // find the tip rev item iteration id.
                var tipRevision = m_itemDataMgr.GetLatestRev(selItemRevision);

                // The tip iteration id is kept so GetDependents can tell whether the picked
                // revision is the latest one.
                contextInfo.tipRevItemIterationId = tipRevision.IterationID;

                ItemRevision returnItemRev;
                // The first history revision whose lifecycle marks it consumable supplies the
                // second slot of the choice list. If none is consumable, the id 0 is used.
                List<ItemRevision> historyRevisions = ItemUI.GetItemRevisionHistoryByItemMasterId(selItemRevision.MasterId, false, out returnItemRev);

                var consumableItemRevision = historyRevisions.Find(i => i.LifecycleInfo?.IsConsumable == true);
                long consumableRevItemIterationId = consumableItemRevision?.EntityIterationId ?? 0;

                EffectiveRevisionCollection effectiveRevisionCollection = new EffectiveRevisionCollection(historyRevisions);
                ReorderItemRevisionList(contextInfo, consumableRevItemIterationId, effectiveRevisionCollection, tipRevision);

                // Single selection: one entry is added per choice. For example, a tip at revision
                // C plus revisions B and A gives the keyword with C and the latest suffix, then B,
                // then A.
                if (!IsMultiSelected)
                {
                    var effRevisionList = m_itemRevisionToContentList[contextInfo];
                    for (var i = 0; i < effRevisionList.Count; i++)
                    {
                        var bomEffRevision = effRevisionList[i];
                        // ReorderItemRevisionList always puts the tip first. So only index 0 can
                        // carry the latest suffix, and only when its id matches the tip's.
                        if (i == 0 && bomEffRevision.ItemIterationId == tipRevision.IterationID)
                        {
                            toGetContents.Add(Resource.IDS_PACK_ITEM_REVISION_KEYWORD + bomEffRevision.RevisionDisplay + Resource.IDS_PACK_ITEM_REVISION_LATEST);
                        }
                        else
                        {
                            toGetContents.Add(Resource.IDS_PACK_ITEM_REVISION_KEYWORD + bomEffRevision.RevisionDisplay);
                        }
                    }

                    continue;
                }

                // Multi-selection compares labels. Example: two selections, both at revision B and
                // both the tip, give the same label, so that label is added once after the loop.
                // Labels of A and B differ, so the list is swapped for the base contents.
                if (bCommonRev)
                {
                    var strItemRev = string.Empty;
                    if (selItemRevision.IterationID == tipRevision.IterationID)
                    {
                        strItemRev = Resource.IDS_PACK_ITEM_REVISION_KEYWORD + selItemRevision.Revision + Resource.IDS_PACK_ITEM_REVISION_LATEST;
                    }
                    else
                    {
                        strItemRev = Resource.IDS_PACK_ITEM_REVISION_KEYWORD + selItemRevision.Revision;
                    }

                    if (commonRev == null)
                    {
                        commonRev = strItemRev;
                    }
                    else
                    {
                        // The comparison ignores case. After the first mismatch, bCommonRev stays
                        // false, so later selections are neither compared nor added.
                        if (string.Compare(commonRev, strItemRev, true) != 0)
                        {
                            toGetContents = base.ToGetContents();
                            bCommonRev = false;
                        }
                    }
                }
            }

            // commonRev stays null when the multi-selection path never ran, such as with a single
            // selection, so nothing extra is appended.
            if (bCommonRev && !string.IsNullOrEmpty(commonRev))
            {
                toGetContents.Add(commonRev);
            }

            return toGetContents;
        }

        public override void GetDependents(bool getLatest,
            bool releasedBiased,
            bool isRevisionSupported,
            RelationshipConfiguration relationshipConfig,
            out List<PluginOperationNode> unfilteredList,
            out List<PluginOperationNode> filteredList,
            out List<PluginOperationNode> projectFileOpNodes)
        {
            projectFileOpNodes = new List<PluginOperationNode>();

            // Related-file mode is on for DWF or DWFX packages or when all files are chosen. It is
            // sent to the item service and decides whether the visualization children of
            // hidden-relation files are walked.
            var isRelatedFile = PackageType == PackageEnum.DWF ||
                                PackageType == PackageEnum.DWFX ||
                                FileOptions == PackAndGoFileOptions.AllFiles;

            unfilteredList = new List<PluginOperationNode>();
            filteredList = new List<PluginOperationNode>();

            // unfilteredList and filteredList build up across all selections. existingOpNodes is
            // rebuilt for each selection, so versions are merged by master id only within one
            // item's files.
            foreach (var contextInfo in m_contextInfoes)
            {
                BOMLinkAndRevisions.BOMType filenameBOMType = BOMLinkAndRevisions.BOMType.FilenameReleaseBiased;
                if (contextInfo.bomEffectiveRevsion != null)
                {
                    // The selected revision is fetched with the plain Filename BOM type when it is
                    // the tip. Any older revision uses the release-biased type.
                    bool isLatest = contextInfo.bomEffectiveRevsion.ItemIterationId == contextInfo.tipRevItemIterationId;
                    filenameBOMType = isLatest ? BOMLinkAndRevisions.BOMType.Filename : BOMLinkAndRevisions.BOMType.FilenameReleaseBiased;
                }

                // A selection whose revision OnToGetValueChanged could not set is skipped.
                if (contextInfo.bomEffectiveRevsion == null)
                {
                    // The relationship config is still recorded when a selection is skipped.
                    CurrentRelationshipConfig = relationshipConfig;
                    continue;
                }

                // The service returns the file iterations linked to the chosen revision at its
                // effective date. For the synthetic tip choice, that date is when
                // ReorderItemRevisionList ran.
                var itemPackAndGoInfo = ItemServices.Instance.GetItemPackAndGoInfo(ConnectionManager.Instance.Connection,
                    contextInfo.bomEffectiveRevsion.ItemIterationId,
                    filenameBOMType,
                    contextInfo.bomEffectiveRevsion.EffectiveDate,
                    isRelatedFile);

                ItemPackAndGoInfo rootFileInfo = null;

                List<PluginOperationNode> filterList;

                if (itemPackAndGoInfo != null)
                {
                    var fileIterationsWithHiddenRelation = new Dictionary<long, FileVersion>();
                    var visDeps = new long[itemPackAndGoInfo.Count];
                    int i = 0;
                    foreach (ItemPackAndGoInfo packAndGoInfo in itemPackAndGoInfo)
                    {
                        visDeps[i++] = packAndGoInfo.FileIterationId;
                        // If several associations have the Filename type, the last one seen
                        // becomes the root file used for the project lookup.
                        if (packAndGoInfo.Type == ItemPackAndGoInfoAssociationType.Filename)
                        {
                            rootFileInfo = packAndGoInfo;
                        }

                        var file = DocServices.Instance.GetFileByVersionId(ConnectionManager.Instance.Connection, packAndGoInfo.FileIterationId);
                        // Only design documents, or every file when related files are included,
                        // have their dependencies read.
                        if (file.FileVersion.FileClass == FileClassification.DesignDocument || IncludeRelatedFiles)
                        {
                            var deps = RequestWrapper.GetChildDependenciesRequestWrapper(file.FileVersion,
                                false,
                                getLatest,
                                HiddenFilesVisibility.Setting,
                                false);

                            foreach (var dep in deps)
                            {
                                // Only direct children of this file are kept. Keying by child
                                // version id collapses repeats across parents.
                                if (dep.Parent.Id == file.FileVersion.Id)
                                {
                                    if (dep.Child.FileClass == FileClassification.DesignRepresentation || IncludeRelatedFiles)
                                    {
                                        fileIterationsWithHiddenRelation[dep.Child.Id] = dep.Child;
                                    }
                                }
                            }
                        }
                    }

                    var existingOpNodes = new Dictionary<long, PluginOperationNode>();

                    if (visDeps.Length > 0)
                    {
                        var filePaths = DocServices.Instance.GetFilePathsByFileIds(visDeps);
                        foreach (FilePath filePath in filePaths)
                        {
                            // Paths sharing a master id become one node holding the highest
                            // version. For example, versions 3 and then 5 of one file leave a
                            // single node at version 5.
                            if (existingOpNodes.ContainsKey(filePath.File.MasterId))
                            {
                                var existingFileOpNode = existingOpNodes[filePath.File.MasterId];
                                if (filePath.File.FileVersion.VersionNumber > existingFileOpNode.FileVersion.VersionNumber)
                                {
                                    existingFileOpNode.FileVersion = filePath.File.FileVersion;
                                }
                            }
                            else
                            {
                                // The package path is the folder's full name and the file name
                                // joined with '/', which is Path.AltDirectorySeparatorChar.
                                var opNode = new PluginOperationNode(filePath.File.FileVersion,
                                    filePath.Folder.FullName + System.IO.Path.AltDirectorySeparatorChar + filePath.File.Name);
                                unfilteredList.Add(opNode);
                                existingOpNodes[filePath.File.MasterId] = opNode;
                            }
                        }
                    }

                    // A project file found for the root is added once per selection. It is also
                    // listed in projectFileOpNodes, which the caller receives separately.
                    if (rootFileInfo != null)
                    {
                        var rootFile = DocServices.Instance.GetFileByVersionId(ConnectionManager.Instance.Connection,
                            rootFileInfo.FileIterationId);
                        var projectFile = GetProjectForFile(rootFile);
                        if (projectFile != null)
                        {
                            if (!existingOpNodes.ContainsKey(projectFile.MasterId))
                            {
                                var opNode = new PluginOperationNode(projectFile.FileVersion,
                                    projectFile.ParentFolders[0].FullName +
                                    System.IO.Path.AltDirectorySeparatorChar + projectFile.Name);
                                unfilteredList.Add(opNode);
                                if (!projectFileOpNodes.Contains(opNode))
                                {
                                    projectFileOpNodes.Add(opNode);
                                }

                                existingOpNodes[projectFile.MasterId] = opNode;
                            }
                        }
                    }

                    if (fileIterationsWithHiddenRelation != null)
                    {
                        var unknownFileOpNode = new List<PluginOperationNode>();
                        foreach (var file in fileIterationsWithHiddenRelation.Values)
                        {
                            // Hidden-relation children not yet seen get a node. Ones already seen
                            // only lift the stored version when theirs is higher.
                            if (!existingOpNodes.ContainsKey(file.File.MasterId))
                            {
                                var opNode = new PluginOperationNode(file,
                                    file.File.ParentFolders[0].FullName + System.IO.Path.AltDirectorySeparatorChar + file.File.Name);
                                unfilteredList.Add(opNode);
                                existingOpNodes[file.File.MasterId] = opNode;
                            }
                            else
                            {
                                PluginOperationNode existingFileOpNode = existingOpNodes[file.File.MasterId];
                                if (file.File.FileVersion.VersionNumber > existingFileOpNode.FileVersion.VersionNumber)
                                {
                                    existingFileOpNode.FileVersion = file.File.FileVersion;
                                }
                            }

                            // Outside related-file mode, the visualization children of these files
                            // are not fetched.
                            if (!isRelatedFile)
                            {
                                continue;
                            }

                            // Only children marked as visualization files are requested. Their
                            // virtual path is used as the package path.
                            var filePaths = RequestWrapper.GetChildPathsRequestWrapper(file,
                                false,
                                getLatest,
                                Connectivity.Services.Document.File.Attributes.IsVisualizationFile,
                                false);
                            foreach (var filePath in filePaths)
                            {
                                if (existingOpNodes.ContainsKey(filePath.File.MasterId))
                                {
                                    var existingFileOpNode = existingOpNodes[filePath.File.MasterId];
                                    if (filePath.FileVersion.VersionNumber > existingFileOpNode.FileVersion.VersionNumber)
                                    {
                                        existingFileOpNode.FileVersion = filePath.FileVersion;
                                    }
                                }
                                else
                                {
                                    var opNode = new PluginOperationNode(filePath.FileVersion, filePath.VirtualPath);
                                    // These visualization children are added to unfilteredList and
                                    // registered in existingOpNodes, so later copies of the same
                                    // master id are skipped.
                                    unknownFileOpNode.Add(opNode);
                                    unfilteredList.Add(opNode);
                                    existingOpNodes[filePath.File.MasterId] = opNode;
                                }
                            }
                        }
                    }
                }

                // Each pass filters the whole accumulated list. The Contains check keeps nodes
                // from earlier selections from being added to filteredList twice.
                filterList = FilterList(unfilteredList);
                if (filterList != null)
                {
                    foreach (var opNode in filterList)
                    {
                        if (!filteredList.Contains(opNode))
                        {
                            filteredList.Add(opNode);
                        }
                    }
                }

                CurrentRelationshipConfig = relationshipConfig;
            }
        }

        public override SettingsButtonClickedDelegate GetSettingsButtonClickedMethod()
        {
            return SettingsButtonClicked;
        }

        /// <summary>
        /// Picks nodes by package type first. DWF keeps only visualization-class files ending in
        /// .dwf, and DWFX keeps only those ending in .dwfx. For other packages, the visualization
        /// option decides: Exclude drops visualization-class files, Only keeps visualization-class
        /// files or names with a visualization extension, and any other value keeps everything.
        /// </summary>
        private List<PluginOperationNode> FilterList(List<PluginOperationNode> opNodeList)
        {
            var filteredList = new List<PluginOperationNode>();
            if (PackageType == PackageEnum.DWF)
            {
                foreach (PluginOperationNode opNode in opNodeList)
                {
                    if (opNode.FileVersion.FileClass == FileClassification.DesignVisualization &&
                        Connectivity.Common.Utils.Path.HasExtension(opNode.FileVersion.Name, ".dwf"))
                    {
                        filteredList.Add(opNode);
                    }
                }
            }
            else if (PackageType == PackageEnum.DWFX)
            {
                foreach (PluginOperationNode opNode in opNodeList)
                {
                    if (opNode.FileVersion.FileClass == FileClassification.DesignVisualization &&
                        Connectivity.Common.Utils.Path.HasExtension(opNode.FileVersion.Name, ".dwfx"))
                    {
                        filteredList.Add(opNode);
                    }
                }
            }
            else if ((FileOptions == 0) ||
                     (VisualizationOptions == 0))
            {
                filteredList = opNodeList;
            }
            else if (VisualizationOptions == PackAndGoVisualizationOptions.Exclude)
            {
                foreach (PluginOperationNode opNode in opNodeList)
                {
                    if (opNode.FileVersion.FileClass != FileClassification.DesignVisualization)
                    {
                        filteredList.Add(opNode);
                    }
                }
            }
            else if (VisualizationOptions == PackAndGoVisualizationOptions.Only)
            {
                foreach (PluginOperationNode opNode in opNodeList)
                {
                    if (opNode.FileVersion.FileClass == FileClassification.DesignVisualization ||
                        Common.BatchPlot.Utilities.CheckForVisualizationFileExtension(opNode.FileVersion.Name))
                    {
                        filteredList.Add(opNode);
                    }
                }
            }
            else
            {
                filteredList = opNodeList;
            }

            return filteredList;
        }

        private DialogResult SettingsButtonClicked()
        {
            // The dialog is told whether the package is DWF or DWFX.
            using (var itemSetting = new PackAndGoItemSettingsDialog(PackageType == PackageEnum.DWF || PackageType == PackageEnum.DWFX))
            {
                // Stored preferences are read again so the dialog opens with the last saved
                // choices, not values kept from earlier.
                FileOptions = (PackAndGoFileOptions)Enum.ToObject(typeof(PackAndGoFileOptions), GetPreferenceFileOption());
                VisualizationOptions = (PackAndGoVisualizationOptions)Enum.ToObject(typeof(PackAndGoVisualizationOptions), GetPreferenceVisualization());
                IncludeRelatedFiles = GetIncludeRelatedFiles();

                itemSetting.FileOption = FileOptions;
                itemSetting.VisualizationOption = VisualizationOptions;
                itemSetting.IncludeRelatedFiles = IncludeRelatedFiles;
                DialogResult result = itemSetting.ShowDialog();
                // The choices are saved and applied only on OK. On any other result, the
                // properties keep the values just read.
                if(result == DialogResult.OK)
                {
                    var fileOptions = (int)itemSetting.FileOption;
                    var visualizationOptions = (int)itemSetting.VisualizationOption;
                    SetSettingPreferences(fileOptions, visualizationOptions, itemSetting.IncludeRelatedFiles);
                }
                return result;
            }
        }

        public override ToGetValueChangedDelegate GetToGetValueChangedMethod()
        {
            return OnToGetValueChanged;
        }

        /// <summary>
        /// Records the revision to package for each selection. It reads lists filled by
        /// ToGetContents, so that method must run first.
        /// </summary>
        private void OnToGetValueChanged(int selectedIndex)
        {
            if (!IsMultiSelected)
            {
                // An index of -1 means nothing is selected, and it is treated as the first choice,
                // which is the tip.
                if (selectedIndex == -1)
                {
                    selectedIndex = 0;
                }
                var contextInfo = m_contextInfoes[0];
                var effRevisionList = m_itemRevisionToContentList[contextInfo];

                contextInfo.bomEffectiveRevsion = effRevisionList[selectedIndex];
                return;
            }
            else
            {
                // With several selections, the index is ignored. Each selection takes the choice
                // whose iteration id matches its own selected revision; if none matches, the field
                // keeps its earlier value, and while that is null GetDependents skips the
                // selection.
                foreach (var keyValuePair in m_itemRevisionToContentList)
                {
                    var effectiveList = keyValuePair.Value;
                    var contextInfo = keyValuePair.Key;
                    foreach (BOMEffectiveRevision effRevision in effectiveList)
                    {
                        if (effRevision.ItemIterationId == contextInfo.itemRevision.ItemRevision.IterationID)
                        {
                            contextInfo.bomEffectiveRevsion = effRevision;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the item data model from the current explorer view. It returns null if the view is
        /// not a data provider or the model is not an ItemDataMgr.
        /// </summary>
        private ItemDataMgr GetItemDataMgr()
        {
            ItemDataMgr itemDataMgr = null;
            IExplorerDataProvider explorerDataProvider = ExplorerApp.Application.ExplorerForm.ViewControl as IExplorerDataProvider;
            if (explorerDataProvider != null)
            {
                IExplorerDataModel edm = explorerDataProvider.DataModel(Type.GetType("Connectivity.Explorer.Item.ItemDataMgr"));
                itemDataMgr = edm as ItemDataMgr;
            }
            return itemDataMgr;
        }

        /// <summary>
        /// Builds the ordered choice list: first a synthetic tip entry, then the consumable
        /// revision if found, then every other effective revision in collection order. Example: tip
        /// id 30, consumable id 20, collection ids 30, 20 and 10 give tip(30), 20, 10.
        /// </summary>
        private void ReorderItemRevisionList(ContextInfo contextInfo,
            long effectiveRevItemIterationId,
            EffectiveRevisionCollection effRevisionList,
            ItemRevision tipItemRev)
        {
            var effRevisionLists = new List<BOMEffectiveRevision>();
            m_itemRevisionToContentList[contextInfo] = effRevisionLists;

            var effRevision = new BOMEffectiveRevision();
            effRevision.ItemIterationId = tipItemRev.IterationID;
            effRevision.RevisionDisplay = tipItemRev.Revision;
            // The tip entry's effective date is the moment the list was built.
            effRevision.EffectiveDate = DateTime.Now;

            effRevisionLists.Add(effRevision);
            // When there is no history, the list holds only the tip entry.
            if (effRevisionList == null ||
                effRevisionList.EffectiveRevisions == null ||
                effRevisionList.EffectiveRevisions.Count == 0)
            {
                return;
            }

            effRevision = GetEffectiveRevision(effectiveRevItemIterationId, effRevisionList.EffectiveRevisions);
            if (effRevision != null)
            {
                effRevisionLists.Add(effRevision);
            }

            // Entries with the tip or consumable id are skipped because they were already placed
            // first and second.
            for (int i = 0; i < effRevisionList.EffectiveRevisions.Count; i++)
            {
                effRevision = effRevisionList.EffectiveRevisions[i];

                if (!(effRevision.ItemIterationId == effectiveRevItemIterationId ||
                      effRevision.ItemIterationId == tipItemRev.IterationID))
                {
                    effRevisionLists.Add(effRevision);
                }
            }
        }

        /// <summary>
        /// Gets the BOMEffectiveRevision by the effective rev item iteration id.
        /// </summary>
        private BOMEffectiveRevision GetEffectiveRevision(long effectiveRevItemIterationId, List<BOMEffectiveRevision> effectiveRevList)
        {
            foreach (BOMEffectiveRevision revision in effectiveRevList)
            {
                if (revision.ItemIterationId == effectiveRevItemIterationId)
                {
                    return revision;
                }
            }
            return null;
        }

        /// <summary>
        /// Saves all three options and updates the matching properties so later filtering uses them
        /// right away.
        /// </summary>
        private void SetSettingPreferences(int fileOptions, int visualiztionOptions, bool includeRelated)
        {
            SetSettingPreferences(fileOptions, visualiztionOptions);
            IncludeRelatedFiles = includeRelated;
            
            ApplicationPreferences.Set(PREFERENCE_CATEGORY, PREFERENCE_RELATEDFILES_CHECK, includeRelated);
        }

        /// <summary>
        /// Applies the two option ints to the enum properties and stores the same ints as
        /// preferences.
        /// </summary>
        private void SetSettingPreferences(int fileOptions, int visualiztionOptions)
        {
            FileOptions = (PackAndGoFileOptions)Enum.ToObject(typeof(PackAndGoFileOptions), fileOptions);
            VisualizationOptions = (PackAndGoVisualizationOptions)Enum.ToObject(typeof(PackAndGoVisualizationOptions), visualiztionOptions);

            ApplicationPreferences.Set(PREFERENCE_CATEGORY, PREFERENCE_RELATIONSHIP_RADIO, fileOptions);
            ApplicationPreferences.Set(PREFERENCE_CATEGORY, PREFERENCE_VISUALIZATION_RADIO, visualiztionOptions);
        }

        private int GetPreferenceFileOption()
        {
            // The current FileOptions value is passed along with the key. The constructor sets
            // that property beforehand.
            return ApplicationPreferences.Get(PREFERENCE_CATEGORY, PREFERENCE_RELATIONSHIP_RADIO, (int)FileOptions);
        }

        private int GetPreferenceVisualization()
        {
            return ApplicationPreferences.Get(PREFERENCE_CATEGORY, PREFERENCE_VISUALIZATION_RADIO, (int)VisualizationOptions);
        }

        private bool GetIncludeRelatedFiles()
        {
            return ApplicationPreferences.Get(PREFERENCE_CATEGORY, PREFERENCE_RELATEDFILES_CHECK, IncludeRelatedFiles);
        }
    }
}
