using System.Collections.Generic;
using System.Linq;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.Document;
using File = Connectivity.Services.Document.File;
using Folder = Connectivity.Services.Document.Folder;

namespace Connectivity.Explorer.Document
{
    /// <summary> Reads the document entities of a command's selection and checks them. </summary>
    public static class CommandUtils
    {
        /// <summary> The document entity an explorer object holds. </summary>
        public static IEntity ToEntity(object explorerObject)
        {
            IExplorerObject eo = explorerObject as IExplorerObject;
            return eo == null ? null : eo.ContainedObject as IEntity;
        }

        public static List<IEntity> GetEntityList(ExplorerSelectionSet selectionSet)
        {
            if (selectionSet == null)
                return null;
            return selectionSet.Objects.Cast<object>().Select(ToEntity).Where(e => e != null).ToList();
        }

        /// <summary> The selected files' versions: a file stands for its version, a version for itself. </summary>
        public static List<FileVersion> GetFileVersionList(ExplorerSelectionSet selectionSet)
        {
            List<FileVersion> result = new List<FileVersion>();
            foreach (IEntity entity in GetEntityList(selectionSet) ?? new List<IEntity>())
            {
                if (entity is FileVersion)
                    result.Add((FileVersion)entity);
                else if (entity is File && ((File)entity).FileVersion != null)
                    result.Add(((File)entity).FileVersion);
            }
            return result;
        }

        public static List<Folder> GetFolderList(ExplorerSelectionSet selectionSet)
        {
            return (GetEntityList(selectionSet) ?? new List<IEntity>()).OfType<Folder>().ToList();
        }

        public static List<CustomEntity> GetCustomEntityList(ExplorerSelectionSet selectionSet)
        {
            return (GetEntityList(selectionSet) ?? new List<IEntity>()).OfType<CustomEntity>().ToList();
        }

        /// <summary> Leaves one selected object per file master (the first), dropping the other versions of the same file. </summary>
        public static void RemoveDuplicateFileMastersFromFileVersionSelectionSet(ExplorerSelectionSet selectionSet)
        {
            if (selectionSet == null)
                return;
            HashSet<long> masters = new HashSet<long>();
            for (int i = 0; i < selectionSet.Objects.Count; i++)
            {
                IEntity entity = ToEntity(selectionSet.Objects[i]);
                if (!(entity is File || entity is FileVersion))
                    continue;
                if (!masters.Add(entity.EntityMasterId))
                {
                    selectionSet.Objects.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary> The latest version of each selected file (a selected version stays as it is: versions do not change). </summary>
        public static List<FileVersion> RefreshFileVersionListFromSelectionSet(ExplorerSelectionSet selectionSet)
        {
            List<FileVersion> result = new List<FileVersion>();
            foreach (IEntity entity in GetEntityList(selectionSet) ?? new List<IEntity>())
            {
                if (entity is FileVersion)
                    result.Add((FileVersion)entity);
                else if (entity is File)
                {
                    FileVersion latest = RequestWrapper.GetLatestFileVersionRequestWrapper((File)entity, false);
                    if (latest != null)
                        result.Add(latest);
                }
            }
            return result;
        }

        /// <summary> The selected files as the server holds them now. </summary>
        public static List<File> RefreshFileListFromSelectionSet(ExplorerSelectionSet selectionSet)
        {
            List<File> result = new List<File>();
            foreach (IEntity entity in GetEntityList(selectionSet) ?? new List<IEntity>())
            {
                File file = entity is FileVersion ? ((FileVersion)entity).File : entity as File;
                if (file != null)
                    result.Add(RequestWrapper.GetLatestFileRequestWrapper(file));
            }
            return result;
        }

        public static bool HasInvalidObject(List<IEntity> entities)
        {
            return entities == null || entities.Any(e => e == null);
        }

        /// <summary> True when nothing is selected or a selected object is no file or file version. </summary>
        public static bool HasInvalidFileVersionOrNonFileVersionSelection(ExplorerSelectionSet selectionSet)
        {
            if (selectionSet == null || selectionSet.Objects.Count == 0)
                return true;
            return selectionSet.Objects.Cast<object>().Any(o =>
            {
                IEntity contained = ToEntity(o);
                return !(contained is File || contained is FileVersion);
            });
        }

        /// <summary> True when nothing is selected or a selected object holds no entity. </summary>
        public static bool HasInvalidObjsInSelectionList(ExplorerCommandContext context)
        {
            if (context == null || context.CurrentSelectionSet == null || context.CurrentSelectionSet.Objects.Count == 0)
                return true;
            return context.CurrentSelectionSet.Objects.Cast<object>().Any(o => ToEntity(o) == null);
        }

        /// <summary> True when the selection holds no entity or an object of another kind than the command works on. </summary>
        public static bool HasInvalidObjsInSelectionList(ExplorerCommandContext context, EEntitiesToCheck entitiesToCheck, ECheckType checkType)
        {
            if (HasInvalidObjsInSelectionList(context))
                return true;
            foreach (object o in context.CurrentSelectionSet.Objects)
            {
                IEntity entity = ToEntity(o);
                bool fits;
                switch (entitiesToCheck)
                {
                    case EEntitiesToCheck.CustomEntity:
                        fits = entity is CustomEntity;
                        break;
                    default:
                        fits = entity is File || entity is FileVersion;
                        break;
                }
                if (!fits)
                    return true;
            }
            return false;
        }

        /// <summary> The entities whose master id and version number are among the given pairs, once each. </summary>
        public static List<IEntity> FilterEntityVersionsWithSameMasterId(List<IEntity> entities, List<long> masterIds, List<long> versionNumbers)
        {
            HashSet<string> wanted = new HashSet<string>();
            for (int i = 0; i < masterIds.Count && i < versionNumbers.Count; i++)
                wanted.Add(masterIds[i] + "/" + versionNumbers[i]);
            List<IEntity> result = new List<IEntity>();
            HashSet<string> taken = new HashSet<string>();
            foreach (IEntity entity in entities)
            {
                FileVersion version = entity as FileVersion;
                string key = entity.EntityMasterId + "/" + (version != null ? version.VersionNumber : 0);
                if ((version == null || wanted.Contains(key)) && taken.Add(key))
                    result.Add(entity);
            }
            return result;
        }

        /// <summary> The single selected file version (refreshed to the file's latest when asked), else null. </summary>
        public static FileVersion GetSingleSelectedFileVersion(ExplorerCommandContext context, bool refresh)
        {
            if (context == null || context.CurrentSelectionSet == null || context.CurrentSelectionSet.Objects.Count != 1)
                return null;
            List<FileVersion> versions = refresh
                ? RefreshFileVersionListFromSelectionSet(context.CurrentSelectionSet)
                : GetFileVersionList(context.CurrentSelectionSet);
            return versions.FirstOrDefault();
        }

        /// <summary> The single selected file (as the server holds it now when asked), else null. </summary>
        public static File GetSingleSelectedFile(ExplorerCommandContext context, bool refresh)
        {
            if (context == null || context.CurrentSelectionSet == null || context.CurrentSelectionSet.Objects.Count != 1)
                return null;
            if (refresh)
                return RefreshFileListFromSelectionSet(context.CurrentSelectionSet).FirstOrDefault();
            IEntity entity = ToEntity(context.CurrentSelectionSet.Objects[0]);
            return entity is FileVersion ? ((FileVersion)entity).File : entity as File;
        }

        /// <summary> The single selected folder, else null. </summary>
        public static Folder GetSingleSelectedFolder(ExplorerCommandContext context)
        {
            if (context == null || context.CurrentSelectionSet == null || context.CurrentSelectionSet.Objects.Count != 1)
                return null;
            return ToEntity(context.CurrentSelectionSet.Objects[0]) as Folder;
        }
    }
}
