/*
 * Runs the explorer command that opens one change order for editing in a modal CODetailForm and
 * writes the user's changes back through the ChangeOrderMgr singleton. OnExecute puts the change
 * order into edit with EditChangeOrder, reloads it, and has SetOriginProps snapshot its
 * attachments, properties, items and files. It then shows the form, whose save and
 * cancelled-activity events call Save and CancelActivity while the dialog is open. Save hands each
 * snapshot and the matching current list to COChangeParser and sends the resulting add and delete
 * lists to UpdateChangeOrder; it then usually re-enters edit and retakes the snapshots. After the
 * dialog closes, OnExecute publishes the result to the explorer and undoes the edit.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Vault;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Library;
using System.Collections.Generic;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Request.Foundation;
using Connectivity.Application.VaultBase;
using Connectivity.Request.Document;
using Connectivity.Services.Document;
using Connectivity.Services.ChangeOrder;
using Autodesk.Connectivity.WebServices;
using Connectivity.Explorer.Foundation;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.Item;
using Autodesk.Connectivity.Extensibility.Framework;
using Connectivity.Explorer.Document;
using PropertyDefinition = Connectivity.Request.Foundation.Currency.PropertyDefinition;


namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// The command targets change order objects, and custom entity objects in the preview view
    /// only; OnExecute and OnUpdate act only on objects that cast to ChangeOrderExplorerObject.
    /// </summary>
    [AssociatedObjectType(Type = typeof(ChangeOrderExplorerObject))]
    [AssociatedObjectType(Type = typeof(CustomEntityExplorerObject), AppliesToPreviewViewOnly = true)]
    public class EditCOCommand : ExplorerCommand
    {
        /// <summary>
        /// Checked against both the exception message and the parsed error code, so this attachment
        /// error is recognized in either form.
        /// </summary>
        private const string CO_ATTACHMENT_NOTAVAILABLE_ERRORCODE = "180";

        private Connectivity.Services.ChangeOrder.Workflow m_wf;

        /// <summary>
        /// Working copy of the change order. Each EditChangeOrder and GetChangeOrderById reload
        /// replaces it, and so does the result of UpdateChangeOrder. Save also changes its lists to
        /// match the form.
        /// </summary>
        private Connectivity.Services.ChangeOrder.ChangeOrder m_changeOrder;
        /// <summary>
        /// Number as last loaded or saved; a save that fails with a missing-default-property
        /// restriction writes it back so the edited number is dropped.
        /// </summary>
        private string m_originalCOnumber = string.Empty;
        /// <summary>
        /// Snapshots taken by SetOriginProps; Save compares the current lists with these, so they
        /// have to be retaken after each save that keeps the session open.
        /// </summary>
        private List<long> m_originAttachFileMasterIds;
        private List<long> m_originFileMasterIds;
        private List<PropertyItem> m_originProps;
        private List<long> m_originItemMasterIds;
        private CODetailForm m_form;
        /// <summary>
        /// Set by Save once UpdateChangeOrder returns; after the dialog closes, OnExecute uses it
        /// to choose between publishing the saved object and only refreshing the file view.
        /// </summary>
        private bool m_hasSaved = false;
        /// <summary>
        /// Set when Save closes the form because the re-edit after saving was refused; it makes
        /// OnExecute skip UndoEditChangeOrder.
        /// </summary>
        private bool m_formCloseCausedByNoAccess = false;

        /// <summary>
        /// Object given to the constructor; when it is null, OnExecute falls back to the current
        /// selection.
        /// </summary>
        private ChangeOrderExplorerObject m_coEo=null;

        public EditCOCommand()
        {
           
        }

        public EditCOCommand(ChangeOrderExplorerObject coEo)
        {
            this.m_coEo = coEo;
        }

        /// <summary>
        /// Runs the whole edit session synchronously: ShowDialog blocks until the form closes, and
        /// Save and CancelActivity run from form events in the meantime. Exceptions from setup, or
        /// rethrown by the undo step, reach the outer catch, which turns error codes into dialogs.
        /// </summary>
        public override void OnExecute(ExplorerCommandContext context)
        {
            try
            {
                // Reset so flags from an earlier run of this command instance do not carry over.
                m_hasSaved = false;
                m_formCloseCausedByNoAccess = false;
                ChangeOrderExplorerObject eo = m_coEo;
                if (eo == null)
                {
                    ExplorerSelectionSet selectionSet = context.CurrentSelectionSet;
                    // Only a single selection is used; an empty selection, several objects or a
                    // non change order object end the command silently at the return below.
                    if (selectionSet != null && selectionSet.Objects.Count == 1)
                    {
                        eo = selectionSet.Objects[0] as ChangeOrderExplorerObject;
                    }
                }
                if (eo == null)
                {
                    return;
                }

                m_changeOrder = eo.ChangeOrder;
                ChangeOrderMgr changeOrderMgr = GetCODataMgr();
                if (changeOrderMgr == null) throw new Exception();
                // EditChangeOrder puts the change order into edit; the change order it returns is
                // then reloaded by id for the form.
                m_changeOrder = GetCODataMgr().EditChangeOrder(m_changeOrder.Id);
                if (m_changeOrder != null)
                {
                    m_changeOrder = GetCODataMgr().GetChangeOrderById(m_changeOrder.Id, true);
                }

                m_wf = m_changeOrder.Workflow;
                List<long> fileVersionIds = new List<long>(m_changeOrder.AttachedFileVersionIds);

                // Property definitions are reloaded before the form builds its property controls.
                PropertyProvider provider = ExplorerApp.PropertyManager.GetProviderCache(typeof(ChangeOrderExplorerObject));
                provider.ReloadDefinitions();
                
                ChangeOrderObjectType coType = (ChangeOrderObjectType)ExplorerApp.Application.ExplorerTypeManager[typeof(ChangeOrderExplorerObject)];
                coType.UpdateReviewStatus(m_changeOrder);

                // Kept so that a failed save caused by a missing default property can restore the
                // number.
                m_originalCOnumber = m_changeOrder.Number;
                m_form = new CODetailForm();
                m_form.ExplorerDataModel = this.GetCODataMgr();
                m_form.Mode = ComponentMode.EDIT_MODE;
                m_form.ChangeOrder = m_changeOrder;
                // Must run after the form's ChangeOrder is set, because SetOriginProps reads the
                // form's user-defined property control as well as m_changeOrder.
                this.SetOriginProps();
                m_form.OnSaveClick
                    += new CODetailForm.SaveClick(Save);
                m_form.OnCancelledActivity
                    += new CODetailForm.CancelActivity(CancelActivity);
                // Blocks until the form closes; Save and CancelActivity are invoked from the form
                // while it is open.
                m_form.ShowDialog();

                // If the form closes with an activity still in process, nothing below runs except
                // Dispose: there is no explorer update and no undo of the edit.
                if (!m_form.ActivityInProcess)
                {
                    if (m_hasSaved)
                    {
                        // Cached properties of the saved change order are cleared before a new
                        // explorer object is built from the saved data and published.
                        FoundationRequestWrapper.ClearPropertyCacheByEntity(m_changeOrder);
                        context.ChangeList.OnUpdate(new ChangeOrderExplorerObject(m_changeOrder), true);
                        if (WorkListManager.Instance != null)
                        {
                            WorkListManager.Instance.Reload();
                        }
                    }
                    else
                    {
                        // Without a save, the original object is republished only when the files
                        // view changed, with ForceRefresh set.
                        if (m_form.TabControl.IsFileViewUpdated)
                        {
                            ((ChangeOrderExplorerObject)eo).ForceRefresh = true;
                            context.ChangeList.OnUpdate((ChangeOrderExplorerObject)eo, true);
                        }
                    }

                    // Skipped when Save closed the form after its EditChangeOrder call was
                    // refused.
                    if (!m_formCloseCausedByNoAccess)
                    {
                        // Always undo the edit change order if save does not encounter any exceptions
                        //
                        try
                        {
                            GetCODataMgr().UndoEditChangeOrder(m_changeOrder.Id);       
                        }
                        catch (Exception ex)
                        {
                            // Any code other than the two below is rethrown into the outer catch,
                            // which then shows it.
                            string code = ExceptionParser.GetErrorCode(ex).Trim();

                            // if the parent workflow state is not editable or the removal of  node is already removed, 
                            // this error should be ignored.
                            if (code != "4612" && code != "4613")
                                throw;
                        }
                    }

                }

                m_form.Dispose();
            }
            catch (Exception ex)
            {
                // The checks run in order: attachment error, access code 401, read-only codes,
                // ExtensionException, then restriction handling. An exception matching an earlier
                // check never reaches the later ones.
                string eCode = ExceptionParser.GetErrorCode(ex).Trim();
                if (ex.Message == CO_ATTACHMENT_NOTAVAILABLE_ERRORCODE || eCode == CO_ATTACHMENT_NOTAVAILABLE_ERRORCODE)
                {
                    Library.ShowError(Resource.IDS_CO_ATTACH_FILE_ERROR_FILE_NOT_AVAILABLE, Resource.IDS_CO_ATTACH_FILE_ERROR);
                }
                // Access denied due to Actions restriction (Could not find access rule to grant access for this request)
                else if (eCode.Equals("401"))
                {
                    Library.ShowError(ex);
                }
                //READ_ONLY_MODE exception
                else if (eCode.Equals("1602") || eCode.Equals("4612") || eCode.Equals("4613"))
                {
                    string message = ExceptionParser.GetMessage(ex);
                    // The service message is used as a format string, with the change order name
                    // as its argument.
                    Library.ShowError(String.Format(message, m_changeOrder.Name), ExceptionParser.GetTitle(ex));
                }
                // if root msg board node is removed during other user's edit.
                else if (ex is ExtensionException)
                {
                    Library.ShowError(ex);
                }
                else
                {
                    IList<ExceptionRestriction> restrictions = ExceptionParser.GetRestrictions(ex);
                    // check view contetnt restriction
                    if (restrictions.Count > 0)
                    {
                        // A single content-view restriction gets its own restrictions dialog with
                        // the general operation title and info text; any other set of restrictions
                        // goes to CORestrictionUtility.HandleException.
                        if (restrictions.Count == 1 &&  (int)restrictions[0].RestrictionCode == (int)BusinessRuleErrorCode.ContentView)
                        {
                            ArrayList restrictionsList = new ArrayList();
                            string restriction, reason;
                            CORestrictionUtility.GenerateRestrictionAndReason(
                                restrictions[0], out restriction, out reason);
                            restrictionsList.Add(new RestrictionsDialog.RestrictionReasonPair(restriction, reason));
                            RestrictionsDialog restrictionsDialog = new RestrictionsDialog(restrictionsList);
                            restrictionsDialog.SetMessagesExplicit(
                                Resource.IDS_GENERAL_OP_TITLE,
                                Resource.IDS_GENERAL_OP_INFO,
                                string.Empty, string.Empty);
                            restrictionsDialog.ShowDialog();
                        }
                        else
                        {
                            CORestrictionUtility.HandleException(ex, 1L);
                        }
                    }
                    else
                    {
                        Library.ShowError(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Handles the form's cancelled-activity event. It clears both activity flags, then puts
        /// the change order back into edit and reloads it into m_changeOrder; the form's
        /// ChangeOrder is not reassigned here.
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
        }

        /// <summary>
        /// The command is always visible. Enabled is assigned only when exactly one change order is
        /// selected: false for the states named Cancelled or Closed, true otherwise. Any other
        /// selection leaves the value the caller passed in by ref.
        /// </summary>
        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            try
            {
                commandState.Visible = true;
                ExplorerSelectionSet selectionSet = context.CurrentSelectionSet;
                if (selectionSet == null || selectionSet.Objects.Count != 1)
                {
                    return;
                }
                ChangeOrderExplorerObject eo = selectionSet.Objects[0] as ChangeOrderExplorerObject;
                if (eo == null)
                {
                    return;
                }
                // State names are compared exactly, case included, with these two literal strings.
                if (eo.ChangeOrder.StateName != "Cancelled" && eo.ChangeOrder.StateName != "Closed")
                {
                    commandState.Enabled = true;
                }
                else
                {
                    commandState.Enabled = false;
                }

            }
            catch (Exception ex)
            {
                Library.ShowError(ex);
            }
        }

        /// <summary>
        /// Takes the snapshots Save compares against. First, each attached file version is looked
        /// up and its file's master id is added if it is missing. For example, two versions of
        /// master 10 and one of master 12 add 10 and 12 once each. Id lists are copied into new
        /// lists, so later edits to the change order do not alter the snapshots.
        /// </summary>
        private void SetOriginProps()
        {          
            if (this.m_changeOrder.AttachedFileVersionIds != null && m_changeOrder.AttachedFileVersionIds.Count > 0)
            {
                List<FileVersion> fileVersions = DocServices.Instance.GetFileVersionsByIDs(ConnectionManager.Instance.Connection, m_changeOrder.AttachedFileVersionIds.ToArray());
                foreach (FileVersion fileVersion in fileVersions)
                {
                    if (!this.m_changeOrder.AttachedFileMasterIds.Contains(fileVersion.File.MasterId))
                    {
                        this.m_changeOrder.AttachedFileMasterIds.Add(fileVersion.File.MasterId);
                    }
                }
            }
            this.m_originAttachFileMasterIds = new List<long>(this.m_changeOrder.AttachedFileMasterIds);

            // Called before PropertyItems is read, just as Save calls it before reading the UDP
            // control's IsDirty.
            this.m_form.TabControl.GeneralControl.UpdateUserDefinedProperties();
            this.m_originProps = new List<PropertyItem>();
            if (this.m_form.TabControl.GeneralControl.UDPControl.PropertyItems != null)
            {
                IList props = this.m_form.TabControl.GeneralControl.UDPControl.PropertyItems;
                foreach (PropertyItem prop in props)
                {
                    this.m_originProps.Add(prop);
                }
            }
            else
            {
                this.m_originProps = new List<PropertyItem>();
            }
            this.m_originItemMasterIds = new List<long>(this.m_changeOrder.AssociatedItemMasterIds);
            this.m_originFileMasterIds = new List<long>(this.m_changeOrder.AssociatedFileMasterIds);
        }

        /// <summary>
        /// Handles the form's save click. When an activity is in process, it first decides whether
        /// to save at all. If nothing is dirty, or the user answers No, it undoes the edit and
        /// returns true; Cancel sets ActivityCancelled and returns true; Yes falls through to the
        /// save. Otherwise it returns true after a successful save and false on failure, on an
        /// unsaved last file, or when the re-edit is refused.
        /// </summary>
        private bool Save()
        {
            bool result = false;
            try
            {
                m_changeOrder = this.m_form.ChangeOrder;
                if (m_form.ActivityInProcess)
                {
                    try
                    {
                        if (!m_form.TabControl.IsDirty())
                        {
                            GetCODataMgr().UndoEditChangeOrder(m_changeOrder.Id);
                            return true;
                        }
                        // Yes is the only answer that continues to the save below.
                        DialogResult dialogresult = Library.ShowWarning(Resource.IDS_DATA_LOSS_MESSAGE, ExplorerApp.Application.Title, ButtonConfiguration.YesNoCancel);
                        if (dialogresult == DialogResult.No)
                        {
                            GetCODataMgr().UndoEditChangeOrder(m_changeOrder.Id);
                            return true;
                        }
                        if (dialogresult == DialogResult.Cancel)
                        {
                            m_form.ActivityCancelled = true;
                            return true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any other code is rethrown to Save's outer catch.
                        string code = ExceptionParser.GetErrorCode(ex).Trim();

                        // if the parent workflow state is not editable or the removal of
                        // node is already removed, this error should be ignored.
                        //
                        if (code == "4612" || code == "4613")
                            return true;

                        throw;
                    }
                }

                // Get all the item master ids
                List<ItemRevision> itemRevList = this.m_form.TabControl.RecordsTabControl.ItemRevList;
                // Item master ids are rebuilt from the records tab's current item revisions and
                // replace the change order's list before the comparison.
                List<long> newItemMasterIds = new List<long>(itemRevList.Count);
                foreach (ItemRevision itemRev in itemRevList)
                {
                    newItemMasterIds.Add(itemRev.MasterID);
                }
                this.m_changeOrder.AssociatedItemMasterIds = newItemMasterIds;
                this.m_form.TabControl.GeneralControl.UpdateUserDefinedProperties();
                // The dirty flag is read after UpdateUserDefinedProperties and passed to
                // GetUpdateProps, together with the snapshot and the current property items.
                bool udpChanged = this.m_form.TabControl.GeneralControl.UDPControl.IsDirty;

                List<PropertyItem> updatedProps;
                List<long> deleteProps;
                COChangeParser.GetUpdateProps(this.m_originProps, this.m_changeOrder.PropertyItems,
                        udpChanged, out updatedProps, out deleteProps);
                List<long> addedItemMasterIds;
                List<long> deletedItemMasterIds;
                // Each snapshot and the matching current list go to GetUpdateIds, whose two
                // outputs are passed to UpdateChangeOrder as the added and deleted ids.
                COChangeParser.GetUpdateIds(this.m_originItemMasterIds, this.m_changeOrder.AssociatedItemMasterIds,
                     out addedItemMasterIds, out deletedItemMasterIds);
                List<long> addedFileMasterIds;
                List<long> deletedFileMasterIds;
                COChangeParser.GetUpdateIds(this.m_originFileMasterIds, this.m_changeOrder.AssociatedFileMasterIds,
                    out addedFileMasterIds, out deletedFileMasterIds);
                // at this moment, need the update the change order attachment field
                if (m_form.TabControl.FilesControl.IsDirty())
                {
                    if (m_form.TabControl.FilesControl.IsLastFileSaved())
                    {
                        List<FileVersionAndPin> manAddedFileVersionNPins = m_form.TabControl.ManuallyAttachedFiles;
                        // Both attachment lists are cleared and refilled, so attachments removed
                        // in the form drop out. Version ids are added for each non-null entry,
                        // while master ids are added only once each.
                        if (m_changeOrder.AttachedFileVersionIds.Count > 0)
                        {
                            //set the attached file version id list to empty
                            m_changeOrder.AttachedFileVersionIds.Clear();
                            m_changeOrder.AttachedFileMasterIds.Clear();

                        }
                        for (int i = 0; i < manAddedFileVersionNPins.Count; i++)
                        {
                            FileVersionAndPin fvnPin = manAddedFileVersionNPins[i];
                            if (fvnPin != null)
                            {
                                m_changeOrder.AttachedFileVersionIds.Add(fvnPin.File.Id);
                                if (!m_changeOrder.AttachedFileMasterIds.Contains(fvnPin.File.MasterId))
                                {
                                    m_changeOrder.AttachedFileMasterIds.Add(fvnPin.File.MasterId);
                                }
                            }
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                List<long> addedAttachFileMasterIds;
                List<long> deletedAttachFileMasterIds;
                // Compared only after the rebuild above, so attachment changes made in the files
                // tab are included.
                COChangeParser.GetUpdateIds(this.m_originAttachFileMasterIds, this.m_changeOrder.AttachedFileMasterIds,
                    out addedAttachFileMasterIds, out deletedAttachFileMasterIds);

                ////Get Related Item UDP data
                Dictionary<string, object> relatedItemUDPHash = m_form.TabControl.GetItemRelatedUDPHash();
                // One AssociationPropertyItem is built for each pair of associated item and item
                // property definition found in the form's hash. The key is the item master id, a
                // space, then the system name; item 42 with system name X gives "42 X". Pairs
                // missing from the hash send nothing, so the default value is never sent.
                List<PropertyDefinition> propertyDefDataOfRelatedItems = COServices.Instance.GetChangeOrderItemPropertyDefinitions(ConnectionManager.Instance.Connection);
                List<AssociationPropertyItem> associatedItemsProperties = new List<AssociationPropertyItem>();
                foreach (PropertyDefinition propertyDefData in propertyDefDataOfRelatedItems)
                {
                    foreach (long itemId in this.m_changeOrder.AssociatedItemMasterIds)
                    {
                        string udpKey = itemId.ToString() + " " + propertyDefData.SystemName;
                        object udpValue = propertyDefData.DefaultValue;
                        if (relatedItemUDPHash.ContainsKey(udpKey))
                        {
                            udpValue = relatedItemUDPHash[udpKey];
                            associatedItemsProperties.Add(new AssociationPropertyItem(m_changeOrder.Id, itemId, propertyDefData.Id, propertyDefData.DataType, udpValue));
                        }
                    }
                }

                // Captured before UpdateChangeOrder; after the reload it decides whether routing
                // members are fetched again.
                bool routingChanged = m_form.TabControl.RoutingControl.IsDirty();

                // Sends the number, title, description and deadline, each added and deleted id
                // pair, the property changes, the item property values and an empty list. It also
                // sends the message board's pending server state, a copy of its queued emails, and
                // the routing id with its member changes. The returned change order replaces the
                // working copy.
                this.m_changeOrder
                    = this.GetCODataMgr().UpdateChangeOrder(this.m_changeOrder.Id,
                    this.m_changeOrder.Number, this.m_changeOrder.Title, this.m_changeOrder.Description,
                    this.m_changeOrder.ApprovalDeadline,
                    addedItemMasterIds, deletedItemMasterIds,
                    addedAttachFileMasterIds, deletedAttachFileMasterIds, 
                    addedFileMasterIds, deletedFileMasterIds, 
                    updatedProps, deleteProps, 
                    associatedItemsProperties, // relatedItemUDP
                    new List<long>(),
                    m_changeOrder.MsgBoard(ConnectionManager.Instance.Connection).NewAddServerState,
                    new List<MessageEmail>(m_changeOrder.MsgBoard(ConnectionManager.Instance.Connection).MessageEmails),
                    this.m_form.TabControl.RoutingControl.RoutingID,
                    this.m_form.TabControl.RoutingControl.AddMemberMap,
                    this.m_form.TabControl.RoutingControl.DeleteMemberMap);
                // Set right after the update returns, so OnExecute publishes the change even if a
                // later step closes the form.
                this.m_hasSaved = true;
                this.m_form.TabControl.COHasSaved();
                // The queued emails were copied into the update call, so they are cleared only
                // after that call succeeded.
                m_changeOrder.MsgBoard(ConnectionManager.Instance.Connection).ClearMessageEmails();

                // Keep the user unsaved changes
                this.m_changeOrder.AssociatedItemMasterIds = newItemMasterIds;
                // The item list and the snapshot of the original property items are put back onto
                // the change order returned by the update.
                this.m_changeOrder.PropertyItems = this.m_originProps;

                // Publishes the explorer files whose association with this change order was added
                // or removed.
                this.RefreshAssociatedFiles(addedFileMasterIds, deletedFileMasterIds);

                // With no activity in process, the session continues. The change order is put back
                // into edit and reloaded into the form, and SetOriginProps retakes the snapshots
                // so the next save compares against what was just saved.
                if (!m_form.ActivityInProcess)
                {
                    try
                    {
                        m_changeOrder = GetCODataMgr().EditChangeOrder(m_changeOrder.Id);
                    }
                    catch (VaultServiceErrorException se)
                    {
                        // Error 303 arrives after the data was saved; the user gets the
                        // saved-without-edit-access message, the form closes, and the flag stops
                        // OnExecute from undoing the edit.
                        if (se.ErrorCode == 303)
                        {
                            Library.ShowMessage(Resource.SaveSuccessNoEditAccess, Resource.EditECO, ButtonConfiguration.OK);
                            this.m_formCloseCausedByNoAccess = true;
                            m_form.Close();
                            return false;
                        }
                        else
                        {
                            throw;
                        }

                    }
                    if (m_changeOrder != null)
                    {
                        m_changeOrder = GetCODataMgr().GetChangeOrderById(m_changeOrder.Id, true);
                    }

                    List<long> fileVersionIds = new List<long>(m_changeOrder.AttachedFileVersionIds);

                    PropertyProvider provider = ExplorerApp.PropertyManager.GetProviderCache(typeof(ChangeOrderExplorerObject));
                    provider.ReloadDefinitions();

                    ChangeOrderObjectType coType = (ChangeOrderObjectType)ExplorerApp.Application.ExplorerTypeManager[typeof(ChangeOrderExplorerObject)];
                    coType.UpdateReviewStatus(m_changeOrder);

                    m_form.Mode = ComponentMode.EDIT_MODE;
                    m_form.ChangeOrder = m_changeOrder;
                    if (routingChanged)
                    {
                        m_form.TabControl.RoutingControl.AllMembers = GetCODataMgr().GetRoutingMembersByChangeOrderId(m_changeOrder.Id);
                    }
                    this.SetOriginProps();
                }
                // Updated on both paths, so a later failed save restores the just-saved number.
                m_originalCOnumber = m_changeOrder.Number;
                result = true;
            }
            catch (Exception ex)
            {
                // Attachment errors and codes 1602, 4612 and 4613 are shown as in OnExecute. Any
                // other exception first goes to CORestrictionUtility.HandleException and is then
                // searched for a missing-default-property restriction.
                string eCode = ExceptionParser.GetErrorCode(ex).Trim();

                if (ex.Message == CO_ATTACHMENT_NOTAVAILABLE_ERRORCODE||
                    ExceptionParser.GetErrorCode(ex).Trim() == CO_ATTACHMENT_NOTAVAILABLE_ERRORCODE)
                {
                    Library.ShowError(Resource.IDS_CO_ATTACH_FILE_ERROR_FILE_NOT_AVAILABLE ,Resource.IDS_CO_ATTACH_FILE_ERROR);
                    result = false;
                }
                //READ_ONLY_MODE exception or SPROC_ERROR_1602
                else if (eCode.Equals("1602") || eCode.Equals("4612") || eCode.Equals("4613"))
                {
                    string message = ExceptionParser.GetMessage(ex);
                    Library.ShowError(String.Format(message, m_changeOrder.Name), ExceptionParser.GetTitle(ex));
                    result = false;
                }

                else
                {
                    // deal with restriction
                    CORestrictionUtility.HandleException(ex, 6L);

                    // cannot edit change order ID
                    bool isPropertyDefMissing = false;
                    IList<ExceptionRestriction> restrictions = ExceptionParser.GetRestrictions(ex);
                    foreach (ExceptionRestriction e in restrictions)
                    {
                        if ((int)e.RestrictionCode == (int)BusinessRuleErrorCode.DefaultPropertyMissing)
                        {
                            isPropertyDefMissing = true;
                            break;
                        }
                    }
                    // In that case the number goes back to the last loaded or saved value and the
                    // general tab is repopulated, so the form stops showing the refused number.
                    if (isPropertyDefMissing)
                    {
                        m_changeOrder.Number = m_originalCOnumber;
                        m_form.ChangeOrder = m_changeOrder;
                        m_form.TabControl.GeneralControl.Populate();
                    }
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Merges the added and deleted master ids, where null or empty lists add nothing. It marks
        /// those files as updated in a new context and raises a data change for them. Any failure
        /// is swallowed, so it never reaches Save's error handling after the update has gone
        /// through.
        /// </summary>
        private void RefreshAssociatedFiles(List<long> addFileMasterIds, List<long> deleteFileMasterIds)
        {
            try
            {
                List<long> FileMasterIds = new List<long>();
                if (addFileMasterIds != null && addFileMasterIds.Count > 0)
                {
                    FileMasterIds.AddRange(addFileMasterIds);
                }
                if (deleteFileMasterIds != null && deleteFileMasterIds.Count > 0)
                {
                    FileMasterIds.AddRange(deleteFileMasterIds);
                }
                ExplorerCommandContext context = new ExplorerCommandContext(false);
                COAssociatedRecordUtils.UpdateFileInContext(context, FileMasterIds);
                ExplorerApp.Instance.OnDataChange(context.ChangeList);
            }
            catch { }
        }

        /// <summary>
        /// Every service call in this command goes through the ChangeOrderMgr singleton.
        /// </summary>
        private ChangeOrderMgr GetCODataMgr()
        {
            return ChangeOrderMgr.Instance;
        }

    }
}
