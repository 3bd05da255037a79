using System;

using Connectivity.Explorer.Framework;
using Connectivity.Services.Item;
using Autodesk.DataManagement.Client.Framework.Forms;
using System.Windows.Forms;
using Connectivity.Common;
using Connectivity.Explorer.Document;
using Autodesk.Connectivity.WebServices;

namespace Connectivity.Explorer.Item
{
    [AssociatedObjectType(Type = typeof(ItemRevisionExplorerObject))]
    [AssociatedObjectType(Type = typeof(CustomEntityExplorerObject), AppliesToPreviewViewOnly=true)]
    class EditItemCommand : ItemRevCommandBase
    {
        ItemRevisionExplorerObject m_itemToEdit;
        ComponentMode? m_componentMode;

        public EditItemCommand()
            : base()
        {
        }

        /// <summary>
        /// Constructor for edit command with the specific ItemRevisionExplorerObject specified
        /// </summary>
        /// <param name="itemToEdit">The ItemRevisionExplorerObject to Edit</param>
        public EditItemCommand(ItemRevisionExplorerObject itemToEdit)
            : base()
        {
            m_itemToEdit = itemToEdit;
            // A new revision opens in create mode, any other in edit mode.
            if (itemToEdit.ItemRevision.IsNew)
            {
                m_componentMode = ComponentMode.NEW_MODE;
            }
            else
            {
                m_componentMode = ComponentMode.EDIT_MODE;
            }
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            try
            {
                //if dialog is already open, return
                if (EditCreateForm.EditModeDialogExists)
                    return;

                ItemDataMgr itemDataMgr = ItemDataMgr.EditModeInstance;

                //use the specified itemRev if exists
                ItemRevisionExplorerObject itemRevToEdit = null;
                if (m_itemToEdit != null)
                {
                    itemRevToEdit = m_itemToEdit;
                }
                else 
                {
                    itemRevToEdit = GetItemRevFromSingleSel(context, itemDataMgr, true, true, Resource.cmdItemEditText);
                    // Clear some caches since we are not trying to edit an already reserved item.
                    itemDataMgr.Clear();
                }

                if (itemRevToEdit == null)
                    return;

                ItemRevision itemRev = itemDataMgr.EditItemRevision(itemRevToEdit.ItemRevision, false);

                if (itemRev == null)
                    return;

                //we our ready to actually open the form now, and continue editing.                
                EditCreateForm form = new EditCreateForm(context, itemDataMgr);

                Form main = CommonApp.Instance.MainForm;
                // The editor is owned by the first modal form found, so it stays in front of an
                // open modal dialog.
                foreach (Form f in System.Windows.Forms.Application.OpenForms)
                {
                    if (f.Modal)
                    {
                        form.Owner = f;
                        break;
                    }
                }

                // form might through an exception about model not being modal. 
                // we cancel the item edit using the remove code that is in the catch block.
                try
                {
                    // Need to reload property definitions because look up categories might
                    // have been edited at the server, after the server object was created.
                    PropertyProvider provider = ExplorerApp.PropertyManager.GetProviderCache(typeof(ItemRevisionExplorerObject));
                    if (provider != null)
                    {
                        provider.ReloadDefinitions();
                    }

                    // Show the form.
                    form.ExplorerDataModel = itemDataMgr;
                    if (m_componentMode.HasValue)
                    {
                        form.SetMode(m_componentMode.Value, false);
                    }
                    else
                    {
                        form.SetMode(ComponentMode.EDIT_MODE, false);
                    }
                    form.SetItemRevision(new ItemRevisionExplorerObject(itemRev), true);
                    form.Show();
                }
                catch (Exception exp)
                {

                    //undo the edit on the item in case this was a secondary exception
                    ItemRevision targetRevisionThatHadBeenEditted = itemDataMgr.GetTargetItemRevision(false);
                    
                    if (targetRevisionThatHadBeenEditted != null)
                        itemDataMgr.DeleteItemIteration(targetRevisionThatHadBeenEditted, false);

                    ItemRestrictionUtility.HandleException(exp, BlobProviderUtils.BlobOperationTypes.Edit);
                }
            }
            catch (Exception exp)
            {

                ItemRestrictionUtility.HandleException(exp, BlobProviderUtils.BlobOperationTypes.Edit);
            }
            finally
            {
                // The passed-in revision is used for one run only; later runs go back to the
                // selection.
                m_itemToEdit = null;
                m_componentMode = null;
            }
        }

        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            commandState.Visible = true;

            if (!EditAllowedFromCurrentContext(context))
            {
                commandState.Enabled = false;
                return;
            }

            // Gray Out Commands of above criteria is matched
            bool enableCommand = EnableSingleItemRev(context.CurrentSelectionSet);
            // Disabled while a create or edit dialog is open or during an advanced find in edit
            // mode.
            commandState.Enabled = (enableCommand
                && (!IsEditCreateMode(context))
                && (!IsEditCreateMode(context)) && (!IsAdvanceFindDuringEdit(context)));

        }




    }
}
