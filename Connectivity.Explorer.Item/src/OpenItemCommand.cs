/*
 * Opens an item revision in a modeless read-only detail window, or brings forward a window already
 * showing the same item. OnExecute takes the revision from the constructor or from the single
 * selection. OnUpdate enables the command only for a single selected revision that is committed.
 */
using System;
using Connectivity.Explorer.Framework;
using Autodesk.DataManagement.Client.Framework.Forms;
using static Autodesk.DataManagement.Client.Framework.Forms.Library;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using System.Windows.Forms;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// The OpenItemCommand
	/// Modeless open of selected Item/Rev.
    /// </summary>
    [AssociatedObjectType(Type = typeof(ItemRevisionExplorerObject))]
    [AssociatedObjectType(Type = typeof(Document.CustomEntityExplorerObject), AppliesToPreviewViewOnly = true)]
    public class OpenItemCommand : ItemRevCommandBase
    {
        //private member
        private ItemRevisionExplorerObject m_itemToOpen;

        //required by smart tag to be able to create command object
        public OpenItemCommand()
        {
        }

        /// <summary>
        /// Lets a caller such as a smart tag choose the revision instead of using the current
        /// selection.
        /// </summary>
        public OpenItemCommand(ItemRevisionExplorerObject itemToOpen)
        {
            m_itemToOpen = itemToOpen;
        }

        /// <summary>
        /// execute 0override function. opening item window
        /// </summary>
        /// <param name="context"></param>

        public override void OnExecute(Framework.ExplorerCommandContext context)
        {
            Framework.PerformanceLoggingUtil.LogPerformanceMessage("OpenItemCommand_OnExecute_Start");

            try
            {
                // A new data manager is created for each run and handed to the window that opens;
                // a reused window keeps its own data manager.
                ItemDataMgr itemDataMgr = new ItemDataMgr();
                ItemRevisionExplorerObject itemRev = null;
                if (m_itemToOpen != null)
                    itemRev = m_itemToOpen;
                else
                    itemRev = GetItemRevFromSingleSel(context, itemDataMgr, true);
                // OpenItem returns null without a message when itemRev is null.
                OpenItem(itemDataMgr, itemRev, context);
            }
            catch (Exception ex)
            {
                ItemRestrictionUtility.HandleException(ex, 14L);
            }
            finally
            {
                // Cleared so a later run without an explicit item falls back to the selection.
                m_itemToOpen = null;
            }
        }

        /// <summary>
        /// Update override method
        /// </summary>
        /// <param name="context"></param>
        /// <param name="commandState"></param>
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            commandState.Visible = true;
            commandState.Enabled = IsSingleSelectedItemRev_NotUncommitted(context.CurrentSelectionSet);
        }

        /// <summary>
        /// This function actually opens the item in read-only mode.
        /// </summary>
        /// <param name="itemDataMgr"></param>
        /// <param name="itemRev"></param>
        /// <param name="context"></param>
        public static EditCreateForm OpenItem(ItemDataMgr itemDataMgr, ItemRevisionExplorerObject itemRev, ExplorerCommandContext context)
        {
            // Returns the window that shows the item, or null when nothing was opened.
            if (itemRev == null)
                return null;

            // Cloaked revisions show a permissions message and do not open.
            if (itemRev.ItemRevision.IsCloaked)
            {
                Library.ShowMessage(Resource.IDS_PERMISSIONS_CLOAKED_OBJECTS, ExplorerApp.Application.Title, ButtonConfiguration.OK);
                return null;
            }

            var openForms = System.Windows.Forms.Application.OpenForms;
            foreach (Form activeControl in openForms)
            {
                EditCreateForm formExist = activeControl as EditCreateForm;
                if (formExist != null)
                {
                    var dm = formExist.ExplorerDataModel as ItemDataMgr;
                    // Windows are matched by master id, so an open window for the same master is
                    // reused rather than opening a second one.
                    if (dm.GetTargetItemRevision(true).MasterId == itemRev.ItemRevision.MasterId)
                    {
                        // A minimized window is restored first, so that bringing it forward makes
                        // it visible.
                        if (formExist.WindowState == FormWindowState.Minimized)
                        {
                            formExist.WindowState = FormWindowState.Normal;
                        }
                        formExist.BringToFront();
                        formExist.Focus();

                        return formExist;
                    }
                }
            }

            EditCreateForm itemDetailForm = new EditCreateForm(context, itemDataMgr);
            // The mode is set before the revision is loaded, and the window is shown without
            // blocking the caller.
            itemDetailForm.SetMode(ComponentMode.OPEN_READONLY_MODE);
            itemDetailForm.SetItemRevision(itemRev, true);
            itemDetailForm.Show();
            return itemDetailForm;
        }
    }
}
