/*
 * Synchronizes properties of the selected files. OnUpdate enables the command only for a non-empty
 * selection that passes the invalid-object check on file versions with the delete check type.
 * OnExecute removes duplicate masters, refreshes the versions and shows
 * SynchronizePropertiesDialog so the user can pick versions and enter a comment. It then runs
 * EditPropertiesDialog on a sync-only model and reports each updated entity to the change list as
 * a file object. The attributes tie the command to file objects, and to custom entity objects in
 * the preview view only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Autodesk.DataManagement.Client.Framework.Forms;
using static Autodesk.DataManagement.Client.Framework.Forms.Library;

using Connectivity.Common;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Framework.Services;
using Connectivity.Explorer.Document.ViewModel;
using Connectivity.Explorer.Document.Dialogs;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.Document;
using Connectivity.ClientShared.Doc.Presentation.API.Services;
using Connectivity.ClientShared.Doc.Presentation.API.ViewModel;
using Connectivity.ClientShared.Doc.Presentation.API.ViewModel.PropertyModel;

namespace Connectivity.Explorer.DocumentPS
{
    [AssociatedObjectType(Type = typeof(FileExplorerObject))]
    [AssociatedObjectType(Type = typeof(CustomEntityExplorerObject), AppliesToPreviewViewOnly = true)]
    public class SynchronizePropertiesCommand : ExplorerCommand
    {
        public override void OnExecute(ExplorerCommandContext context)
        {
            if (context == null || context.CurrentSelectionSet == null 
            || context.CurrentSelectionSet.Objects == null || context.CurrentSelectionSet.Objects.Count <= 0)
            {
                return;
            }

            // Duplicate masters are removed before validation, so two versions of the same file
            // count once.
            Document.CommandUtils.RemoveDuplicateFileMastersFromFileVersionSelectionSet(context.CurrentSelectionSet);

            // Lost items or objects that are not file versions end the command with an error
            // before anything is refreshed.
            if (Document.CommandUtils.HasInvalidFileVersionOrNonFileVersionSelection(context.CurrentSelectionSet))
            {
                Library.ShowError(Resource.itemsLostFromSelectionSet, Resource.SyncPropertiesDialog_ErrorDialog_Title);
                return;
            }

            List<FileVersion> fileVersionList = Document.CommandUtils.RefreshFileVersionListFromSelectionSet(context.CurrentSelectionSet);

            if (fileVersionList == null || fileVersionList.Count <= 0)
            {
                return;
            }

            List<FileVersion> sharedFileVersionList = new List<FileVersion>();
            // The refreshed list is walked as IEntity and cast back, so only non-null versions
            // reach the dialog.
            foreach (IEntity entity in fileVersionList)
            {
                FileVersion fileVersion = entity as FileVersion;
                if (fileVersion != null)
                    sharedFileVersionList.Add(fileVersion);
            }

            if (sharedFileVersionList.Count <= 0)
                return;

            using (SynchronizePropertiesDialog dlg = new SynchronizePropertiesDialog(sharedFileVersionList))
            {
                // Cancelling the dialog ends the command with nothing changed.
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // The versions the user checked are turned into the IEntity list that
                // EditProperties expects.
                List<IEntity> iEntityList = new List<IEntity>();
                foreach (FileVersion version in dlg.CheckedFileVersionsList)
                {
                    iEntityList.Add(version as IEntity);
                }

                EditProperties model = new EditProperties(iEntityList);

                model.CheckInComment = dlg.SyncComment;
                // The model carries the dialog's comment as its check-in comment and is flagged
                // sync-only before EditPropertiesDialog.Run handles it.
                model.SyncOnly = true;

                EditPropertiesDialog.Run(model);

                // If the service is not registered, the change list gets no updates.
                EntityToExplorerObjectService entityToExplorerObjectService = CommonApp.Instance.Services.Get<EntityToExplorerObjectService>();

                if (entityToExplorerObjectService != null)
                {
                    foreach (IEntity entity in model.UpdatedEntities)
                    {
                        IExplorerObject eo = entityToExplorerObjectService.GetExplorerObject(entity);

                        // A version object is replaced by an object for its file so the file entry
                        // is updated.
                        if (eo is FileVersionExplorerObject)
                        {
                            eo = new FileExplorerObject(((FileVersionExplorerObject)eo).FileVersion.File);
                        }

                        if (eo != null)
                        {
                            context.ChangeList.OnUpdate(eo, true);
                        }
                    }
                }
            }
        }

        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            // Starts out disabled and is enabled only after every check below passes.
            commandState.Enabled = false;
            commandState.Visible = true;

            if (context.CurrentSelectionSet == null || context.CurrentSelectionSet.Objects == null
            || context.CurrentSelectionSet.Objects.Count <= 0)
            {
                commandState.Enabled = false;
                return;
            }

            // The check uses file versions with the delete check type; any object that fails it
            // keeps the command disabled.
            if(Document.CommandUtils.HasInvalidObjsInSelectionList(context, EEntitiesToCheck.FileVersions, ECheckType.Delete))
            {
                commandState.Enabled = false;
                return;
            }

            commandState.Enabled = true;
        }
    }
}
