/*
 * Lets the generic edit-properties workflow handle change orders. A search dialog picks change
 * orders to add. ReserveEntities checks each one out through ChangeOrderMgr and turns failures
 * into per-change-order restriction messages. UpdateEntity writes the edited user-defined property
 * values to the server and reports one Result per change. RemoveReservations undoes the edit
 * state. UpdateEntity relies on GetExistingUDPs both to capture old values for the results and to
 * refresh the change order's property items after saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Explorer.Document.Dialogs;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Request.Common.Currency;
using Autodesk.DataManagement.Client.Framework.Library;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Settings;
using Connectivity.Services.ChangeOrder;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Common;
using Connectivity.Request.Runtime;
using Connectivity.ClientShared.Doc.Presentation.API;
using Connectivity.ClientShared.Doc.Presentation.API.Dialogs;
using Connectivity.Application.VaultBase;

namespace Connectivity.Explorer.ChangeOrderFW
{
	public class COEditPropertyProvider : IEditPropertiesProvider
	{
        /// <summary>
        /// Server error code that is compared against both the exception message and the parsed
        /// error code; a match gives the "attachment file not available" restriction text.
        /// </summary>
        private const string CO_ATTACHMENT_NOTAVAILABLE_ERRORCODE = "180";

        #region IEditPropertiesProvider Members

        public string GetAddMenuText()
        {
            return Resource.editPropertiesAddChangeOrderMenuText;
        }

        /// <summary>
        /// Shows a modal multi-select advanced search preset to the change order search provider.
        /// On OK, each selected row whose contained object is an IEntity is returned; a cancelled
        /// dialog yields an empty list, never null.
        /// </summary>
        public List<IEntity> GetEntitiesToAdd()
        {
            List<IEntity> result = new List<IEntity>();
            AdvancedSearchForm dlg = new AdvancedSearchForm(true, true);
            dlg.MultiSelect = true;
            dlg.CloseOnDoubleClick = true;
            dlg.SetInitialSearchProvider(ExplorerApp.PropertyManager.GetProviderCache(typeof(ChangeOrderExplorerObject)));
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                IExplorerObjectCollection selections = dlg.SelectionSet.Objects;

                foreach (IExplorerObject eo in selections)
                {
                    if (eo.ContainedObject is IEntity)
                    {
                        result.Add((eo.ContainedObject as IEntity));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Calls EditChangeOrder for each change order and returns the objects it hands back, in
        /// input order, rather than the objects passed in. A change order that fails is left out of
        /// the result and gets a restriction entry keyed by the input object instead, so the caller
        /// can show why it could not be edited. Entities that are not change orders produce
        /// neither.
        /// </summary>
        public List<IEntity> ReserveEntities(List<IEntity> entitiesToReserve, out Dictionary<IEntity, RequestStringInformation> restrictions)
        {
            restrictions = new Dictionary<IEntity, RequestStringInformation>();
            List<ChangeOrder> changeOrders = new List<ChangeOrder>();
            foreach (IEntity ent in entitiesToReserve)
            {
                ChangeOrder co = (ent as ChangeOrder);
                if (co != null)
                {
                    ChangeOrder editCO = null;
                    try
                    {
                        editCO = ChangeOrderMgr.Instance.EditChangeOrder(co.Id);
                    }
                    catch (Exception ex)
                    {
                        // Code 180 matches either as the whole exception message or as the trimmed
                        // parsed error code; both lead to the fixed attachment-not-available title
                        // and text.
                        if (ex.Message == CO_ATTACHMENT_NOTAVAILABLE_ERRORCODE ||
                            ExceptionParser.GetErrorCode(ex).Trim() == CO_ATTACHMENT_NOTAVAILABLE_ERRORCODE)
                        {
                            restrictions.Add(co, new RequestStringInformation(Connectivity.Explorer.ChangeOrderFW.Resource.IDS_CO_ATTACH_FILE_ERROR,
                                    Connectivity.Explorer.ChangeOrderFW.Resource.IDS_CO_ATTACH_FILE_ERROR_FILE_NOT_AVAILABLE));
                        }
                        else if (ExceptionParser.GetErrorCode(ex).Trim().Equals("401"))
                        {
                            // A 401 code uses the exception's own title and message rather than
                            // restriction text.
                            string title = ExceptionParser.GetTitle(ex);
                            string reason = Autodesk.DataManagement.Client.Framework.Library.ExceptionParser.GetMessage(ex);
                            restrictions.Add(co, new RequestStringInformation(title, reason));
                        }
                        else
                        {
                            // Any other failure is explained through the server's restriction list
                            // when it has entries, and falls back to the exception's title and
                            // message when the list is empty.
                            IList<ExceptionRestriction> coRestrictions = Autodesk.DataManagement.Client.Framework.Library.ExceptionParser.GetRestrictions(ex);
                            // Only one restriction is kept per change order; a later restriction
                            // for the same change order replaces an earlier one.
                            if (coRestrictions.Count > 0)
                            {
                                foreach (ExceptionRestriction coRestriction in coRestrictions)
                                {
                                    string title = "";
                                    string reason = "";
                                    CORestrictionUtility.GenerateRestrictionAndReason(coRestriction, out title, out reason);
                                    restrictions[co] = new RequestStringInformation(title, reason);
                                }
                            }
                            else
                            {
                                string title = Autodesk.DataManagement.Client.Framework.Library.ExceptionParser.GetTitle(ex);
                                string reason = Autodesk.DataManagement.Client.Framework.Library.ExceptionParser.GetMessage(ex);
                                restrictions.Add(co, new RequestStringInformation(title, reason));
                            }
                        }
                    }
                    if (editCO != null)
                    {
                        changeOrders.Add(editCO);
                    }
                }
            }
            // Copies the reserved change orders into a List<IEntity> to match the interface's
            // return type.
            List<IEntity> changeOrdersEntity = new List<IEntity>();
            foreach (ChangeOrder co in changeOrders)
            {
                changeOrdersEntity.Add(co);
            }
            return changeOrdersEntity;
        }

        /// <summary>
        /// Calls UndoEditChangeOrder for each change order and returns what it hands back. Entities
        /// that are not change orders are skipped, so the result can be shorter than the input.
        /// </summary>
        public List<IEntity> RemoveReservations(List<IEntity> entites)
        {
            List<IEntity> changeOrdersEntityUnReserved = new List<IEntity>();
            foreach (IEntity entity in entites)
            {
                if (entity is ChangeOrder)
                {
                    ChangeOrder co = (ChangeOrder)entity;
                    ChangeOrder restoreco = ChangeOrderMgr.Instance.UndoEditChangeOrder(co.Id);
                    changeOrdersEntityUnReserved.Add(restoreco);
                }
            }
            return changeOrdersEntityUnReserved;
        }

        /// <summary>
        /// Every property is reported editable for every entity; no per-property check is made
        /// here.
        /// </summary>
        public bool IsPropertyEditableForEntity(IEntity entity, PropertyDefinition propDef)
        {
            return true;
        }

        /// <summary>
        /// Reserves the change order again and re-reads it with GetChangeOrderGroupById. It then
        /// sends every entry in changes in one batched UpdateChangeOrderProperties call. Any
        /// exception undoes the edit when editCO was set and becomes the message of every Result,
        /// so all results share one success flag. The return value is the re-read change order
        /// whenever reserving succeeded, even if the update failed later, and null otherwise.
        /// </summary>
        public IEntity UpdateEntity(IEntity entity, Dictionary<PropertyDefinition, object> changes, bool syncOnly, string newIterationComment, out List<Result> results)
        {
            ChangeOrder co = entity as ChangeOrder;
            string strErrMsg = string.Empty;
            ChangeOrder editCO = null;
            Dictionary<long, object> propDefIdToOldValue = new Dictionary<long, object>();
            try
            {
                editCO = ChangeOrderMgr.Instance.EditChangeOrder(co.Id);
                editCO = COServices.Instance.GetChangeOrderGroupById(ConnectionManager.Instance.Connection, editCO.Id);
                var modifiedProDes = GetAddedAndModifiedProperties(editCO, changes, ref propDefIdToOldValue);
                // propDefIds and propValues are parallel arrays filled at the same index p, so
                // value p belongs to definition p.
                long[] changeOrderIds = { editCO.Id };
                long[] propDefIds = new long[modifiedProDes.Count];
                object[] propValues = new object[modifiedProDes.Count];
                int p = 0;
                foreach (PropertyItem property in modifiedProDes)
                {
                    propDefIds[p] = property.PropertyDefinitionID;

                    // DateTime values are relabelled as Local without shifting the clock time. For
                    // example, a Utc 10:00 is sent as Local 10:00, because SpecifyKind keeps the
                    // ticks.
                    if (property.Value is System.DateTime)
                    { 
                        
                        System.DateTime dt = (System.DateTime)property.Value;
                        if (dt.Kind != DateTimeKind.Local)
                        {
                            dt = System.DateTime.SpecifyKind(dt, DateTimeKind.Local);
                        }
                        propValues[p++] = dt;
                    }
                    else
                    {
                        propValues[p++] = property.Value;
                    }
                }
                COServices.Instance.UpdateChangeOrderProperties(ConnectionManager.Instance.Connection,
                        changeOrderIds, propDefIds, propValues);
                if (editCO != null)
                {
                    // After a successful update, the in-memory property items are re-read from the
                    // server and the cached property values are cleared, so later reads show the
                    // saved values.
                    editCO.PropertyItems = GetExistingUDPs(editCO.Id);
                    ClearPropertyCache command = new ClearPropertyCache(ConnectionManager.Instance.Connection, editCO);
                    RequestRuntimeManager.Instance.RequestExecutor.Execute(command);
                }
            }
            catch (Exception ex)
            {
                // Only undo when editCO was assigned; if EditChangeOrder threw, editCO is still
                // null and nothing is held.
                if (editCO != null)
                {
                    ChangeOrderMgr.Instance.UndoEditChangeOrder(editCO.Id);
                }
                strErrMsg = ExceptionParser.GetMessage(ex);
            }
            results = new List<Result>();
            ChangeOrder resultCO = editCO ?? co;
            if (changes != null && changes.Count > 0)
            {
                foreach (var c in changes)
                {
                    bool success = string.IsNullOrEmpty(strErrMsg);
                    string message = success ? Resource.IDS_EDIT_PROPERTY_SUCCESSFULLY : strErrMsg;
                    // Old values come from the user-defined values read before the update; a
                    // property with no stored value reports an empty string.
                    object oldValue = propDefIdToOldValue.Keys.Contains(c.Key.Id) ?
                        propDefIdToOldValue[c.Key.Id] : string.Empty;
                    results.Add(new Result((resultCO).Name, c.Key.DisplayName, success, oldValue, c.Value, message));    
                }
            }
            else //no property changed
            {
                // An empty changes dictionary yields a single successful "no changes" result with
                // no property name or values.
                results.Add(new Result((resultCO).Name, null, true, null, null, Resource.IDS_EDIT_PROPERTY_NO_CHANGES));
            }
            if (editCO == null)
            {
                return null;
            }
            return editCO;
        }

        /// <summary>
        /// Returns one PropertyItem for every entry in changes, not a diff. As side effects, it
        /// sets co.PropertyItems to the current user-defined values and records each value in
        /// propDefIdToOldValue by definition id, overwriting any earlier entry for the same id.
        /// </summary>
        private List<PropertyItem> GetAddedAndModifiedProperties(ChangeOrder co, Dictionary<PropertyDefinition, object> changes,
            ref Dictionary<long, object> propDefIdToOldValue)
        {
            List<PropertyItem> propertyItems = new List<PropertyItem>();
            List<PropertyItem> propertyItemsExisting = GetExistingUDPs(co.Id);
            co.PropertyItems = propertyItemsExisting;
            Dictionary<long, PropertyItem> existingPropertyItemMap = new Dictionary<long, PropertyItem>();
            foreach (PropertyItem item in propertyItemsExisting)
            {
                if (propDefIdToOldValue.Keys.Contains(item.PropertyDefinitionID))
                {
                    propDefIdToOldValue[item.PropertyDefinitionID] = item.Value;
                }
                else
                {
                    propDefIdToOldValue.Add(item.PropertyDefinitionID, item.Value);
                }
            }
            foreach (PropertyDefinition propdef in changes.Keys)
            {
                int newPropId = 0;
                PropertyItem pi = new PropertyItem(newPropId++, propdef, changes[propdef]);
                propertyItems.Add(pi);
            }
            return propertyItems;
        }

        /// <summary>
        /// Reads the user-defined property definitions for the CO entity class, then asks the
        /// server for this change order's values for all of them. When no such definitions exist,
        /// it returns an empty list without asking for values.
        /// </summary>
        private List<PropertyItem> GetExistingUDPs(long coId)
        {
            List<PropertyItem> propertyItems = new List<PropertyItem>();

            var pdHlpRequest = new GetPropertyDefinitions(ConnectionManager.Instance.Connection, "CO");
            // Restricting to user-defined definitions keeps system properties out of both the
            // old-value map and the refreshed PropertyItems.
            pdHlpRequest.FilterByUserDefinedOnly = true;
            RequestRuntimeManager.Instance.RequestExecutor.Execute(pdHlpRequest);
            PropertyDefinitionDictionary propertyDefinitions = pdHlpRequest.Result;

            List<long> propDefIds = new List<long>();
            foreach (PropertyDefinition propDef in propertyDefinitions.Values)
            {
                propDefIds.Add(propDef.Id);
            }
            List<long> changeOrderIds = new List<long>();
            changeOrderIds.Add(coId);

            if (propertyDefinitions != null && propertyDefinitions.Count > 0)
            {
                propertyItems = COServices.Instance.GetPropertiesByChangeOrderId(ConnectionManager.Instance.Connection,
                      changeOrderIds, propDefIds);
            }
            return propertyItems;
        }

		#endregion

	}
}
