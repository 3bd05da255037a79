/*
 * Lets the user add comments to one selected change order through the detail form's add-comment
 * mode, then refreshes the explorer. OnExecute reloads the change order, refreshes property
 * definitions and review status, and opens a modal CODetailForm whose save button calls
 * SaveComments. SaveComments posts pending messages and swaps a freshly loaded change order into
 * the form. It also records in m_previouslySaved that a save happened. After the dialog closes,
 * OnExecute reads that flag and the form's result to choose how the change list is updated.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Bound to change order objects, and to custom entity objects with AppliesToPreviewViewOnly
    /// set.
    /// </summary>
    [AssociatedObjectType(Type = typeof(ChangeOrderExplorerObject))]
    [AssociatedObjectType(Type = typeof(CustomEntityExplorerObject), AppliesToPreviewViewOnly = true)]
    public class AddAnytimeCommentCommand : ExplorerCommand
    {
        /// <summary>
        /// Created anew by each OnExecute and read by SaveComments while the dialog is open, so
        /// SaveComments depends on OnExecute having set it.
        /// </summary>
        private CODetailForm m_form;
        /// <summary>
        /// Set to true by SaveComments once comments reach the server, so that closing the form
        /// with Cancel still refreshes the change list.
        /// </summary>
        private bool m_previouslySaved = false;

        public AddAnytimeCommentCommand()
            : base()
        {
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            try
            {
                ExplorerSelectionSet objSet = context.CurrentSelectionSet;
                if (objSet != null)
                {
                    if (objSet.Objects.Count == 1)
                    {
                        // A selected custom entity or any other object type ends the command here
                        // without showing the form.
                        ChangeOrderExplorerObject obj = objSet.Objects[0] as ChangeOrderExplorerObject;
                        if (obj == null)
                        {
                            return;
                        }
                        ChangeOrder co = obj.ChangeOrder;

                        // The selected object holds the data loaded when the view was filled;
                        // reloading by Id gives the form the server's current copy.
                        co = ChangeOrderMgr.Instance.GetChangeOrderById(co.Id, true);

                        // Property definitions and review status are refreshed before the form is
                        // built, so the form shows current values.
                        PropertyProvider propProvider = ExplorerApp.PropertyManager.GetProviderCache(typeof(ChangeOrderExplorerObject));
                        propProvider.ReloadDefinitions();

                        ChangeOrderObjectType coType = (ChangeOrderObjectType)ExplorerApp.Application.ExplorerTypeManager[typeof(ChangeOrderExplorerObject)];

                        coType.UpdateReviewStatus(co);

                        m_form = new CODetailForm();
                        // Hooked before ShowDialog so the form's save button can post comments
                        // while the dialog stays open.
                        m_form.OnSaveClick += SaveComments;
                        m_form.Mode = ComponentMode.ADD_COMMENT_MODE;
                        m_form.ExplorerDataModel = ChangeOrderMgr.Instance;
                        m_form.ChangeOrder = co;
                        m_form.ShowDialog();


                        // OK pushes the form's change order. Cancel after at least one save
                        // reloads the change order by Id and pushes that. Otherwise a
                        // force-refreshed object is pushed only when the form's file view changed.
                        if (m_form.DialogResult == DialogResult.OK)
                        {
                            context.ChangeList.OnUpdate(new ChangeOrderExplorerObject(m_form.ChangeOrder), true);
                        }
                        else if (m_form.DialogResult == DialogResult.Cancel && m_previouslySaved == true)
                        {
                            ChangeOrder updatedCO = ChangeOrderMgr.Instance.GetChangeOrderById(m_form.ChangeOrder.Id, true);
                            context.ChangeList.OnUpdate(new ChangeOrderExplorerObject(updatedCO), true);
                        }
                        else if (m_form.TabControl.IsFileViewUpdated)
                        {
                            ChangeOrderExplorerObject tmpObj = new ChangeOrderExplorerObject(m_form.ChangeOrder);
                            tmpObj.ForceRefresh = true;
                            context.ChangeList.OnUpdate(tmpObj, true);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                Library.ShowError(ex);
            }
        }

        /// <summary>
        /// Posts the form's unsent messages together with a copy of the queued e-mails, clears the
        /// e-mail queue and reloads the change order into the form. With no new messages it calls
        /// nothing and still returns true. An exception is shown and false is returned.
        /// </summary>
        private bool SaveComments()
        {
            bool saveSucceeded = true;
            try
            {
                ChangeOrder co = m_form.ChangeOrder;

                if (co.MsgBoard(ConnectionManager.Instance.Connection).NewMessages != null && co.MsgBoard(ConnectionManager.Instance.Connection).NewMessages.Count > 0)
                {
                    COServices.Instance.AddComment(ConnectionManager.Instance.Connection, co.Id,
                        co.MsgBoard(ConnectionManager.Instance.Connection).NewMessages, new List<MessageEmail>(co.MsgBoard(ConnectionManager.Instance.Connection).MessageEmails));

                    co.MsgBoard(ConnectionManager.Instance.Connection).ClearMessageEmails();
                    m_previouslySaved = true;

                    // The reloaded change order replaces the form's copy, so the messages just
                    // posted are no longer seen as new on the next save.
                    ChangeOrder updateCO = ChangeOrderMgr.Instance.GetChangeOrderById(co.Id, true);
                    m_form.ChangeOrder = updateCO;
                }
            }
            catch (Exception ex)
            {
                Library.ShowError(ex);
                saveSucceeded = false;
            }
            return saveSucceeded;
        }

        /// <summary>
        /// Always visible. Enabled only for a single selected change order whose StateName is
        /// neither Cancelled nor Closed. With any other selection, Enabled is left as the caller
        /// passed it.
        /// </summary>
        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            commandState.Visible = true;

            if (context.CurrentSelectionSet == null || context.CurrentSelectionSet.Objects.Count != 1)
                return;

            ChangeOrderExplorerObject pO = context.CurrentSelectionSet.GetSingleSelection() as ChangeOrderExplorerObject;

            if (pO == null)
                return;

            commandState.Enabled = pO.ChangeOrder.StateName != "Cancelled" && pO.ChangeOrder.StateName != "Closed";
        }
    }
}
