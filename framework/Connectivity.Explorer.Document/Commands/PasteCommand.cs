using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Document;
using Folder = Connectivity.Services.Document.Folder;

namespace Connectivity.Explorer.Document
{
    /// <summary> Puts the selected objects on the explorer's clipboard for a paste that moves them. </summary>
    public class CutCommand : CopyCommand
    {
        protected override ExplorerObjectClipboard.CheckTypeEnum CheckType
        {
            get { return ExplorerObjectClipboard.CheckTypeEnum.Cut; }
        }
    }

    /// <summary>
    /// Pastes the files on the explorer's clipboard into the folder open in the navigation pane:
    /// after a copy as new files of the same names and content, after a cut by moving them. The
    /// copy-and-cut handler of a file's extension ("document.filecopyandcut"), when valid, checks
    /// the file and names the sources that are pasted for it.
    /// </summary>
    public class PasteCommand : ExplorerCommand
    {
        public const string COPY_AND_CUT_COMMAND = "document.filecopyandcut";

        /// <summary> The property that holds whether the clipboard's objects were copied or cut. </summary>
        public const string CheckTypeProperty = "ClipboardCheckType";

        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            commandState.Visible = true;
            commandState.Enabled = TargetFolder(context) != null && ClipboardFiles().Count > 0;
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            DocFolder target = TargetFolder(context);
            ExplorerObjectClipboard.CheckTypeEnum checkType;
            if (target == null || !CommonApp.Instance.TryGetProperty(CheckTypeProperty, out checkType))
                return;
            List<string> results = new List<string>();
            foreach (FileExplorerObject pasted in Paste(ClipboardFiles(), RequestWrapper.GetFolderByPathRequestWrapper(target.Folder.FullName), checkType, results))
                context.ChangeList.OnAddition(pasted, target);
            if (checkType == ExplorerObjectClipboard.CheckTypeEnum.Cut)
                CommonApp.Instance.SetProperty("ClipboardExplorerObjects", new List<IExplorerObject>());
            if (results.Count > 0)
                FileOperationUtils.ShowResults("Paste", results);
            else
                FileOperationUtils.RefreshView();
        }

        /// <summary>
        /// Pastes the files into the folder: new files for a copy, the files themselves moved for a
        /// cut. The files pasted; results lists those left out and why.
        /// </summary>
        public static List<FileExplorerObject> Paste(List<FileExplorerObject> files, Folder target, ExplorerObjectClipboard.CheckTypeEnum checkType, List<string> results)
        {
            var documentService = VaultUtils.Connection.WebServiceManager.DocumentService;
            List<FileExplorerObject> pasted = new List<FileExplorerObject>();
            foreach (FileExplorerObject source in Sources(files, checkType, results))
            {
                try
                {
                    if (checkType == ExplorerObjectClipboard.CheckTypeEnum.Cut)
                    {
                        documentService.MoveFile(source.File.MasterId, source.File.FolderId, target.Id);
                        pasted.Add(new FileExplorerObject(documentService.GetLatestFileByMasterId(source.File.MasterId)));
                        continue;
                    }
                    FileVersion version = ((Connectivity.Services.Document.File)source.ContainedObject).FileVersion;
                    string local = Path.Combine(Path.GetTempPath(), "paste-" + Guid.NewGuid().ToString("N"), source.Name);
                    Directory.CreateDirectory(Path.GetDirectoryName(local));
                    RequestWrapper.DownloadFileVersionRequestWrapper(version, local, VaultUtils.CommandMultiSiteSyncProvider);
                    Connectivity.Services.Document.File added = RequestWrapper.AddFileRequestWrapper(target, local, "Copied from " + source.Name,
                        version.GetChildDependencies(Connectivity.Services.Document.File.Attributes.None).ToArray());
                    Directory.Delete(Path.GetDirectoryName(local), true);
                    pasted.Add(new FileExplorerObject(documentService.GetLatestFileByMasterId(added.MasterId)));
                }
                catch (Exception ex)
                {
                    results.Add(source.Name + ": " + ex.Message);
                }
            }
            return pasted;
        }

        /// <summary>
        /// What a paste takes for the files: a file whose handler is valid gives the sources its
        /// handler names, once its check passes; any other file stands for itself.
        /// </summary>
        private static List<FileExplorerObject> Sources(List<FileExplorerObject> files, ExplorerObjectClipboard.CheckTypeEnum checkType, List<string> results)
        {
            List<FileExplorerObject> sources = new List<FileExplorerObject>();
            foreach (FileExplorerObject file in files)
            {
                FileVersion version = ((Connectivity.Services.Document.File)file.ContainedObject).FileVersion;
                IPastableObjectHandler handler = FileOperationUtils.GetHandler<IPastableObjectHandler>(COPY_AND_CUT_COMMAND, version);
                if (handler == null || !handler.Valid)
                {
                    sources.Add(file);
                    continue;
                }
                List<IPastable> objects = new List<IPastable> { file };
                if (handler.Check(ref objects, checkType))
                    sources.AddRange((handler.GetSources(objects) ?? new List<object>()).OfType<FileExplorerObject>());
                else
                    results.Add(string.Format("{0} can't be pasted.", file.Name));
            }
            return sources;
        }

        private static DocFolder TargetFolder(ExplorerCommandContext context)
        {
            return context.NavSelectionSet == null || context.NavSelectionSet.Objects.Count != 1 ? null : context.NavSelectionSet.Objects[0] as DocFolder;
        }

        private static List<FileExplorerObject> ClipboardFiles()
        {
            List<IExplorerObject> objects;
            return CommonApp.Instance != null && CommonApp.Instance.TryGetProperty("ClipboardExplorerObjects", out objects) && objects != null
                ? objects.OfType<FileExplorerObject>().ToList() : new List<FileExplorerObject>();
        }
    }
}
