/*
 * Changes the lifecycle state of files attached to a change order. OnExecute takes the change
 * order id from the detail form, or else from the records tab's current change order. It then
 * reduces the selected file versions to their latest versions without duplicates. It hands them,
 * with a root-folder DocFolder and that id, to the document ChangeLifecycleStateCommand. OnUpdate
 * keeps the command visible and enables it only when every selected version is the tip version of
 * the tip revision.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using System.Linq;


using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Framework;
using Autodesk.Connectivity.WebServices;

using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Document;
using System.Windows.Forms;

using Connectivity.Application.VaultBase;
using Connectivity.Request.ChangeOrder;
using Autodesk.DataManagement.Client.Framework.Forms;
using static Autodesk.DataManagement.Client.Framework.Forms.Library;
using Connectivity.Common.Utils;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.Item;
using Connectivity.Explorer.DocumentPS;
using Connectivity.Explorer.Document;

namespace Connectivity.Explorer.ChangeOrderFW
{
    [AssociatedObjectType(Type = typeof(COAssociatedRecordFile))]
    public class COFileChangeLifecycleStateCommand : ExplorerCommand
    {
        public override void OnExecute(ExplorerCommandContext context)
        {
            try
            {
                // Stays null when neither the detail form nor the records tab is found, and the
                // command then exits without acting.
                long? changeOrderId = null;

                CODetailForm control = COAssociatedRecordUtils.GetDetailForm(context);
                if (control != null)
                {
                    changeOrderId = control.ChangeOrder.Id;
                }
                else
                {
                    var items = COAssociatedRecordUtils.GetRecordsTabControl(context);
                    if(items != null)
                    {
                        changeOrderId = items.CurrentCO.Id;
                    }
                }
               

                if (!changeOrderId.HasValue)
                {
                    return;
                }

                List<FileVersion> selectedEntities = COAssociatedRecordUtils.GetMultiSelectedFileVersions(context);
                if (selectedEntities == null || selectedEntities.Count == 0)
                {
                    return;
                }


                // Selecting two versions of the same file yields a single entry, the latest one,
                // so each file's state is changed once.
                var FiltEntities = COAssociatedRecordUtils.GetLatestFileVersionsWithoutDuplicate(selectedEntities);


                DocFolder rootFolderClass = new DocFolder(RequestWrapper.GetRootFolderRequestWrapper());
                Connectivity.Explorer.DocumentPS.ChangeLifecycleStateCommand docChangeLifecycleState = new Connectivity.Explorer.DocumentPS.ChangeLifecycleStateCommand();
                // Errors thrown by the delegated command, as by any step above, are shown to the
                // user by the catch below rather than passed up.
                docChangeLifecycleState.Execute(context, FiltEntities.Cast<IEntity>().ToList(), rootFolderClass, changeOrderId);
            }
            catch (Exception ex)
            {
                Library.ShowError(ex);
            }
        }
        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            commandState.Visible = true;
            List<FileVersion> selectedEntities = COAssociatedRecordUtils.GetMultiSelectedFileVersions(context);
            if (selectedEntities == null || selectedEntities.Count == 0)
            {
                commandState.Enabled = false;
            }
            else
            {
                // One selected version that is not the tip of the tip revision, such as an older
                // version of a file, disables the whole command. A null or empty selection
                // disables it as well.
                bool isEnabled = true;
                foreach (FileVersion fileVer in selectedEntities)
                {
                    if (!fileVer.RevisionInfo.IsTipVersionOfTipRevision)
                    {
                        isEnabled = false;
                        break;
                    }
                }
                commandState.Enabled = isEnabled;
            }


        }
    }
}
