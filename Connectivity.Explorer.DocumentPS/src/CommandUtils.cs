/*
 * Helpers that this assembly's commands use to read and check the explorer selection. Many members
 * just forward to the document framework's CommandUtils. The rest check new file names against
 * their server paths, test whether selected versions are the tip, replace a list's contents with
 * refreshed file versions, and find a service for each entity class in the application's registry.
 * GetSelectedEntities returns null unless every selected object wraps an IEntity.
 * GetCommandService builds on it and picks the service by the first entity's ServerEntityClassId.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Autodesk.DataManagement.Client.Framework.Forms;
using static Autodesk.DataManagement.Client.Framework.Forms.Library;
using Autodesk.DataManagement.Client.Framework.Library;

using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Framework.Services;
using Connectivity.Request.Document.Request.File;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.DocumentPS
{
    internal static class CommandUtils
    {
        // The selection readers of the explorer's document framework, under the names this assembly's commands call.
        internal static void RemoveDuplicateFileMastersFromFileVersionSelectionSet(ExplorerSelectionSet selectionSet) => Document.CommandUtils.RemoveDuplicateFileMastersFromFileVersionSelectionSet(selectionSet);
        internal static List<IEntity> GetEntityList(ExplorerSelectionSet selectionSet) => Document.CommandUtils.GetEntityList(selectionSet);
        internal static List<FileVersion> GetFileVersionList(ExplorerSelectionSet selectionSet) => Document.CommandUtils.GetFileVersionList(selectionSet);
        internal static List<FileVersion> RefreshFileVersionListFromSelectionSet(ExplorerSelectionSet selectionSet) => Document.CommandUtils.RefreshFileVersionListFromSelectionSet(selectionSet);
        internal static List<File> RefreshFileListFromSelectionSet(ExplorerSelectionSet selectionSet) => Document.CommandUtils.RefreshFileListFromSelectionSet(selectionSet);
        internal static bool HasInvalidObjsInSelectionList(ExplorerCommandContext context) => Document.CommandUtils.HasInvalidObjsInSelectionList(context);
        /// <summary>
        /// This overload lets the caller choose which entities are checked and the kind of check.
        /// </summary>
        internal static bool HasInvalidObjsInSelectionList(ExplorerCommandContext context, EEntitiesToCheck entitiesToCheck, ECheckType checkType) => Document.CommandUtils.HasInvalidObjsInSelectionList(context, entitiesToCheck, checkType);
        internal static FileVersion GetSingleSelectedFileVersion(ExplorerCommandContext context, bool refresh) => Document.CommandUtils.GetSingleSelectedFileVersion(context, refresh);
        internal static File GetSingleSelectedFile(ExplorerCommandContext context, bool refresh) => Document.CommandUtils.GetSingleSelectedFile(context, refresh);
        internal static Folder GetSingleSelectedFolder(ExplorerCommandContext context) => Document.CommandUtils.GetSingleSelectedFolder(context);

        /// <summary>
        /// Check if there are duplicate FileNames and FileIDs in the selected list.
        /// Duplicate FileNames will overwrite each other, and duplicate FileIDs don't make any sense.
        /// </summary>
        /// <param name="entities"> A list to be checked.</param>
        /// <returns> True if duplicates, false otherwise.</returns>
        internal static bool HasDuplicatedNames(IEnumerable<IEntity> entities)
        {
            // Each entity is mapped with an as-cast, so an entity that is not a FileVersion
            // becomes a null element rather than being dropped. The sequence is lazy and is only
            // evaluated by AddRange below.
            IEnumerable<FileVersion> fileVersions = entities.Select(e => e as FileVersion);
            if (fileVersions == null)
            {
                return false;
            }

            // When the server does not require unique file names there is nothing to check, and
            // false lets the caller go on.
            if (!RequestWrapper.GetUniqueFileNameRequiredRequestWrapper())
            {
                return false;
            }

            // Check selected files' names before submit changes.
            // If any file name has been changed to a one that already exists, ask users whether to proceed.

            List<FileVersion> fileVersionList = new List<FileVersion>();
            fileVersionList.AddRange(fileVersions);
            // The full server paths for all versions are fetched in one request.
            GetFilePathsByFileVersions filePathsRequest = new GetFilePathsByFileVersions(ConnectionManager.Instance.Connection, fileVersionList);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(filePathsRequest);
            List<FilePath> filePaths = filePathsRequest.Result;

            if (filePaths != null)
            {
                List<EnhancedHierarchyItem> ehiNames = new List<EnhancedHierarchyItem>();

                foreach (FilePath filePath in filePaths)
                {
                    // Null path entries are skipped, so they take no part in the duplicate check.
                    if (filePath != null)
                    {
                        // Each full path is paired with its file version so the duplicate checker
                        // can report which file clashes.
                        EnhancedHierarchyItem ehi = new EnhancedHierarchyItem(filePath.FullName, filePath.File.FileVersion);
                        ehiNames.Add(ehi);
                    }
                }

                // A false result from the checker is reported as duplicates, which makes
                // ChangeCategoryCommand return before it submits.
                if (!DuplicateFileUtil.DuplicateCheckEnhancedHierarchyItems(ehiNames))
                {
                    return true;
                }
            }
            // Also reached when the path request gives no result, so a missing answer counts as no
            // duplicates.
            return false;
        }

        /// <summary>
        /// This will determine if all file versions in the selection are the tip version of the tip revision
        /// </summary>
        /// <param name="context"> The context.</param>
        /// <returns> True if all the selections are the tip version of tip revision.</returns>
        internal static bool IsAllSelectionTipVersion(ExplorerCommandContext context)
        {
            if (context == null)
            {
                return false;
            }

            foreach (FileVersion fileVersion in Document.CommandUtils.GetFileVersionList(context.CurrentSelectionSet))
            {
                if (!fileVersion.RevisionInfo.IsTipVersionOfTipRevision)
                {
                    return false;
                }
            }

            // An empty file version list also reaches here, so a selection with no file versions
            // gives true.
            return true;
        }

        /// <summary>
        /// Replaces the contents of entities with refreshed file versions of the selection. It
        /// returns false on an empty selection, a failed refresh, a count mismatch or an invalid
        /// object, and shows an error for the last two.
        /// </summary>
        internal static bool GetLatestFiles(ExplorerCommandContext context, List<IEntity> entities, string errorTitle)
        {
            ExplorerSelectionSet selectionSet = context.CurrentSelectionSet;
            // Duplicate masters are removed first, so the count compared below is that of the
            // deduplicated selection.
            Document.CommandUtils.RemoveDuplicateFileMastersFromFileVersionSelectionSet(selectionSet);
            if (selectionSet == null || selectionSet.Objects == null || selectionSet.Objects.Count <= 0)
            {
                return false;
            }

            List<FileVersion> fvs = Document.CommandUtils.RefreshFileVersionListFromSelectionSet(selectionSet);

            if (fvs == null)
            {
                return false;
            }

            // For example, three selected objects that refresh to only two versions show the
            // items-lost error and return false.
            if (selectionSet.Objects.Count != fvs.Count || Document.CommandUtils.HasInvalidObject(fvs.Cast<IEntity>().ToList()))
            {
                Library.ShowError(Resource.itemsLostFromSelectionSet, errorTitle);
                return false;
            }

            if (entities == null)
            {
                entities = new List<IEntity>();
            }

            // The list is cleared so it holds only the refreshed versions, in refresh order.
            entities.Clear();

            // The refresh result is known to be non-null here, since the null case returned
            // above.
            fvs.ForEach(fv => entities.Add(fv));

            return true;
        }

        /// <summary>
        /// Only the first entity decides the service; the classes of the other entities are not
        /// checked. With no entities the result is null.
        /// </summary>
        public static T GetCommandService<T>(ExplorerCommandContext context) where T : class
        {
            List<IEntity> entities = GetSelectedEntities(context);
            if (entities != null && entities.Count > 0)
            {
                return GetCommandService<T>(entities[0]);
            }
            else
            {
                return default(T);
            }
        }

        public static T GetCommandService<T>(IEntity entity) where T : class
        {
            // The registry is keyed by the entity's server class id string.
            return CommonApp.Instance.Services.Get<T, string>(entity.ServerEntityClassId);
        }

        public static List<IEntity> GetSelectedEntities(ExplorerCommandContext context)
        {
            ExplorerSelectionSet selectionSet = context.CurrentSelectionSet;
            if (selectionSet == null || selectionSet.Objects == null || selectionSet.Objects.Count <= 0)
            {
                return null;
            }

            System.Collections.ArrayList explorerObjects = context.CurrentSelectionSet.Objects;
            // Only objects whose contained object is an IEntity are kept.
            List<IEntity> entities = explorerObjects.Cast<IExplorerObject>().Where(
                eo => eo.ContainedObject is IEntity).Select(eo => eo.ContainedObject as IEntity).ToList();

            // If any object lacked an entity, the whole result is null. For example, three objects
            // with two entities give null, so no service is found and ChangeCategoryCommand's
            // OnUpdate leaves Enabled untouched.
            if (entities.Count == explorerObjects.Count)
            {
                return entities;
            }
            else
            {
                return null;
            }
        }
    }
}
