/*
 * Lets the user edit the routing of one selected change order. The command re-reads the order from
 * the change order manager and opens EditRoutingForm seeded with its order, workflow and routing
 * ids. On OK it turns the form's added and removed members into user-to-role maps and sends them
 * in one AlterChangeOrderRoutingMembers call. It then refreshes the change order view or reports
 * the update to the change list. OnUpdate enables the command for a single selected order that is
 * neither cancelled nor closed and disables it for one that is; errors in both handlers go to an
 * error dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Connectivity.Services.ChangeOrder;
using Connectivity.Explorer.Framework;

using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Explorer.ChangeOrderObjects;

namespace Connectivity.Explorer.ChangeOrderFW
{
    [AssociatedObjectType(Type = typeof(ChangeOrderExplorerObject))]
    [AssociatedObjectType(Type = typeof(Document.CustomEntityExplorerObject), AppliesToPreviewViewOnly = true)]
    public class EditCORoutingCommand : ExplorerCommand
    {
        public EditCORoutingCommand()
            : base()
        {
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            ChangeOrder changeOrder = null;
            try
            {
                ExplorerSelectionSet selectionSet = context.CurrentSelectionSet;
                // No selection, or more than one selected object, ends the command without a
                // message; so does a single object that is not a change order.
                if ((selectionSet != null) && selectionSet.Objects.Count == 1)
                {
                    ChangeOrderExplorerObject selectedCOExplorerObject = selectionSet.Objects[0] as ChangeOrderExplorerObject;
                    if (selectedCOExplorerObject == null)
                    {
                        return;
                    }

                    changeOrder = selectedCOExplorerObject.ChangeOrder;
                    ChangeOrderMgr CODataMgr = GetCODataMgr();
                    // A missing manager raises a bare exception so the catch block shows the error
                    // dialog instead of continuing with a null manager.
                    if (CODataMgr == null)
                        throw new Exception();

                    // The order is fetched again by id rather than trusting the selection's copy;
                    // its Workflow and Routing ids seed the form below.
                    changeOrder = CODataMgr.GetChangeOrderById(changeOrder.Id, true);

                    EditRoutingForm frm = new EditRoutingForm();
                    frm.ChangeOrderID = changeOrder.Id;
                    frm.WorkflowID = changeOrder.Workflow.Id;
                    frm.RoutingID = changeOrder.Routing.Id;

                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        // Capacities match the form's dictionaries because each member there
                        // becomes exactly one map entry.
                        List<RoutingRoleMap> AddMemberIDs = new List<RoutingRoleMap>(frm.AddMembers.Count);
                        List<RoutingRoleMap> DelMemberIDs = new List<RoutingRoleMap>(frm.DeleteMembers.Count);

                        #region Get Add Members
                        Dictionary<long, RoutingDataForGrid>.KeyCollection addMemberKeys = frm.AddMembers.Keys;
                        foreach (long key in addMemberKeys)
                        {
                            RoutingDataForGrid member = frm.AddMembers[key];
                            RoutingRoleMap map = new RoutingRoleMap();
                            map.UserId = member.UserId;
                            // RoleIds keeps the order of RoleData; for example, role ids 4 and 9
                            // give RoleIds {4, 9}, and a member with no roles gets an empty array.
                            map.RoleIds = new long[member.RoleData.Count];
                            for (int i = 0; i < member.RoleData.Count; i++)
                                map.RoleIds[i] = member.RoleData[i].RoleId;
                            AddMemberIDs.Add(map);
                        }
                        #endregion

                        #region Get Delete Members
                        Dictionary<long, RoutingDataForGrid>.KeyCollection deleteMemberKeys = frm.DeleteMembers.Keys;
                        foreach (long key in deleteMemberKeys)
                        {
                            RoutingDataForGrid member = frm.DeleteMembers[key];
                            RoutingRoleMap map = new RoutingRoleMap();
                            map.UserId = member.UserId;
                            map.RoleIds = new long[member.RoleData.Count];
                            for (int i = 0; i < member.RoleData.Count; i++)
                                map.RoleIds[i] = member.RoleData[i].RoleId;
                            DelMemberIDs.Add(map);
                        }
                        #endregion

                        // The server call is skipped when nothing was added or removed and the
                        // form's routing id still equals the order's current one, as when OK is
                        // pressed without edits.
                        if ((AddMemberIDs.Count != 0) ||
                            (DelMemberIDs.Count != 0) ||
                            (changeOrder.Routing.Id != frm.RoutingID))
                        {
                            CODataMgr.AlterChangeOrderRoutingMembers(changeOrder.Id, frm.RoutingID, AddMemberIDs, DelMemberIDs);
                        }
                        // In the change order master view the view is refreshed and the order
                        // reselected; any other view learns of the change through the change list.
                        // Both use the order read before the edit.
                        if (ExplorerApp.Application.ExplorerForm.ViewControl is COMasterControl)
                        {
                            ExplorerApp.Application.ExplorerForm.ViewControl.Refresh();
                            ExplorerApp.Application.ExplorerForm.ViewControl.SetSelection(new ChangeOrderObjects.ChangeOrderExplorerObject(changeOrder), null);
                        }
                        else
                        {
                            context.ChangeList.OnUpdate(
                                new ChangeOrderObjects.ChangeOrderExplorerObject(changeOrder), true);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(e);
            }
        }

        /// <summary>
        /// Visible is set before any check, so the command stays on the menu even when it cannot
        /// run.
        /// </summary>
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            try
            {
                commandState.Visible = true;
                ExplorerSelectionSet selectionSet = context.CurrentSelectionSet;
                // With no single selection, Enabled keeps whatever value it came in with.
                if ((selectionSet == null) || (selectionSet.Objects.Count != 1))
                    return;

                ChangeOrderExplorerObject COObj = selectionSet.Objects[0] as ChangeOrderExplorerObject;
                if (COObj == null)
                    return;

                ChangeOrder changeOrder = COObj.ChangeOrder;
                // State names are compared as exact, case-sensitive strings.
                if ((changeOrder.StateName != "Cancelled") && (changeOrder.StateName != "Closed"))
                {
                    commandState.Enabled = true;
                    return;
                }
                commandState.Enabled = false;
            }
            catch (Exception e)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(e);
            }
        }


        private ChangeOrderMgr GetCODataMgr()
        {
            return ChangeOrderMgr.Instance;
        }
    } // class EditCORoutingCommand
} // namespace Connectivity.Explorer.ChangeOrderFW
