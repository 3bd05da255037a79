using System;
using System.Collections.Generic;
using System.Linq;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Explorer.Framework;
using Connectivity.Application.VaultBase;
using Connectivity.Services.Item;
using ItemServices = Connectivity.Services.Item.ItemServices;
using Connectivity.Explorer.DocumentPS;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// Adds or removes property definitions on items. It works either through the open edit dialog
    /// or through edit sessions it starts itself, and m_bExecutedFromEditMode records which route
    /// was taken.
    /// </summary>
    public class ItemAddRemovePropertiesProvider : IAddRemovePropertiesProvider
    {
        private bool m_bExecutedFromEditMode;
        private List<ItemRevision> m_editableItemRevisions = new List<ItemRevision>();

        public bool HasValidSelections(ExplorerCommandContext context)
        {
            if (! ItemRevCommandBase.EditAllowedFromCurrentContext(context))
                return false;

            return true;
        }
  
        /// <summary>
        /// Must run before UpdateEntityPropertyDefinitions or CommandCanceled, because it sets the
        /// mode flag and the list of editable revisions that both of them depend on.
        /// </summary>
        public bool PreprocessSelections(ExplorerCommandContext context, List<IEntity> entities)
        {
            // If the command has been executed while the detail form is open in edit mode, we'll use 
            // the current edit to modify the item, and the edit instance will be saved when the modify
            // is complete. Otherwise, EditFromExplorer is used to edit the latest iteration, and the
            // edit session will have to be ended and saved if the modify is successful.

            bool bRetVal = true;

            // The mode is fixed at preprocessing time. The later steps trust this flag and do not
            // check the dialog again.
            m_bExecutedFromEditMode = EditCreateForm.EditModeDialogExists;

            // Cleared on every call, so revisions left over from an earlier run are never saved or
            // deleted again.
            m_editableItemRevisions.Clear();

            if (m_bExecutedFromEditMode)
            {
                // In edit mode only one entity can be handled, because the open dialog edits a
                // single item.
                if (entities.Count != 1)
                {
                    Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(Resource.AddOrRemoveProperties_Error1);
                    return false;
                }

                EditCreateForm activeForm = ItemRevCommandBase.GetForm(context);
                ItemDataMgr itemDataMgr = activeForm?.ExplorerDataModel as ItemDataMgr;

                if (activeForm == null || itemDataMgr == null)
                    return false;

                // ensure that the current selection is the same master as the edit instance:
                ItemRevision editItemRev = itemDataMgr.GetTargetItemRevision(true);

                // Items are compared by master id, so a different revision of the same item still
                // passes this check.
                if (entities[0].EntityMasterId != editItemRev.EntityMasterId)
                {
                    string msg = String.Format(Resource.AddOrRemoveProperties_Error2, entities[0].EntityName, editItemRev.EntityName);
                    Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(msg);
                    return false;
                }

                EditFromDialogCommand editCmd = new EditFromDialogCommand();

                ItemRevisionExplorerObject editItemRevFolder = editCmd.GetItemRevFromSingleSel(context, itemDataMgr, false, true, false, Resource.AddOrRemoveProperty);

                if (editItemRevFolder == null)
                    return false;

                // editCmd.EnterEditMode handles the Command Base EditedIterations
                editCmd.EnterEditMode(activeForm, true);

                if (EditCreateForm.EditInstance != null)
                {
                    ItemRevision itemRevision = itemDataMgr.GetTargetItemRevision(true);
                    m_editableItemRevisions.Add(itemRevision);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // Any entity that is not an ItemRevision is silently dropped before the edit
                // sessions are created.
                List<ItemRevision> selectedRevs = new List<ItemRevision>();
                foreach (IEntity entity in entities)
                {
                    if (entity is ItemRevision)
                        selectedRevs.Add(entity as ItemRevision);
                }

                try
                {
                    m_editableItemRevisions = ItemServices.Instance.EditItemRevisions(ConnectionManager.Instance.Connection, selectedRevs);
                }
                catch (Exception e)
                {
                    // On failure the list keeps its cleared, empty state, so cancel and update
                    // find no sessions to delete.
                    ItemRestrictionUtility.HandleException(e, 22);
                    bRetVal = false;
                }
            }

            return bRetVal;
        }

        /// <summary>
        /// The returned list is empty if the server update fails, because exceptions are handled
        /// here and never rethrown.
        /// </summary>
        public List<IEntity> UpdateEntityPropertyDefinitions(List<IEntity> entities, List<PropertyDefinition> propDefsToAdd, List<PropertyDefinition> propDefsToRemove)
        {
            EditCreateForm activeForm = null;
            ItemDataMgr itemDataMgr = null;

            // We have to save work in progress first, since the UpdateEntityPropertyDefinitions call
            // is going to refresh the instance. Otherwise, all bound controls would show the old value.
            //
            if (m_editableItemRevisions.Count > 0)
            {
                if (m_bExecutedFromEditMode)
                {
                    // there is an existing edit and with file mods applied, do a save here
                    activeForm = EditCreateForm.EditInstance;
                    itemDataMgr = activeForm?.ExplorerDataModel as ItemDataMgr;
                    if (itemDataMgr != null)
                        activeForm.SyncAndSave(itemDataMgr, Resource.AddOrRemoveProperty);
                }
                else
                {
                    // Outside edit mode, the sessions created during preprocessing are deleted
                    // before the definitions are updated. This matches the cancel path.
                    ItemServices.Instance.DeleteItemIterations(ConnectionManager.Instance.Connection, m_editableItemRevisions);
                }
            }

            // Items are updated by master id, so every revision of the same item sends its id
            // again.
            List<long> itemids = new List<long>();
            foreach(IEntity entity in entities)
            {
                if (entity is ItemRevision)
                    itemids.Add((entity as ItemRevision).MasterID);            
            }
            
            long[] addIds = propDefsToAdd.Select(pd => pd.Id).ToArray();
            long[] remIds = propDefsToRemove.Select(pd => pd.Id).ToArray();

            List<IEntity> results = new List<IEntity>();

            try
            {
                List<ItemRevision> itemRevs = ItemServices.Instance.UpdateItemPropertyDefinitions(ConnectionManager.Instance.Connection, itemids, addIds, remIds);
                foreach (var i in itemRevs)
                {
                    results.Add(i);
                }
                // activeForm is set only when a revision was edited in edit mode. Otherwise it is
                // still null when passed to EnterEditMode.
                if (m_bExecutedFromEditMode)
                {
                    // since we have lingering child dependencies "files" that have unsaved modified properties,
                    // we need to re-enter edit mode after our save, so the UI can be revitalized and we don't 
                    // lose our edit context
                    EditFromDialogCommand editCmd = new EditFromDialogCommand();
                    editCmd.EnterEditMode(activeForm, true);
                }
            }
            catch (Exception e)
            {
                ItemRestrictionUtility.HandleException(e, 22);
            }
            return results;

        }

        /// <summary>
        /// Only sessions that this class opened are removed. The dialog's own edit is left for the
        /// dialog to end.
        /// </summary>
        public void CommandCanceled(List<IEntity> entities)
        {
            if (m_editableItemRevisions.Count > 0)
            {
                if (!m_bExecutedFromEditMode)
                {
                    // cancel edit session
                    ItemServices.Instance.DeleteItemIterations(ConnectionManager.Instance.Connection, m_editableItemRevisions);
                }
            }
        }

    }
}
