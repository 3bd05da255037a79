/*
 * Renumbers several selected item revisions in one dialog. OnExecute gathers the selection and
 * puts any revisions not yet reserved into edit through ItemDataMgr. It then shows
 * ChangeItemNumberForm; on OK it commits the new numbers and refreshes the change list and any
 * open edit form, and on cancel or error it deletes the iterations it created. m_newlyEditedItems
 * records which revisions this run put into edit, so cleanup never touches revisions that were
 * already reserved. If the edit form was in edit mode when the command started, the form is put
 * back into edit mode afterwards.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Common.Utils;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Framework.Services;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.Item;
using Autodesk.DataManagement.Client.Framework.Forms;
using ApplicationClass = Connectivity.Application.VaultBase.ApplicationClass;

namespace Connectivity.Explorer.Item
{
  /// <summary>
  /// This command allows for changing the number of multiple item revisions at once.
  /// </summary>
  [AssociatedObjectType(Type = typeof(ItemRevisionExplorerObject))]
  [AssociatedObjectType(Type = typeof(CustomEntityExplorerObject), AppliesToPreviewViewOnly = true)]
  public class ChangeItemNumberCommand : ItemRevCommandBase
  {
    #region Constructor
    public ChangeItemNumberCommand()
      : base()
    {
    }
    #endregion

    #region Private Members
    /// <summary>
    /// Revisions shown in the dialog: the already reserved ones plus those this run put into edit.
    /// After OK, the list is replaced by the dialog's ItemsToUpdate.
    /// </summary>
    List<ItemRevisionExplorerObject> m_editableItemRevs;
    /// <summary>
    /// The selection as first collected, kept so each committed entity can be paired with its
    /// original object by master id for the change list.
    /// </summary>
    List<ItemRevisionExplorerObject> m_originalItemRevList;
    /// <summary>
    /// Revisions this run put into edit. GetItemRevisionsNeedDelete reads this list to decide what
    /// to delete on cancel or failure.
    /// </summary>
    List<ItemRevision> m_newlyEditedItems;
    #endregion

    #region OnExecute
    public override void OnExecute(ExplorerCommandContext context)
    {
      PerformanceLoggingUtil.LogPerformanceMessage("ChangeItemNumberCommand_Execute_Start");
      // Reset on every run, before GetEditableItemRevExplorerObjects fills it, so cleanup never
      // sees revisions from an earlier execution.
      m_newlyEditedItems = new List<ItemRevision>();

      EditCreateForm context_form = GetForm(context);
      // Without a form the mode defaults to EDIT_MODE, but the re-entry at the end also requires a
      // form, so nothing is re-entered in that case.
      ComponentMode mode = (context_form == null) ? ComponentMode.EDIT_MODE : context_form.Mode;

      try
      {
        ItemDataMgr itemDataMgr = ItemDataMgr.EditModeInstance;

        // The fourth argument is false when the open form's target revision is new.
        m_originalItemRevList = GetItemRevsFromMultiSel(context, itemDataMgr, true, !IsEditingNewItem(context), Resource.cmdItemChangeNumberText);

        // An empty selection ends the command before any revision is put into edit, so there is
        // nothing to clean up.
        if (null == m_originalItemRevList || m_originalItemRevList.Count < 1)
          return;

        m_editableItemRevs = GetEditableItemRevExplorerObjects(itemDataMgr, m_originalItemRevList);

        // only show the form if there is something to do
        if (null == m_editableItemRevs || m_editableItemRevs.Count < 1)
          return;

        // This inner handler makes a failure during the dialog or commit delete the newly edited
        // iterations before the error is reported; a failure while putting revisions into edit
        // reaches the outer handler without cleanup.
        try
        {
          #region Load
          List<ItemRevision> itemRevs = ItemRevisionExplorerObject.ToService(m_editableItemRevs);
          using (ChangeItemNumberForm form = new ChangeItemNumberForm(itemRevs, ChangeItemNumberForm.ChangeItemNumberType.Edit))
          {
            DialogResult result = form.ShowDialog();

            // The wait cursor covers both the commit after OK and the deletion after cancel.
            using (CurrentCursorChanger cc = new CurrentCursorChanger(Cursors.WaitCursor))
            {
              if (result == DialogResult.OK)
              {
                // The dialog's output replaces the list, so ProcessItemDataChanged commits what
                // the form returned rather than the revisions from before the dialog.
                m_editableItemRevs = ItemRevisionExplorerObject.ToExplorer(form.ItemsToUpdate);
                ProcessItemDataChanged(context, itemDataMgr);
              }
              else
              {
                // Any result other than OK counts as cancel. Inside an edit form
                // GetItemRevisionsNeedDelete can return null, hence the check.
                List<ItemRevision> itemRevisionsNeedDelete = GetItemRevisionsNeedDelete(context);
                if (itemRevisionsNeedDelete != null)
                {
                  itemDataMgr.DeleteItemIterations(itemRevisionsNeedDelete, false);
                }
              }
            }
          }
          #endregion
        }
        catch (Exception ex)
        {
          List<ItemRevision> itemRevisionsNeedDelete = GetItemRevisionsNeedDelete(context);
          if(itemRevisionsNeedDelete != null)
          {
            itemDataMgr.DeleteItemIterations(itemRevisionsNeedDelete, false);
          }          
          ItemRestrictionUtility.HandleException(ex);
        }
      }
      catch (Exception ex)
      {
        ItemRestrictionUtility.HandleException(ex);
      }

      // This runs whatever the outcome, including cancel and handled errors, as long as the form
      // was in edit mode when the command started.
      if (context_form != null && mode == ComponentMode.EDIT_MODE)
      {
        EditFromDialogCommand command = new EditFromDialogCommand();
        command.EnterEditMode(context_form);
      }

    }
    #endregion
    #region OnUpdate
    public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
    {
      commandState.Visible = true;
      // When editing is not allowed from the current context, the command stays visible but
      // disabled.
      if (!EditAllowedFromCurrentContext(context))
      {
        commandState.Enabled = false;
        return;
      }

      // Disable the command if multiple w/the same masterId are selected
      bool enabled = EnableMultiItemRev(context.CurrentSelectionSet);

      // In read-only mode only the selection check applies; otherwise the command is also disabled
      // while IsAdvanceFindDuringEdit reports true.
      if (IsReadOnlyMode(context))
      {
        commandState.Enabled = enabled;
        return;
      }

      commandState.Enabled = enabled && !IsAdvanceFindDuringEdit(context);
    }
    #endregion

    #region Protected Methods
    /// <summary>
    /// True only when an edit form is open and its target revision is new. This decides whether the
    /// commit and the change-list update run.
    /// </summary>
    protected bool IsEditingNewItem(ExplorerCommandContext context)
    {
      EditCreateForm form = GetForm(context);
      if (form != null)
      {
        if ((form.ExplorerDataModel as ItemDataMgr).GetTargetItemRevision(true).IsNew) return true;
      }
      return false;
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Updates the change list and the edit dialog after the item numbers have changed.
    /// </summary>
    private void ProcessItemDataChanged(ExplorerCommandContext context, ItemDataMgr itemDataMgr)
    {
      List<ItemRevision> updatedItems = ItemRevisionExplorerObject.ToService(m_editableItemRevs);

      EditCreateForm form;
      // For an existing item, the numbers are committed right away. For a new item nothing is
      // committed here, and the revisions are only cached and shown in the form.
      if (!IsEditingNewItem(context))
      {
        // The commit result replaces the list, so the form code below caches and displays the
        // committed revisions.
        updatedItems = itemDataMgr.UpdateAndCommitItems(updatedItems);

        //Update the ChangeList
        EntityToExplorerObjectService converter = ((ApplicationClass)ExplorerApp.Instance).Services.Get<EntityToExplorerObjectService>();
        foreach (IEntity changedEntity in updatedItems)
        {
          IExplorerObject changedObject = converter.GetExplorerObject(changedEntity);
          // The committed entity is matched to its selection object by EntityMasterId, so the
          // change list records old and new for the same item.
          IExplorerObject originalObject = m_originalItemRevList.Find((ItemRevisionExplorerObject e) =>
            (e.ContainedObject as IEntity).EntityMasterId == changedEntity.EntityMasterId);
          context.ChangeList.OnUpdate(changedObject, originalObject, true);
        }
      }

      form = GetForm(context);
      if (form != null)
      {
        ItemDataMgr dataMgr = (form.ExplorerDataModel as ItemDataMgr);
        // If a master id matches, the form's target revision is swapped for its updated copy. For
        // example, renumbering A and B while the form shows B sets the displayed number to B's new
        // number.
        ItemRevision current = dataMgr.GetTargetItemRevision(true);
        bool matched = false;
        foreach (ItemRevision item in updatedItems)
        {
          if (current.MasterId == item.MasterId)
          {
            matched = true;
            current = item;
            break;
          }
        }

        updatedItems.ForEach((editedItem) => 
          {
            // Each updated revision is cached through the itemDataMgr passed in, not through the
            // form's own data model.
            itemDataMgr.AddItemRevisionToCache(editedItem); 
          });

        if (matched)
        {
          form.ItemPreviewTabControl.GeneralControl.SetDisplayNumber(current.ItemNumber);
        }

        // When the BOM tab is visible, it is told of the number change and its tree is rebuilt so
        // the rows show the new numbers.
        if (form.TabControl.VisibleControl is ItemRevBomControl)
        {
          ItemRevBomControl ui = form.TabControl.VisibleControl as ItemRevBomControl;
          BomUIMgr uiMgr = (BomUIMgr)ui.BomEditor;
          if (uiMgr != null && ui.Context != null)
          {
            uiMgr.FireItemNumberChangeEvent();
            uiMgr.GenerateTree(true);
          }
        }

        // mark call as processed
        if (!IsEditingNewItem(context)) form.TabControl.GeneralControl.IsDirty = false;
      }
    }

    /// <summary>
    /// Get the item revisions that need to be deleted when the change is cancelled.
    /// </summary>
    private List<ItemRevision> GetItemRevisionsNeedDelete(ExplorerCommandContext context)
    {
      // Outside the dialog only the revisions this command put into edit are deleted; ones that
      // were already reserved are kept.
      EditCreateForm context_form = GetForm(context);
      // Inside a form, a single newly edited revision gives null, so nothing is deleted. With
      // more, every one except the form's current iteration is returned; for example, three newly
      // edited with the form on the second yields the first and third.
      if (context_form == null)
      {
        // not in edit dlg
        return m_newlyEditedItems;
      }
      else
      {
        // The first one is NOT new and may not be checked out by this function to be edited, thus the preview iteration should NOT be deleted either
        if (m_newlyEditedItems.Count > 1)
        {
          ItemDataMgr dataMgr = (context_form.ExplorerDataModel as ItemDataMgr);
          ItemRevision current = dataMgr.GetTargetItemRevision(true);
          List<ItemRevision> itemRevisionsNeedDelete = new List<ItemRevision>();
          foreach (ItemRevision item in m_newlyEditedItems)
          {
            if (item.IterationID != current.IterationID)
            {
              itemRevisionsNeedDelete.Add(item);
            }
          }
          return itemRevisionsNeedDelete;
        }
      }
      return null;
    }

    /// <summary>
    /// Returns the editable item revisions; those not yet reserved are put into edit first.
    /// </summary>
    private List<ItemRevisionExplorerObject> GetEditableItemRevExplorerObjects(ItemDataMgr itemDataMgr, List<ItemRevisionExplorerObject> itemRevList)
    {
      // A null or empty list gives null, which OnExecute treats as nothing to do.
      if (itemRevList == null || itemRevList.Count < 1)
        return null;

      List<ItemRevisionExplorerObject> editableItemRevs = new List<ItemRevisionExplorerObject>();


      // determine which items need to be edited
      foreach (ItemRevisionExplorerObject uiObject in itemRevList)
      {
        // Reserved revisions are used as they are; the others are collected so they can be put
        // into edit in one call.
        if (itemDataMgr.IsReserved(uiObject.ItemRevision))
        {
          editableItemRevs.Add(uiObject);
        }
        else
        {
          m_newlyEditedItems.Add(uiObject.ItemRevision);
        }
      }

      // if we found some items to edit, do it
      if (m_newlyEditedItems.Count > 0)
      {
        List<ItemRevision> updatedItems = itemDataMgr.EditItemRevisions(m_newlyEditedItems);

        // EditItemRevisions returns the edited copies. Storing them here makes cleanup delete
        // those iterations rather than the originals.
        m_newlyEditedItems = updatedItems;

        // convert back and add to object list
        editableItemRevs.AddRange(ItemRevisionExplorerObject.ToExplorer(updatedItems));
      }

      return editableItemRevs;

    }

    #endregion

  }
}
