/*
 * Opens the item associated with a selected file or file version. OnUpdate hides the command when
 * items are disabled in the enablement cache. Otherwise it enables the command only for a single
 * selected FileExplorerObject or FileVersionExplorerObject. OnExecute resolves the item through
 * GoToAssociatedItemCommand.GetItemRevFromFile, opens it with a new ItemDataMgr, and reports any
 * exception in an error box.
 */
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.Objects;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Document;
using static Connectivity.Services.Item.BOMLinkAndRevisions;
using System;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// The custom entity type is registered for the preview view only, but OnUpdate still leaves
    /// such a selection disabled because it checks for exact file types.
    /// </summary>
    [AssociatedObjectType(Type=typeof(FileExplorerObject))]
    [AssociatedObjectType(Type = typeof(FileVersionExplorerObject))]
    [AssociatedObjectType(Type = typeof(CustomEntityExplorerObject), AppliesToPreviewViewOnly = true)]
    public class OpenAssociatedItemCommand : ItemRevCommandBase
    {
        public OpenAssociatedItemCommand()
            : base()
        { }


        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            if (!ItemCOUIEnablementCache.Instance.ItemEnabled)
            {
                commandState.Visible = false;
                return;
            }
            commandState.Visible = true;

            commandState.Enabled = false;
            var selectedObjects = context.CurrentSelectionSet;

            if (selectedObjects == null)
                return;

            if (selectedObjects.Objects.Count != 1)
            {
                commandState.Enabled = false;
                return;
            }

            // get the object
            var obj = selectedObjects.Objects[0];
            // GetType equality, not "is", means subclasses of these two types leave the command
            // disabled.
            if (obj.GetType() == typeof(FileExplorerObject) || obj.GetType() == typeof(FileVersionExplorerObject))
            {
                File file = null;
                if (selectedObjects.Objects[0] is FileExplorerObject)
                {
                    file = (selectedObjects.Objects[0] as FileExplorerObject).File;
                }
                else if (selectedObjects.Objects[0] is FileVersionExplorerObject)
                {
                    FileVersionExplorerObject fveo = selectedObjects.Objects[0] as FileVersionExplorerObject;
                    file = fveo.FileVersion.File;

                }

                commandState.Enabled = true;
            }
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            try
            {
                var selectedObjects = context.CurrentSelectionSet;

                if (selectedObjects == null)
                    return;


                // get the selected object
                var obj = selectedObjects.Objects[0];

                // get the associated item
                ItemRevisionExplorerObject item = GoToAssociatedItemCommand.GetItemRevFromFile(obj);
                // A file with no associated item ends the command silently, without any message.
                if (item != null)
                {
                    // open that item in a form
                    ItemDataMgr mgr = new ItemDataMgr();
                    OpenItemCommand.OpenItem(mgr, item, context);
                }
            }
            catch (Exception ex)
            {
                // Errors from the lookup or from opening the form are shown to the user rather
                // than thrown out of the command.
                Library.ShowError(ex, null);

            }
        }
    }
}
