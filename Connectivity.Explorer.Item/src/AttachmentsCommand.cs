/*
 * Opens the attachments dialog for a single selected item revision, inside an edit of that
 * revision. OnExecute gets the revision through a base-class helper and starts an edit through a
 * fresh ItemDataMgr. It commits the edit on OK and deletes the edit iteration on cancel or error.
 * When run from an edit/create form in edit mode, it re-enters edit mode afterwards. OnUpdate
 * enables the command only for a single item revision where editing is allowed, and not inside an
 * advanced find during edit.
 */
using System;
using System.Windows.Forms;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.Item
{
    [AssociatedObjectType(Type = typeof(ItemRevisionExplorerObject))]
    [AssociatedObjectType(Type = typeof(CustomEntityExplorerObject), AppliesToPreviewViewOnly = true)]
    public class AttachmentsCommand : ItemRevCommandBase
    {
        public AttachmentsCommand()
        {
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            EditCreateForm form = GetForm(context);
            // Without a form the dialog is opened in edit mode. The form's mode also decides
            // whether edit mode is re-entered at the end.
            ComponentMode mode = (form == null) ? ComponentMode.EDIT_MODE : form.Mode;
            try
            {
                ItemDataMgr itemDataMgr = new ItemDataMgr();
                // Checkout is allowed only from a form in edit or new mode.
                bool allowCheckOut = (form != null) && form.Mode.IsEditOrNewMode();

                // get item rev object from current selection
                ItemRevisionExplorerObject itemRevExplorerObject = GetItemRevFromSingleSel(context, itemDataMgr, true, allowCheckOut, true, Resource.cmdItemAttachmentsText);
                Connectivity.Services.Item.ItemRevision itemRev = null;
                if (itemRevExplorerObject == null)
                    return;
                // A null result means no edit iteration was started, so there is nothing to
                // delete.
                itemRev = itemDataMgr.EditItemRevision(itemRevExplorerObject.ItemRevision, true);
                if (itemRev == null)
                    return;
                try
                {
                    using (ItemAttachmentForm dlg = new ItemAttachmentForm(itemRev, itemDataMgr, mode, context))
                    {
                        if (DialogResult.OK == dlg.ShowDialog())
                        {
                            ItemRevisionExplorerObject updatedItemRevExpObj = new ItemRevisionExplorerObject(itemRev);
                            // The committed revision is also announced through the context's
                            // change list, so other views can refresh.
                            itemDataMgr.UpdateAndCommitItem(updatedItemRevExpObj);

                            if (context != null)
                                context.ChangeList.OnUpdate(new ItemRevisionExplorerObject(itemRev), true);
                        }
                        else
                        {
                            // user cancels the dialog so delete the edit
                            itemDataMgr.DeleteItemIteration(itemRev, false);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures after the edit began remove the edit iteration before being
                    // reported. The outer catch handles failures before that point.
                    itemDataMgr.DeleteItemIteration(itemRev, false);
                    ItemRestrictionUtility.HandleException(ex, (long)ItemRestriction.EditingRestrictionReason.AttachmentException);
                }
            }
            catch (Exception ex)
            {
                ItemRestrictionUtility.HandleException(ex, (long)ItemRestriction.EditingRestrictionReason.AttachmentException);
            }

            // Runs after success, cancel and failure alike.
            if (form != null && mode == ComponentMode.EDIT_MODE)
            {
                EditFromDialogCommand editFromDialogCommand = new EditFromDialogCommand();
                editFromDialogCommand.EnterEditMode(form, true);
            }
        }

        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            commandState.Visible = true;

            // disable if a checkout will not be possible
            if (!EditAllowedFromCurrentContext(context))
            {
                // Disabled when a checkout would not be possible from here.
                commandState.Enabled = false;
                return;
            }

            // disable if this is a multi object context
            if (context.CurrentSelectionSet != null && context.CurrentSelectionSet.Objects.Count > 1)
            {
                commandState.Enabled = false;
                return;
            }

            // standard single item rev check
            bool enableItemRev = EnableSingleItemRev(context.CurrentSelectionSet);

            // edit object in the context of the find dialog
            bool findEditContext = IsAdvanceFindDuringEdit(context);

            // Needs a single item revision selection, and not an edit object inside the find
            // dialog.
            commandState.Enabled = enableItemRev && !findEditContext;
        }
    }
}
