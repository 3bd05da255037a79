/*
 * Runs the create-change-order flow. OnExecute asks the ChangeOrderMgr singleton to pre-create an
 * order, opens a CODetailForm in new mode, and hooks the form's save and cancelled-activity events
 * to Save and CancelActivity. The first successful Save adds the order on the server and sets
 * m_alreadySaved; later Saves send only the differences against the baseline that SetOriginProps
 * records after each save. After a save the order is normally edited again to hold its lock. When
 * the dialog closes, OnExecute deletes an unsaved order, or else releases the lock and pushes the
 * result into the explorer's change list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Autodesk.DataManagement.Client.Framework.Library;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Currency;

using Connectivity.Application.VaultBase;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Item;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.ChangeOrder;
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Document;
using Connectivity.Services.Item;
using PropertyDefinition = Connectivity.Request.Foundation.Currency.PropertyDefinition;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Command that creates a new change order through a modal dialog, associated with
    /// ChangeOrderExplorerObject. Its fields carry state between OnExecute and the form's event
    /// handlers for one run of the dialog.
    /// </summary>
    [AssociatedObjectType(Type = typeof(ChangeOrderExplorerObject))]
    public class CreateCOCommand : ExplorerCommand
    {
        #region Fields
        /// <summary>
        /// Operation code handed to CORestrictionUtility.HandleException when a save or a re-edit
        /// fails.
        /// </summary>
        private const long EditCOOperation = 5;
        /// <summary>
        /// Restriction code Save looks for in a failed call; when it is present, the number the
        /// user typed is rolled back to m_originalCOnumber.
        /// </summary>
        private const int NumberChangedRestrictionCode = 3007;

        /// <summary>
        /// Order that Save last worked on, replaced by the server's copy after each add, update or
        /// edit. It stays null until the first Save call, which the catch in OnExecute relies on.
        /// </summary>
        private Connectivity.Services.ChangeOrder.ChangeOrder m_changeOrder;
        private ChangeOrderMgr m_CODataMgr;
        /// <summary>
        /// Attached file master ids as of the last save; baseline for the attach/detach differences
        /// sent by later updates.
        /// </summary>
        private List<long> m_originAttachFileMasterIds;
        /// <summary>
        /// Associated file master ids as of the last save, diffed the same way.
        /// </summary>
        private List<long> m_originFileMasterIds;
        /// <summary>
        /// User-defined property items as of the last save, passed to COChangeParser.GetUpdateProps
        /// as the baseline.
        /// </summary>
        private List<PropertyItem> m_originProps;
        /// <summary>
        /// Associated item master ids as of the last save, diffed against the records tab's current
        /// items.
        /// </summary>
        private List<long> m_originItemMasterIds;
        /// <summary>
        /// True once AddChangeOrder succeeded. It switches Save from the add path to the update
        /// path and, when the dialog closes, decides between deleting the order and releasing its
        /// lock.
        /// </summary>
        private bool m_alreadySaved = false;
        /// <summary>
        /// Dialog for the current run; Save and CancelActivity read and change it while ShowDialog
        /// is blocking.
        /// </summary>
        private CODetailForm m_form;
        /// <summary>
        /// Last number known to be on the server, starting with the pre-created number; a save that
        /// fails with NumberChangedRestrictionCode restores it.
        /// </summary>
        private string m_originalCOnumber = string.Empty;
        /// <summary>
        /// Set when Save closes the form because the edit lock could not be taken again; OnExecute
        /// then skips releasing a lock it does not hold.
        /// </summary>
        private bool m_formCloseCausedByNoAccess = false;
        #endregion

        public CreateCOCommand()
        {
        }

        /// <summary>
        /// Pre-creates the order, lets the form drive saves, and on close either deletes the order
        /// or finalizes it. Errors are reported by numeric error code where one can be parsed.
        /// </summary>
        public override void OnExecute(ExplorerCommandContext context)
        {
            PerformanceLoggingUtil.LogPerformanceMessage("CreateCOCommand_OnExecute_Start");
            try
            {
                // Clears any state left by an earlier run of this command object before a new
                // dialog starts.
                m_alreadySaved = false;
                m_formCloseCausedByNoAccess = false;
                m_changeOrder = null;
                m_CODataMgr = GetCODataMgr();
                // Without a manager there is nothing to work with; the bare exception goes to the
                // catch below and is shown through ShowError.
                if (m_CODataMgr == null) throw new Exception();

                // A null result ends the command silently, with no form shown.
                Connectivity.Services.ChangeOrder.ChangeOrder NewChangeOrder = m_CODataMgr.PreCreateChangeOrder();

                if (NewChangeOrder == null) return;
                // Definitions for COMaster are reloaded before the form reads them; a missing
                // provider is skipped.
                PropertyProvider pp = ExplorerApp.PropertyManager.GetProviderCache(typeof(COMaster));
                if (pp != null)
                    pp.ReloadDefinitions();

                // Keeps the pre-created number so that a rejected number change in Save can be
                // reverted to it.
                m_originalCOnumber = NewChangeOrder.Number;
                m_form = new CODetailForm();
                m_form.ExplorerDataModel = m_CODataMgr;
                m_form.Mode = ComponentMode.NEW_MODE;
                // InitializeChangeOrder is the subclass hook; returning false ends the command
                // before the form is shown.
                bool doInitialize = InitializeChangeOrder(NewChangeOrder, context.CurrentSelectionSet);
                if (!doInitialize) return;
                m_form.SetChangeOrder(NewChangeOrder);
                m_form.OnSaveClick += Save;
                m_form.OnCancelledActivity += CancelActivity;
                // Blocks until the form closes; Save and CancelActivity run during this call
                // through the two event subscriptions.
                m_form.ShowDialog();
                // The form may hold a newer order object than the one passed in, so the result is
                // read back from it.
                NewChangeOrder = m_form.ChangeOrder;
                if (!m_alreadySaved)
                {
                    // make cancel = undo create
                    m_CODataMgr.DeleteChangeOrder(NewChangeOrder);
                }
                else
                {
                    //After form closed, there is still activity inprogress on new created CO.
                    //We should update the CO because we need to get the correct token.
                    if(m_form.ActivityInProcess)
                        NewChangeOrder = m_CODataMgr.GetChangeOrderById(NewChangeOrder.Id, true);
                    
                    // update context
                    UpdateContext(context, NewChangeOrder);

                    //Release lock if no activity is still in process,
                    //and the form was not closed because of missing access
                    if (!m_form.ActivityInProcess && !m_formCloseCausedByNoAccess)
                    {
                        // Releases the lock that Save took with EditChangeOrder after its last
                        // save, then reads the order again so NewChangeOrder reflects the unlocked
                        // state.
                        m_CODataMgr.UndoEditChangeOrder(NewChangeOrder.Id);
                        NewChangeOrder = m_CODataMgr.GetChangeOrderById(NewChangeOrder.Id, true);
                    }
                }
                m_form.Dispose();
            }
            catch (Exception exception)
            {
                // m_changeOrder is set only by Save, so this deletes what Save last worked on unless
                // it was already saved. A failure before the dialog opened deletes nothing.
                if (m_changeOrder != null && m_CODataMgr != null && !m_alreadySaved)
                {
                    m_CODataMgr.DeleteChangeOrder(m_changeOrder);
                }

                // Only error codes that parse as non-negative integers reach the specific
                // branches. For example, "1640" gets the numbering-scheme message, while a code
                // such as "12a" or "-1" falls through to the generic display.
                bool isValidNoNumber = IsValidNumber(ExceptionParser.GetErrorCode(exception).Trim());
                if (isValidNoNumber)
                {
                    int error = Convert.ToInt32(ExceptionParser.GetErrorCode(exception).Trim());
                    // Code 1640 is reported with the numbering-scheme failure text under the
                    // generic create-failed heading.
                    if (error == 1640)
                    {
                        string errorExceptionMessage = Resource.IDS_NUMBERINGSCHEME_CREATIONFAILED;
                        string errorMessage = Resource.IDS_CHANGEORDER_CREATE_FAILED;
                        Library.ShowError(errorMessage, errorExceptionMessage);
                    }
                    // 180, can not attach file because file is unavailable
                    else if (error == 180)
                    {
                        Library.ShowError(Resource.IDS_CO_ATTACH_FILE_ERROR_FILE_NOT_AVAILABLE, Resource.IDS_CO_ATTACH_FILE_ERROR);
                    }
                    else
                        Library.ShowError(exception, null);
                }
                else
                    Library.ShowError(exception, null);
            }            
        }

        /// <summary>
        /// Refreshes the explorer after a saved order is kept. The order is added to the change
        /// list only when the current view is the change order master control. Its associated item
        /// master ids are then rebuilt from its item iterations, each revision is sent as an
        /// update, and finally the associated files are refreshed.
        /// </summary>
        private void UpdateContext(ExplorerCommandContext context, Connectivity.Services.ChangeOrder.ChangeOrder changeOrder)
        {
            // A null order leaves the context untouched.
            if (changeOrder == null)
            {
                return;
            }

            IExplorerDataProvider dataProvider = ExplorerApp.Application.ExplorerForm.ViewControl as IExplorerDataProvider;

            if (dataProvider is COMasterControl)
            {
                context.ChangeList.OnAddition(new ChangeOrderExplorerObject(changeOrder), null);
            }

            // Cleared so the list is rebuilt purely from the current iterations. For example, two
            // iterations of item master 7 yield a single 7, while OnUpdate still runs once for
            // each revision.
            changeOrder.AssociatedItemMasterIds.Clear();
            if (changeOrder.ItemIterationIds != null && changeOrder.ItemIterationIds.Count > 0)
            {
                // A failure while fetching revisions is ignored, leaving the item list empty or
                // partial; the file refresh below still runs.
                try
                {
                    List<ItemRevision> associatedItemRevisions = ItemServices.Instance
                        .GetItemRevisionsByItemIterationIds(ConnectionManager.Instance.Connection, changeOrder.ItemIterationIds);
                    if (associatedItemRevisions != null)
                    {
                        foreach (var itemRevision in associatedItemRevisions)
                        {
                            if (!changeOrder.AssociatedItemMasterIds.Contains(itemRevision.MasterID))
                                changeOrder.AssociatedItemMasterIds.Add(itemRevision.MasterID);

                            context.ChangeList.OnUpdate(new ItemRevisionExplorerObject(itemRevision), true);
                        }
                    }
                }
                catch
                {
                }
            }

            // Files are refreshed whether or not any items were found.
            COAssociatedRecordUtils.UpdateFileInContext(context, changeOrder.AssociatedFileMasterIds);
        }

        /// <summary>
        /// Hook for subclasses to prefill the new order from the selection before the form shows
        /// it; this base version accepts every case. Returning false makes OnExecute return without
        /// showing the form.
        /// </summary>
        protected virtual bool InitializeChangeOrder(Connectivity.Services.ChangeOrder.ChangeOrder m_changeOrder, ExplorerSelectionSet selectionSet)
        {
            return true;
        }

        /// <summary>
        /// Records the baseline that the next update is diffed against. It needs m_changeOrder and
        /// m_form set, and Save and CancelActivity call it only after the order has been reloaded.
        /// </summary>
        private void SetOriginProps()
        {
            if (m_changeOrder.AttachedFileVersionIds != null && m_changeOrder.AttachedFileVersionIds.Count > 0)
            {
                // Resolves each attached version to its file master so the attached master list
                // covers every attached version; masters already present are skipped.
                List<FileVersion> fileVersions = Connectivity.Services.Document.DocServices.Instance.GetFileVersionsByIDs(ConnectionManager.Instance.Connection, m_changeOrder.AttachedFileVersionIds.ToArray());
                foreach (FileVersion file_version in fileVersions)
                {
                    if (!m_changeOrder.AttachedFileMasterIds.Contains(file_version.File.MasterId))
                    {
                        m_changeOrder.AttachedFileMasterIds.Add(file_version.File.MasterId);
                    }
                }
            }

            // Copies are taken so that later edits to the order's lists do not move the baseline.
            m_originAttachFileMasterIds = new List<long>(m_changeOrder.AttachedFileMasterIds);
            // Pulls the control's current values into its property items before they are captured.
            m_form.TabControl.GeneralControl.UpdateUserDefinedProperties();
            m_originProps = new List<PropertyItem>();
            if (m_form.TabControl.GeneralControl.UDPControl.PropertyItems != null)
            {
                System.Collections.IList propertyItems = m_form.TabControl.GeneralControl.UDPControl.PropertyItems;
                foreach (PropertyItem property in propertyItems)
                {
                    m_originProps.Add(property);
                }
            }
            else
            {
                m_originProps = new List<PropertyItem>();
            }
            // Item and associated-file baselines are copied the same way.
            m_originItemMasterIds = new List<long>(m_changeOrder.AssociatedItemMasterIds);
            m_originFileMasterIds = new List<long>(m_changeOrder.AssociatedFileMasterIds);
        }

        /// <summary>
        /// Handler for the form's save event. The first successful call adds the order with full
        /// lists; later calls update it with differences from the SetOriginProps baseline. After
        /// success the order is normally re-edited, reloaded, the form is switched to edit mode and
        /// a new baseline is taken. It returns false for an empty number, lost edit access, or any
        /// failure caught below.
        /// </summary>
        private bool Save()
        {
            PerformanceLoggingUtil.LogPerformanceMessage("CreateCOCommand_Save_Start");
            m_changeOrder = m_form.ChangeOrder;
            // A null or whitespace-only number is rejected before any server call; for example "
            // " trims to empty and shows the error.
            if (m_changeOrder.Number == null || m_changeOrder.Number.Trim() == String.Empty)
            {
                Library.ShowError(Resource.CreateCO_EmptyNumberError, ExplorerApp.Application.Title);
                return false;
            }
            try
            {
                if (m_alreadySaved)
                {
                    //If there is inprogress activity
                    if (m_form.ActivityInProcess)
                    {
                        // With an activity in process and no unsaved changes, the lock is released
                        // and nothing is sent.
                        if (!m_form.TabControl.IsDirty())
                        {
                            GetCODataMgr().UndoEditChangeOrder(m_changeOrder.Id);
                            return true;
                        }
                        // Yes falls through to a normal update, No releases the lock without
                        // saving, and Cancel flags the form so it stays open.
                        DialogResult res = Library.ShowWarning(Resource.IDS_DATA_LOSS_MESSAGE, ExplorerApp.Application.Title, ButtonConfiguration.YesNoCancel);
                        //Undo Activity
                        if (res == DialogResult.No)
                        {
                            GetCODataMgr().UndoEditChangeOrder(m_changeOrder.Id);
                            return true;
                        }
                        //Cancel close, stay on form
                        else if (res == DialogResult.Cancel)
                        {
                            m_form.ActivityCancelled = true;
                            return true;
                        }
                    }

                    // The item list is rebuilt from the records tab, so removals made on the form
                    // are reflected before diffing.
                    List<ItemRevision> itemRevisions = m_form.TabControl.RecordsTabControl.ItemRevList;
                    List<long> itemIds = new List<long>(itemRevisions.Count);
                    foreach (ItemRevision itemRevision in itemRevisions)
                    {
                        itemIds.Add(itemRevision.MasterID);
                    }
                    m_changeOrder.AssociatedItemMasterIds = itemIds;
                    List<PropertyItem> updatedProps;
                    List<long> removedProps;

                    m_form.TabControl.GeneralControl.UpdateUserDefinedProperties();
                    bool isDirty = m_form.TabControl.GeneralControl.UDPControl.IsDirty;
                    // Works out the changed and removed properties relative to m_originProps,
                    // taking the control's dirty flag into account.
                    COChangeParser.GetUpdateProps(m_originProps, m_changeOrder.PropertyItems, isDirty, out updatedProps, out removedProps);

                    List<long> updatedItemIds;
                    List<long> removedItemIds;
                    // Same diff for item master ids against the last saved baseline.
                    COChangeParser.GetUpdateIds(m_originItemMasterIds, m_changeOrder.AssociatedItemMasterIds, out updatedItemIds, out removedItemIds);

                    // Attached files are rebuilt from the files tab only when it is dirty;
                    // otherwise the current lists are diffed as they are.
                    if (m_form.TabControl.FilesControl.IsDirty())
                    {
                        List<FileVersionAndPin> selectedFileVersions = m_form.TabControl.ManuallyAttachedFiles;
                        // update the fileVersions
                        if (m_changeOrder.AttachedFileVersionIds.Count > 0)
                        {
                            // Both lists are cleared together so the version and master lists are
                            // rebuilt from the same selection.
                            m_changeOrder.AttachedFileVersionIds.Clear();
                            m_changeOrder.AttachedFileMasterIds.Clear();
                        }
                        for (int i = 0; i < selectedFileVersions.Count; i++)
                        {
                            FileVersionAndPin selectedFileVersion = selectedFileVersions[i];
                            if (selectedFileVersion != null)
                            {
                                // Each selected version adds its id, while masters are
                                // deduplicated; two versions of one file give two version ids and
                                // one master id.
                                m_changeOrder.AttachedFileVersionIds.Add(selectedFileVersion.File.Id);
                                if (!m_changeOrder.AttachedFileMasterIds.Contains(selectedFileVersion.File.MasterId))
                                {
                                    m_changeOrder.AttachedFileMasterIds.Add(selectedFileVersion.File.MasterId);
                                }
                            }
                        }
                    }
                    List<long> updatedAttacheFileIds;
                    List<long> removedAttachFileIds;
                    COChangeParser.GetUpdateIds(m_originAttachFileMasterIds, m_changeOrder.AttachedFileMasterIds, out updatedAttacheFileIds, out removedAttachFileIds);

                    List<long> updatedFileIds;
                    List<long> removedFileIds;
                    COChangeParser.GetUpdateIds(m_originFileMasterIds, m_changeOrder.AssociatedFileMasterIds, out updatedFileIds, out removedFileIds);

                    #region item related properties
                    // Keys have the form "<item master id> <property system name>", for example
                    // "42 Name" for item 42. In this update path only pairs found in the hash
                    // produce an entry, unlike the add path below.
                    Dictionary<string, object> ItemUDPHash = m_form.TabControl.GetItemRelatedUDPHash();
                    List<PropertyDefinition> propertyList = COServices.Instance.GetChangeOrderItemPropertyDefinitions(ConnectionManager.Instance.Connection);
                    List<AssociationPropertyItem> udps = new List<AssociationPropertyItem>();
                    foreach (PropertyDefinition propertyDefinition in propertyList)
                    {
                        foreach (long id in m_changeOrder.AssociatedItemMasterIds)
                        {
                            string propertyName = id.ToString() + " " + propertyDefinition.SystemName;
                            object udp = propertyDefinition.DefaultValue;
                            if (ItemUDPHash.ContainsKey(propertyName))
                            {
                                udp = ItemUDPHash[propertyName];
                                udps.Add(new AssociationPropertyItem(m_changeOrder.Id, id, propertyDefinition.Id, propertyDefinition.DataType, udp));
                            }
                        }
                    }
                    #endregion

                    // user is allowed to change routing template when state doesn't change, 
                    // therefore, check this big guy out, in order to refresh the SM grid
                    bool isDirtyTemplate = m_form.TabControl.RoutingControl.IsDirty();

                    // Sends only the differences together with the message board state and emails
                    // and the routing reassignment maps; the returned order replaces the local
                    // copy.
                    m_changeOrder = m_CODataMgr.UpdateChangeOrder(
                             m_changeOrder.Id,
                             m_changeOrder.Number,
                             m_changeOrder.Title,
                             m_changeOrder.Description,
                             m_changeOrder.ApprovalDeadline,
                             updatedItemIds, removedItemIds,
                             updatedAttacheFileIds, removedAttachFileIds,
                             updatedFileIds, removedFileIds,
                             updatedProps, removedProps,
                             udps,
                             new List<long>(),
                             // powering up message board
                             m_changeOrder.MsgBoard(ConnectionManager.Instance.Connection).NewAddServerState,
                             new List<MessageEmail>(m_changeOrder.MsgBoard(ConnectionManager.Instance.Connection).MessageEmails),
                             // passing re-assignment parameters
                             m_form.TabControl.RoutingControl.RoutingID,
                             m_form.TabControl.RoutingControl.AddMemberMap,
                             m_form.TabControl.RoutingControl.DeleteMemberMap
                             );

                    //Set Has save to CO
                    m_form.TabControl.COHasSaved();

                    //clear mssage email after save
                    m_changeOrder.MsgBoard(ConnectionManager.Instance.Connection).ClearMessageEmails();

                    // The returned order gets back the item ids that were sent and the property
                    // baseline captured before this save.
                    m_changeOrder.AssociatedItemMasterIds = itemIds;
                    m_changeOrder.PropertyItems = m_originProps;
                    // The number just saved becomes the rollback value for later failed number
                    // changes.
                    m_originalCOnumber = m_changeOrder.Number;

                    //Edit Again, Edit to acquire lock, make sure every control can make change
                    if (!m_form.ActivityInProcess)
                    {
                        try
                        {
                            // Re-edits the order to take the lock again so the form can keep
                            // changing it. Error 303 means the save went through but edit access
                            // is gone; other service errors are rethrown to the outer catch.
                            m_changeOrder = GetCODataMgr().EditChangeOrder(m_changeOrder.Id);
                        }
                        catch (VaultServiceErrorException av)
                        {
                            if (av.ErrorCode == 303)
                            {
                                Library.ShowMessage(Resource.SaveSuccessNoEditAccess, Resource.EditECO, ButtonConfiguration.OK);
                                m_formCloseCausedByNoAccess = true;
                                // The form is closed from inside its own save handler, and the
                                // flag stops OnExecute from releasing a lock that is not held.
                                m_form.Close();
                                return false;
                            }
                            else
                                throw;
                        }
                        if (m_changeOrder != null)
                        {
                            // EditChangeOrder may return a partial object, so the full order is
                            // read by id.
                            m_changeOrder = m_CODataMgr.GetChangeOrderById(m_changeOrder.Id, true);
                        }
                        
                        //Make sure the property has right definition
                        PropertyProvider pp = ExplorerApp.PropertyManager.GetProviderCache(typeof(ChangeOrderExplorerObject));
                        // Property definitions are reloaded before the review status is computed
                        // for the reloaded order.
                        pp.ReloadDefinitions();
                        ChangeOrderObjectType changeOrderType = (ChangeOrderObjectType)ExplorerApp.Application.ExplorerTypeManager[typeof(ChangeOrderExplorerObject)];
                        changeOrderType.UpdateReviewStatus(m_changeOrder);


                        m_form.Mode = ComponentMode.EDIT_MODE;
                        m_form.ChangeOrder = m_changeOrder;

                        if (isDirtyTemplate)
                        {
                            // Routing members are reloaded only when the routing template changed
                            // in this save.
                            m_form.TabControl.RoutingControl.AllMembers = GetCODataMgr().GetRoutingMembersByChangeOrderId(m_changeOrder.Id);
                        }

                        // The just-saved state becomes the baseline for the next update.
                        SetOriginProps();
                    }
                }
                else
                {
                    // First save: everything on the form is sent in full through AddChangeOrder.
                    List<ItemRevision> itemRevisions = m_form.TabControl.RecordsTabControl.ItemRevList;
                    List<long> itemIds = new List<long>(itemRevisions.Count);

                    foreach (ItemRevision itemRevision in itemRevisions)
                    {
                        itemIds.Add(itemRevision.MasterID);
                    }
                    m_changeOrder.AssociatedItemMasterIds = itemIds;

                    long routingID = m_form.TabControl.RoutingControl.RoutingID;
                    // -1 means no routing was chosen on the form, so the manager's default routing
                    // is used.
                    if (routingID == -1)
                    {
                        routingID = m_CODataMgr.GetDefaultRoutingId();
                    }

                    // Local alias for the form's tab control; despite its prefix it is not a
                    // field.
                    COPreviewTabControl m_tabControl = m_form.TabControl;
          
                    List<FileVersionAndPin> selectedFileVersions = m_tabControl.ManuallyAttachedFiles;
                    if (m_changeOrder.AttachedFileVersionIds.Count > 0)
                    {
                        m_changeOrder.AttachedFileVersionIds.Clear();
                        m_changeOrder.AttachedFileMasterIds.Clear();
                    }
                    for (int i = 0; i < selectedFileVersions.Count; i++)
                    {
                        FileVersionAndPin selectedFileVersion = selectedFileVersions[i];
                        if (selectedFileVersion != null)
                        {
                            m_changeOrder.AttachedFileVersionIds.Add(selectedFileVersion.File.MasterId);
                            if (!m_changeOrder.AttachedFileMasterIds.Contains(selectedFileVersion.File.MasterId))
                            {
                                m_changeOrder.AttachedFileMasterIds.Add(selectedFileVersion.File.MasterId);
                            }
                        }
                    }

                    #region item related properties
                    // Pulls the latest user-defined property values into the order before they are
                    // sent.
                    m_form.TabControl.GeneralControl.UpdateUserDefinedProperties();

                    List<PropertyDefinition> propertyList = COServices.Instance.GetChangeOrderItemPropertyDefinitions(ConnectionManager.Instance.Connection);
                    List<AssociationPropertyItem> udps = new List<AssociationPropertyItem>();

                    Dictionary<string, object> ItemUDPHash = m_tabControl.GetItemRelatedUDPHash();
                    foreach (PropertyDefinition propertyDefinition in propertyList)
                    {
                        foreach (long id in m_changeOrder.AssociatedItemMasterIds)
                        {
                            string propertyName = id.ToString() + " " + propertyDefinition.SystemName;
                            object udp = propertyDefinition.DefaultValue;

                            // Every pair of associated item and definition gets an entry here,
                            // falling back to the definition's default. For example, 2 items and 3
                            // definitions give 6 entries.
                            if (ItemUDPHash.ContainsKey(propertyName))
                            {
                                udp = ItemUDPHash[propertyName];
                                udps.Add(new AssociationPropertyItem(m_changeOrder.Id, id, propertyDefinition.Id, propertyDefinition.DataType, udp));
                            }
                            else
                            {
                                udps.Add(new AssociationPropertyItem(m_changeOrder.Id, id, propertyDefinition.Id, propertyDefinition.DataType, propertyDefinition.DefaultValue));
                            }
                        }
                    }
                    #endregion


                    // Creates the order on the server with full lists rather than differences; the
                    // result replaces the local copy.
                    m_changeOrder = m_CODataMgr.AddChangeOrder(
                            routingID,
                            m_changeOrder.Number,
                            m_changeOrder.Title,
                            m_changeOrder.Description,
                            m_changeOrder.ApprovalDeadline,
                            m_changeOrder.AssociatedItemMasterIds,
                            m_changeOrder.AttachedFileMasterIds,
                            m_changeOrder.AssociatedFileMasterIds,
                            m_changeOrder.PropertyItems,
                            udps,
                            // powering up message board
                            m_changeOrder.MsgBoard(ConnectionManager.Instance.Connection).NewAddServerState,
                            new List<MessageEmail>(m_changeOrder.MsgBoard(ConnectionManager.Instance.Connection).MessageEmails));

                    // Set right after the add so that closing the dialog from here on keeps the
                    // order instead of deleting it, and the next Save takes the update path even
                    // if the steps below fail.
                    m_alreadySaved = true;
                    m_form.TabControl.COHasSaved();

                    // Since we saved it already, we don't want to save items again.
                    m_changeOrder.AssociatedItemMasterIds = itemIds;
                    // Emails already sent with the add are cleared so a later save does not send
                    // them again.
                    m_changeOrder.MsgBoard(ConnectionManager.Instance.Connection).ClearMessageEmails();
                    m_originalCOnumber = m_changeOrder.Number;
                    try
                    {
                        // Takes the edit lock on the new order and reloads it in full.
                        m_changeOrder = m_CODataMgr.EditChangeOrder(m_changeOrder.Id);
                        if (m_changeOrder != null)
                        {
                            m_changeOrder = m_CODataMgr.GetChangeOrderById(m_changeOrder.Id, true);
                        }
                    }
                    catch (Autodesk.Connectivity.Extensibility.Framework.ExtensionException av)
                    {
                        // An extension failure while locking is passed to the restriction handler;
                        // the form then closes with the no-access flag set, leaving the saved
                        // order in place.
                        CORestrictionUtility.HandleException(av, EditCOOperation);
                        m_formCloseCausedByNoAccess = true;
                        m_form.Close();
                        return false;
                    }
                    //Make sure the property has right definition
                    PropertyProvider pp = ExplorerApp.PropertyManager.GetProviderCache(typeof(ChangeOrderExplorerObject));
                    pp.ReloadDefinitions();
                    ChangeOrderObjectType changeOrderType = (ChangeOrderObjectType)ExplorerApp.Application.ExplorerTypeManager[typeof(ChangeOrderExplorerObject)];
                    changeOrderType.UpdateReviewStatus(m_changeOrder);
                    
                    m_form.Mode = ComponentMode.EDIT_MODE;
                    m_form.ChangeOrder = m_changeOrder;
                    // After the first save the routing members are always loaded, since the server
                    // assigned them from the chosen routing.
                    m_form.TabControl.RoutingControl.AllMembers = m_CODataMgr.GetRoutingMembersByChangeOrderId(m_changeOrder.Id);
                    // The newly created state becomes the baseline for later updates.
                    SetOriginProps();
                }
                PerformanceLoggingUtil.LogPerformanceMessage("CreateCOCommand_Save_Finished");

                return true;
            }
            catch (Exception e)
            {
                // Restrictions in the failure are reported first; the loop then checks whether one
                // of them is the number-changed code.
                CORestrictionUtility.HandleException(e, EditCOOperation);
                //Check if the issue is because the number has been changed, recover number
                bool isNumberWarning = false;
                System.Collections.Generic.IList<ExceptionRestriction> errorRestrictions = ExceptionParser.GetRestrictions(e);
                foreach (ExceptionRestriction error in errorRestrictions)
                {
                    if ((int)error.RestrictionCode == NumberChangedRestrictionCode)
                    {
                        isNumberWarning = true;
                        break;
                    }
                }
                if (isNumberWarning)
                {
                    // Reverts the number on the order and the form's general tab. For example, if
                    // the saved number is "CO-10" and the user typed "CO-11", the tab shows
                    // "CO-10" again.
                    m_changeOrder.Number = m_originalCOnumber;
                    m_form.ChangeOrder = m_changeOrder;
                    m_form.TabControl.GeneralControl.Populate();
                }
                return false;
            }
        }

        /// <summary>
        /// Handler for the form's cancelled-activity event. It clears both activity flags, takes
        /// the edit lock again, reloads the order, refreshes its review status, switches the form
        /// to edit mode and retakes the baseline. It dereferences m_changeOrder, so it relies on an
        /// earlier Save having set it.
        /// </summary>
        private void CancelActivity()
        {
            m_form.ActivityInProcess = false;
            m_form.ActivityCancelled = false;

            m_changeOrder = GetCODataMgr().EditChangeOrder(m_changeOrder.Id);
            if (m_changeOrder != null)
            {
                m_changeOrder = GetCODataMgr().GetChangeOrderById(m_changeOrder.Id, true);
            }
            //Make sure the property has right definition
            PropertyProvider pp = ExplorerApp.PropertyManager.GetProviderCache(typeof(ChangeOrderExplorerObject));
            pp.ReloadDefinitions();
            ChangeOrderObjectType changeOrderType = (ChangeOrderObjectType)ExplorerApp.Application.ExplorerTypeManager[typeof(ChangeOrderExplorerObject)];
            changeOrderType.UpdateReviewStatus(m_changeOrder);
   

            m_form.Mode = ComponentMode.EDIT_MODE;
            m_form.ChangeOrder = m_changeOrder;
            SetOriginProps();
        }

        /// <summary>
        /// Starts disabled and stays disabled when a navigation selection exists without a single
        /// COMaster; otherwise, including when there is no navigation selection, the command is
        /// enabled and visible. Any exception leaves the state as it was at that point.
        /// </summary>
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            commandState.Enabled = false;
            try
            {
                if (context.NavSelectionSet != null)
                {
                    if (context.NavSelectionSet.GetSingleSelection(typeof(COMaster)) == null)
                        return;
                }
                commandState.Enabled = true;
                commandState.Visible = true;

                ExplorerSelectionSet selectionSet = context.CurrentSelectionSet;
                if (selectionSet != null)
                {
                    if (selectionSet.GetSingleSelection(typeof(COMaster)) != null
                        || selectionSet.GetSingleSelection(typeof(ChangeOrderExplorerObject)) != null
                        || (selectionSet as ExplorerSelectionContainer)?.DefaultType == typeof(ChangeOrderExplorerObject)
                        || (selectionSet.Objects.Count>1&&selectionSet.Objects[0].GetType() == typeof(ChangeOrderExplorerObject))
                        )
                    {
                        commandState.Enabled = true;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Every call returns the ChangeOrderMgr singleton.
        /// </summary>
        private ChangeOrderMgr GetCODataMgr()
        {
            return ChangeOrderMgr.Instance;
        }

        /// <summary>
        /// True only for text that parses as a non-negative Int64. For example, "1640" gives true,
        /// while "-5" and "12a" give false.
        /// </summary>
        private bool IsValidNumber(string exMessage)
        {
            Int64 exNum = -1;
            try
            {
                exNum = Convert.ToInt64(exMessage);
            }
            catch
            {
                return false;
            }
            if (exNum < 0)
            {
                return false;
            }
            return true;
        }
    }
}
