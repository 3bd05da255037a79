using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// Deletes the selected files and folders, after asking once: each file from its folder, each
    /// folder with all it holds. Enabled when the whole selection is of kinds it supports.
    /// </summary>
    public class MultiCommmand : ExplorerCommand
    {
        public MultiCommmand()
        {
        }

        /// <summary> The command's parameter from the command configuration. </summary>
        public MultiCommmand(string data)
        {
            Data = data;
        }

        public string Data { get; private set; }

        public override void OnExecute(ExplorerCommandContext context)
        {
            List<IExplorerObject> objects = context.CurrentSelectionSet.Objects.OfType<IExplorerObject>().ToList();
            ExplorerCommand handler = RegisteredHandler(objects);
            if (handler != null)
            {
                handler.OnExecute(context);
                return;
            }
            if (objects.Count == 0 || !objects.All(IsSupported))
                return;
            string prompt = objects.Count == 1
                ? string.Format("Delete '{0}'?", objects[0].Name)
                : string.Format("Delete the {0} selected objects?", objects.Count);
            if (MessageBox.Show(prompt, "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            Delete(context, objects);
        }

        /// <summary> Deletes the objects without asking. </summary>
        public void Delete(ExplorerCommandContext context, IEnumerable<IExplorerObject> objects)
        {
            var documentService = VaultUtils.Connection.WebServiceManager.DocumentService;
            foreach (IExplorerObject obj in objects)
            {
                FileExplorerObject file = obj as FileExplorerObject;
                DocFolder folder = obj as DocFolder;
                if (file != null)
                    documentService.DeleteFileFromFolder(file.File.MasterId, file.File.FolderId);
                else if (folder != null)
                    documentService.DeleteFolderHierarchy(folder.Folder.Id);
                else
                    continue;
                context.ChangeList.OnRemoval(obj, null);
            }
            if (ExplorerApp.Application != null && ExplorerApp.Application.ExplorerForm != null)
                ExplorerApp.Application.ExplorerForm.RefreshView();
        }

        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            List<IExplorerObject> objects = context.CurrentSelectionSet.Objects.OfType<IExplorerObject>().ToList();
            ExplorerCommand handler = RegisteredHandler(objects);
            if (handler != null)
            {
                handler.OnUpdate(context, ref commandState);
                return;
            }
            commandState.Enabled = objects.Count > 0 && objects.All(IsSupported);
            commandState.Visible = true;
        }

        /// <summary> The handler a plug-in registered for deleting objects of the selection's kind (items, ...). </summary>
        private static ExplorerCommand RegisteredHandler(List<IExplorerObject> objects)
        {
            ExplorerApp app = ExplorerApp.Application;
            return app == null || objects.Count == 0 ? null : app.CommandConfiguration.FindMultiCommandHandler("Delete", objects);
        }

        /// <summary> Files and folders, except the root folder. </summary>
        protected virtual bool IsSupported(IExplorerObject expObj)
        {
            DocFolder folder = expObj as DocFolder;
            return expObj is FileExplorerObject || (folder != null && folder.Folder.ParId > 0);
        }
    }
}
