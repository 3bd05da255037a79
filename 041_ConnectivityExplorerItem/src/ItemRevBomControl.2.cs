using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using Autodesk.Connectivity.WebServices;
using CurrencyTypes = Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation;
using Connectivity.Explorer.Item;
using Connectivity.Explorer.Foundation;
using Connectivity.Request.Common;
using Connectivity.Common;
using Connectivity.Common.Windows;
using Connectivity.Common.Windows.FindSupport;
using Connectivity.Explorer.Framework;
using ECOService = Connectivity.Services.ChangeOrder;
using ItemService = Connectivity.Services.Item;
using BomLink = Connectivity.Services.Item.BOMLinkAndRevisions;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Item;
using Connectivity.Request.Foundation.Shared;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Connectivity.Request.Foundation.Requests;

namespace Connectivity.Explorer.Item
{
    public partial class ItemRevBomControl : UserControl, Connectivity.Explorer.Document.IExportable, IPropertyEditor,
        IExplorerControl, ActiveControlObject, IPasteProvider, ICommandPlugin, ICustomExpandAll
    {
        private void m_ItemRevBomTreeList_DragDrop(object sender, DragEventArgs e)
        {
            Point posInTreeList = m_ItemRevBomTreeList.PointToClient(new Point(e.X, e.Y));
            TreeListHitInfo hitInfo = m_ItemRevBomTreeList.CalcHitInfo(posInTreeList);

            if (m_bomDropHandler.LocalDrop)
            {
                IDataObject dataObj = e.Data;
                TreeListNode sourceNode = (TreeListNode)dataObj.GetData(typeof(TreeListNode).FullName);
                TreeListNode dropNode = hitInfo.Node;

                // Dropping a node onto itself is a no-op. The check must come before the Tag cast,
                // which would otherwise treat the drop as a move.
                if (sourceNode.Equals(dropNode))
                    return;  // can't drop on itself

                // if it gets to here then the drag-n-drop is within this treelist and the drop
                // has occured on a folder or directly on a server item
                ItemUIObject draggedUIObject = sourceNode.Tag as ItemUIObject;
                if (draggedUIObject == null)
                    return;  // only allow dragging of team represenations

                ItemUIObject parentUIObject = draggedUIObject.Parent;
                // Reordering changes the parent's child order, so a root row or a non-revision
                // parent has nothing to reorder.
                if (parentUIObject == null || !parentUIObject.IsItemRevision)
                    return;

                // Only the primary sort column (index 0) is checked. A secondary sort on the order
                // field does not count.
                TreeListColumn sortColumn = m_ItemRevBomTreeList.GetSortColumn(0);

                // Check if we are using the BOM Reader and the Sort Column is ItemBomOrder_BomRow. BOM
                // view reordering is only allowed a) in the normal BOM mode; and b) when the sort column
                // for the TreeList is the item order (ItemBomOrder_BomRow).  The set BOM Order function is
                // setup to operate only on the order prop def and a sort is required on the treelist to
                // restore the order to the tree so it aligns with the grid.
                if (sortColumn == null || sortColumn.FieldName != "ItemBomOrder_BomRow")
                {
                    Library.ShowError(String.Format(Resource.SortColumnRequiredToPerformReorderError,
                        ItemService.ItemPropertyDefinitionIdentifiers.PROP_ITEM_BOMORDER_NAME), null);
                    return;
                }

                bool unreservedParent = false;

                // Ok, we don't want to reserve something that is already reserved or has already failed
                // reservation
                if (m_itemDataMgr.ItemFailedReserve(parentUIObject.ItemRevision.ItemRevision.EntityMasterId))
                {
                    // this parent node can not be edited and has been reverted back to before any changes
                    // were made.  Users have been informed of this, return
                    return;
                }

                if (!m_itemDataMgr.IsReserved(parentUIObject.ItemRevision.ItemRevision))
                {
                    // Need to reserve this row. Reserve the entire parent node, not just specific
                    // child node.
                    try
                    {
                        // Reservation comes before any state is changed. If it throws, the method
                        // returns before the unsaved-order flag and the reorder flags are touched.
                        unreservedParent = m_bomUIMgr.ReserveItemUIObj(parentUIObject, false, true);
                    }
                    catch (Exception ex)
                    {
                        ItemRestrictionUtility.HandleException(ex, 14);
                        return;
                    }
                }

                // This flag is set before the new order is applied, and it is set even if
                // SetBOMOrder later throws. Save uses it to decide which parents need their child
                // order written.
                parentUIObject.HasUnsavedChildOrder = true;   // use for optimization of save order

                int sourceIndex = TreeList.GetNodeIndex(sourceNode);
                int targetIndex = TreeList.GetNodeIndex(dropNode);
                // Both indices are taken among the source node's siblings. The descending flip
                // below assumes the drop node shares the same parent.
                int childrenCount = sourceNode.ParentNode.Nodes.Count;

                // save info about which part is going up vs. down, and where it is to be dropped
                // based on the sort order of the column, we might have to flip it
                if (sortColumn.SortOrder == SortOrder.Descending)
                {
                    // Descending sort shows the last child first, so both indices are mirrored
                    // into ascending positions. With 5 children, displayed index 0 becomes 5 - 0 -
                    // 1 = 4 and index 4 becomes 0.
                    sourceIndex = childrenCount - sourceIndex - 1;
                    targetIndex = childrenCount - targetIndex - 1;
                }

                m_isReordered = true;
                m_isRestoredOrder = false;

                try
                {
                    // The order value passed is one-based, so a drop onto ascending index 2
                    // requests order 3. The unreservedParent flag returned by the reservation step
                    // is passed on with it.
                    m_bomUIMgr.SetBOMOrder(draggedUIObject, true, targetIndex + 1, unreservedParent);
                }
                catch (Exception ex)
                {
                    ItemRestrictionUtility.HandleException(ex, 14);
                }
            }
        }

        // returns a boolean indicating the result of the conversion and a possible error message
        private bool ConvertValueToProperDataType(CurrencyTypes.PropertyDefinition propDef, object originalPropVal,
            ref object value, out string errorMessage)
        {
            errorMessage = String.Empty;

            // DBNull from the grid is normalised to null, so null means no value in every case
            // below.
            if (value == DBNull.Value)
                value = null;

            if (value != null)
            {
                string strVal = value.ToString();
                switch (propDef.DataType)   // validate data types
                {
                    case CurrencyTypes.PropertyDefinition.EDataType.kBDT_String:
                        // Any non-string value is stored as its ToString text. Null never reaches
                        // this point.
                        if (!(value is string))
                            value = strVal;
                        break;

                    case CurrencyTypes.PropertyDefinition.EDataType.kBDT_Boolean:
                        if (!(value is bool))
                        {
                            try
                            {
                                // Empty text clears the value instead of failing the parse. This
                                // rule is the same for the boolean, date and number cases.
                                if (string.IsNullOrEmpty(strVal))
                                    value = null;
                                else
                                    value = bool.Parse(strVal);
                            }
                            catch
                            {
                                // A failed parse leaves value holding its unconverted object.
                                // Callers must check the return value before they use it.
                                errorMessage = String.Format(Resource.InvalidBoolean);
                            }
                        }
                        break;

                    case CurrencyTypes.PropertyDefinition.EDataType.kBDT_Date:
                        if (!(value is DateTime))
                        {
                            try
                            {
                                if (string.IsNullOrEmpty(strVal))
                                    value = null;
                                else
                                    value = DateTime.Parse(strVal);
                            }
                            catch
                            {
                                errorMessage = String.Format(Resource.InvalidDate);
                            }
                        }
                        break;

                    case CurrencyTypes.PropertyDefinition.EDataType.kBDT_Number:
                        // check the original value, since sometimes the new value will already
                        // be a double, even though the datatype is an int (i.e. ITEM_REF_QTY)
                        if ((originalPropVal is int) && !(value is int))
                        {
                            try
                            {
                                if (string.IsNullOrEmpty(strVal))
                                    value = null;
                                else
                                    value = int.Parse(strVal);
                            }
                            catch (OverflowException)
                            {
                                // Overflow gets the range message (for example, "3000000000"
                                // exceeds int.MaxValue). Any other parse failure gets the generic
                                // number message.
                                errorMessage = String.Format(Resource.InvalidNumberRange, int.MinValue, int.MaxValue);
                            }
                            catch
                            {
                                errorMessage = String.Format(Resource.InvalidNumber);
                            }
                        }
                        else if (!(value is double))
                        {
                            try
                            {
                                if (string.IsNullOrEmpty(strVal))
                                    value = null;
                                else
                                    value = double.Parse(strVal);
                            }
                            catch (OverflowException)
                            {
                                errorMessage = String.Format(
                                    Resource.InvalidNumberRange, double.MinValue, double.MaxValue);
                            }
                            catch
                            {
                                errorMessage = String.Format(Resource.InvalidNumber);
                            }
                        }
                        break;
                }
            }

            // Success is defined as no error message having been set. Unlisted data types pass
            // through unchanged and count as success.
            return string.IsNullOrEmpty(errorMessage);
        }

        // just tests to see if this new value will cause a constraint violation, if the test passes,
        // it just sets propVal to to unmodified value.  There are other checks to make sure the value
        // is of the right datatype, that's a different test
        private bool TestForConstraintViolation(CurrencyTypes.PropertyDefinition propDef,
            ItemUIObject itemUIObj, ref object propVal, out string errorMessage)
        {
            errorMessage = String.Empty;

            // BOM row properties and non-revision rows are never sent for the constraint test.
            // They return true with the value unchanged.
            if ( (PropertyUtils.IsBOMRowPropDef(propDef)) || (!itemUIObj.IsItemRevision) )
                return (true);   // can't test BOM rows for constraint violations

            EntityCategory itemCat =
                    Connectivity.Explorer.Foundation.FoundationRequestWrapper.GetCategoryFromId(itemUIObj.ItemRevision.ItemRevision.CategoryId);

            bool canEdit = false;

            // If the category or definition cannot be found, the method returns false with an
            // empty error message, and the edit is reverted.
            if (propDef != null && itemCat != null)
            {
                object value = propVal;

                // An enumerated value is tested by its inner Value. If the test supplies an
                // adjusted value, it is written back into the same enumerated object, so propVal
                // keeps its type.
                if (propVal is CurrencyTypes.PropertyDefinition.EnumeratedValue)
                    value = (propVal as CurrencyTypes.PropertyDefinition.EnumeratedValue).Value;

                Connectivity.Request.Foundation.Requests.TestForConstraintViolation testForViolation =
                        new Connectivity.Request.Foundation.Requests.TestForConstraintViolation(propDef, itemCat, value, true);
                RequestRuntimeManager.Instance.RequestExecutor.Execute(testForViolation);
                if (testForViolation.Result.Result)
                {
                    // now handle the changed value,  EnumeratedValue
                    if (testForViolation.Result.ChangedValue != null)
                    {
                        if (propVal is CurrencyTypes.PropertyDefinition.EnumeratedValue)
                            (propVal as CurrencyTypes.PropertyDefinition.EnumeratedValue).Value =
                                testForViolation.Result.ChangedValue;
                        else
                            propVal = testForViolation.Result.ChangedValue;
                    }

                    canEdit = true;
                }
                else
                {
                    errorMessage = testForViolation.Result.RestrictionMessage;

                    canEdit = false;
                }
            }

            return canEdit;
        }

        void m_propertiesGridView_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            m_blnDirty = true;
        }

        private void m_itemsTreeListOptions_CellValueChanged(BomTreeDriver sender, CellValueChangedEventArgs e)
        {
            try
            {
                // Re-entrancy guard. The row.SetValue calls below raise this event again, and this
                // flag stops those calls from reprocessing the edit.
                if (m_bTreeCellChanging == true)
                    return;

                m_bTreeCellChanging = true;

                TreeListNode row = (TreeListNode) e.Node;
                string prop = e.Column.FieldName;
                object value = (object) row.GetValue(prop);

                ItemUIObject itemUIObj = row.Tag as ItemUIObject;

                if (itemUIObj == null)
                    return;

                // Quantity, BOM order and position number have their own paths further down. Every
                // other field is handled as a property definition edit.
                if (!prop.Equals("ItemQty_BomRow") && !prop.Equals("ItemBomOrder_BomRow") &&
                    !prop.Equals("PositionNumber_BomRow"))
                {
                    CurrencyTypes.PropertyDefinition propDef =
                            Connectivity.Explorer.Framework.FoundationRequestWrapper.GetPropertyDefinition(prop);

                    if (propDef == null)
                        return;

                    // ok we found an update value for this
                    CurrencyTypes.IEntity entity;
                    // BOM row properties belong to the link row. All other properties belong to
                    // the item revision.
                    if (!PropertyUtils.IsBOMRowPropDef(propDef))
                        entity = itemUIObj.ItemRevision.ItemRevision;
                    else
                        entity = itemUIObj.BomRow;

                    string errorMessage = null;

                    object value0 = value;

                    // date values can contain becomes the time portion of the date.  If left
                    // on a BOM, after being set to valid date has no time portion, the the time
                    // portion is added back, we could have a time to invalid dates.  This is
                    // a problem.  To avoid this, just ignore the time portion at this time
                    if (value0 is DateTime)
                        value0 = ((DateTime)value0).Date;

                    // get old property value from the property value set (if not found in
                    // uncommited changes) this needs to be done here since some of the changed orperties
                    // are actually set into the properties in the ComplexName, etc. below,
                    // so we need the old properties
                    CurrencyTypes.PropertyValues oldProps = Connectivity.Explorer.Foundation.FoundationRequestWrapper.GetPropertyValues(
                            new List<CurrencyTypes.IEntity>() { entity },
                            new List<CurrencyTypes.PropertyDefinition>() { propDef });
                    // The old value is read before reservation and SetPropertyValue change the
                    // entity. It is used both for reverting and for deciding whether anything
                    // really changed.
                    object originalPropVal = oldProps.GetValue(entity, propDef);

                    // Do a check to see if we are being asked to perform an edit we know will fail
                    bool hasChanged = TestForConstraintViolation(propDef, itemUIObj, ref value0, out errorMessage);

                    // if we couldn't succesfully get a new value, and we don't have an
                    // old property value, and the new value is null, then we want to allow this.
                    // (see NIW-1386)
                    if ((hasChanged == false) && (value0 == null) && (originalPropVal == null))
                        hasChanged = true;

                    // before redoing our change, we need to convert the value to the appropriate type
                    if (hasChanged)
                        hasChanged = ConvertValueToProperDataType(propDef, originalPropVal, ref value0, out errorMessage);

                    // now check and change the value back to the original property value and return.
                    // we can't keep this edit because we got an error
                    if (!hasChanged)
                    {
                        // On rejection, the cell is restored to the last uncommitted edit if there
                        // is one. Otherwise it goes back to the stored value, so earlier pending
                        // edits are not lost.
                        if (!m_itemDataMgr.TryGetUncommittedPropValueChange(itemUIObj, propDef, out value))
                            value = originalPropVal;

                        row.SetValue(prop, value);

                        return;
                    }

                    bool unreservedParent = false;

                    // if this is a BOM attribute, we need to reserve the parent so we can edit the child
                    if (PropertyUtils.IsBOMRowPropDef(propDef))
                    {
                        // ReserveParentUIObj may replace itemUIObj, which is why it is passed by
                        // ref. The entity is then re-read from the possibly new object.
                        unreservedParent = m_bomUIMgr.ReserveParentUIObj(ref itemUIObj, false);
                        // BOMRow could have changed
                    }
                    else  // otherwise we need to reserve the item/file
                        unreservedParent = m_bomUIMgr.ReserveItemUIObj(itemUIObj, false, true);

                    // When reservation returns true, the entity is read again from the UI object
                    // so that the update below targets the current one.
                    if (unreservedParent)
                    {
                        // our item is now checked in, get our new item master, from that we will get the
                        // new revision, properties, and item
                        if (!PropertyUtils.IsBOMRowPropDef(propDef))
                            entity = itemUIObj.ItemRevision.ItemRevision;
                        else
                            entity = itemUIObj.BomRow;
                    }

                    // always store this value so we can later check it
                    // If this value changed the old value (validate above) and the old value were both null, we don't want
                    // to store this value.
                    if ((value0 == null && originalPropVal == null) ||
                        (value0 != null && originalPropVal != null && value0.Equals(originalPropVal)))
                        m_itemDataMgr.ClearUncommittedPropValueChange(itemUIObj, propDef);
                    else
                    {
                        // this ok for if unreservedParent = true or false.
                        m_itemDataMgr.AddUncommittedPropValueChange(itemUIObj, propDef, value0);
                    }

                    // always store the new value if it is the root revision
                    // this needs to be done so we can display the correct value in the properties
                    // grid.  Since we don't allow edits on roots, we use the itemDataMgr cache
                    // and can then get the old value back and display it
                    if (itemUIObj.Parent == null)
                        m_itemDataMgr.ChangedPropValues.SetValue(
                         itemUIObj.ItemRevision.ItemRevision, propDef, value0);

                    // The PropertyValue is built from the possibly refreshed entity, so it must be
                    // created after the reservation step.
                    CurrencyTypes.PropertyValue propValue = new CurrencyTypes.PropertyValue(entity, propDef, value0);

                    // before sending this update (which will validate things like filename), add
                    // a change to the itemUIObj, for things like Description on the Item.  This
                    // means that we won't get an extraneous dialog from the service, in the case
                    // of the item version acquisiton dialog.  This should be more of a safety itemUIObj
                    m_bomUIMgr.SetPropertyValue(itemUIObj, propValue, unreservedParent);

                    // don't need to call Repopulate() since async workers will ensure correct update
                    // but need to do this to refresh in-cell.
                    row.SetValue(prop, value0);
                }
                else if (prop.Equals("ItemQty_BomRow"))
                {
                    string qty = String.Empty;
                    // GetQuantity's result is turned into a string here, so prevQty is the text
                    // form. The comparison below is against that text, so "2" and "2.0" count as
                    // different.
                    object prevQty = ((ItemUIObject)itemUIObj).GetQuantity(m_itemDataMgr).ToString();
                    if (prevQty != null)
                        qty = prevQty.ToString();

                    // validate value
                    bool bValidVal = IsValidQty((string)value);
                    // force a cell change here since we are outside the cell.
                    if (!bValidVal)
                    {
                        m_bEditError = true;
                        // An invalid quantity sets m_bEditError and puts back the previous text.
                        // SetQuantity is never called.
                        row.SetValue(prop, prevQty);
                    }
                    // Update only changed item qty
                    else if (!value.Equals(qty))
                    {
                        // Call perform remove update function with the new item
                        double newQty = double.Parse(value.ToString());
                        m_bomUIMgr.SetQuantity(new List<ItemUIObject>() { itemUIObj }, newQty);

                        // The cell is set to the parsed double, replacing the text that was
                        // entered.
                        row.SetValue(prop, newQty);
                    }
                }
                else if (prop.Equals("PositionNumber_BomRow"))
                {
                    string qty = String.Empty;
                    object prevVal = ((ItemUIObject)itemUIObj).GetPositionNumber(m_itemDataMgr);
                    if (prevVal != null)
                        qty = prevVal.ToString();

                    // validate value
                    bool bValidVal = true;
                    // force a cell change here since we are outside the cell.
                    if (!bValidVal)
                    {
                        m_bEditError = true;
                        row.SetValue(prop, prevVal);
                    }
                    // Update only changed item qty
                    else if (!value.Equals(qty))
                    {
                        string newVal = value.ToString();
                        m_bomUIMgr.SetPositionNumber(itemUIObj, newVal);
                        row.SetValue(prop, newVal);
                    }
                }
                else if (prop.Equals("ItemBomOrder_BomRow"))
                {
                    ItemUIObject parentUIObject = itemUIObj.Parent;
                    if (parentUIObject == null || !parentUIObject.IsItemRevision)
                        return;

                    bool unreservedParent = false;

                    // Ok, we don't want to reserve something that is already reserved or has already failed
                    // reservation
                    if (m_itemDataMgr.ItemFailedReserve(parentUIObject.ItemRevision.ItemRevision.EntityMasterId))
                    {
                        // this parent node can not be edited and has been reverted back to before any changes
                        // were made.  Users have been informed of this, return
                        return;
                    }

                    if (!m_itemDataMgr.IsReserved(parentUIObject.ItemRevision.ItemRevision))
                    {
                        // Need to reserve this row. Reserve the entire parent node, not just specific
                        // child node.
                        try
                        {
                            unreservedParent = m_bomUIMgr.ReserveItemUIObj(parentUIObject, false, true);
                        }
                        catch (Exception ex)
                        {
                            ItemRestrictionUtility.HandleException(ex, 14);
                            return;
                        }
                    }

                    int currentVal = itemUIObj.GetBomOrder(m_itemDataMgr);
                    int val;
                    try
                    {
                        // Text that cannot be parsed as an integer falls back to the current
                        // order, so SetBOMOrder is still called with an unchanged position.
                        val = int.Parse((string)value);
                    }
                    catch
                    {
                        val = currentVal;
                    }

                    m_bomUIMgr.SetBOMOrder(itemUIObj, false, val, unreservedParent);
                }

                m_bTreeCellChanging = false;
            }
            finally
            {
                // The guard is cleared in finally, so the early returns above and any exceptions
                // cannot leave editing locked out.
                m_bTreeCellChanging = false;
            }

            return;
        }

        private void m_itemsTreeListOptions_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_itemsTreeListOptions.EnableExplorerObjectMenus)
                return;

            BuildSelectionContextFromTree();

            Point location = new Point(e.X, e.Y);
            TreeListHitInfo hitInfo = m_ItemRevBomTreeList.CalcHitInfo(location);

            if (e.Button == MouseButtons.Right)
            {
                location = m_ItemRevBomTreeList.PointToScreen(location);

                // A right-click on the header or empty space only records the column for the
                // column commands. This does not happen in compare mode.
                if (hitInfo.HitInfoType == HitInfoType.Column ||
                        hitInfo.HitInfoType == HitInfoType.BehindColumn ||
                        hitInfo.HitInfoType == HitInfoType.Empty)
                {
                    if (!CompareMode)
                    {
                        if (hitInfo.HitInfoType == HitInfoType.Column)
                            m_currTreeColumn = hitInfo.Column;
                        else
                            m_currTreeColumn = null;

                        UpdateState();
                        return;
                    }
                }

                if (hitInfo.HitInfoType == HitInfoType.Row ||
                        hitInfo.HitInfoType == HitInfoType.Cell ||
                        hitInfo.HitInfoType == HitInfoType.RowIndicator)
                {
                    // Check for special cases like editing a quantity, etc.
                    // to update the context menu to reflect the expanded/collapsed state

                    ExplorerContextMenu expContextMenu = null;
                    TreeListColumn column = hitInfo.Column;

                    // test to check for edit within a quantity column
                    if (hitInfo.HitInfoType == HitInfoType.Cell &&
                        m_mode.IsEditOrNewMode() && column.FieldName.Equals("ItemQty_BomRow")
                        && m_contextMenuProvider != null && m_contextMenuProvider is EditCreateForm
                        && m_isEditableVersion && hitInfo.Node.ParentNode != null)
                    {
                        expContextMenu = CommandManager.CreateContextMenu(this,
                                ExplorerApp.Application.CommandConfiguration, "Item.BomQuantityContextMenu");
                    }
                    else if (m_bomSelectionContext != null && m_contextMenuProvider != null)
                    {
                        if (m_contextMenuProvider is EditCreateForm)
                        {
                            //  edit menu is for Copy and Cut Commands
                            expContextMenu = CommandManager.CreateContextMenu(this,
                                    ExplorerApp.Application.CommandConfiguration, m_bomContextMenu);
                        }
                    }
                    else if (this.Mode != ComponentMode.ADD_FROM_CO_MODE)
                    {
                        expContextMenu = CommandManager.CreateContextMenu(this,
                                ExplorerApp.Application.CommandConfiguration, m_bomContextMenu);
                    }

                    // In add-from-change-order mode, the related-item menu is the fallback when no
                    // other menu was chosen.
                    if (expContextMenu == null && Mode == ComponentMode.ADD_FROM_CO_MODE)
                        expContextMenu = CommandManager.CreateContextMenu(this,
                               ExplorerApp.Application.CommandConfiguration, "ItemForCO.AddRelatedItemTreeViewMenu");

                    expContextMenu = TreeContextMenuUtils.UpdateDynamicContext(hitInfo.Node, m_ItemRevBomTreeList, expContextMenu);

                    if (expContextMenu != null)
                    {
                        // store node in an act variable, not a selection set
                        // since load construction just happened, and
                        // dynamic context just updated
                        if (m_isEditableVersion)
                            m_overrideTreeListNode = hitInfo.Node;

                        expContextMenu.ShowPopup(Cursor.Position);
                        expContextMenu.CloseUp += TreeViewMenu_CloseUp;
                        expContextMenu.Dispose();
                    }
                }
            }
            else
            {
                // A left click on a column header is treated as a sort, which marks the view as
                // reordered and no longer in its restored order.
                if (hitInfo.HitInfoType == HitInfoType.Column)
                {
                    m_isReordered = true;
                    m_isRestoredOrder = false;
                    return;
                }

                if (!CompareMode && m_isEditableVersion && m_mode.IsEditOrNewMode() &&
                        hitInfo.HitInfoType == HitInfoType.Cell && hitInfo.Column.FieldName == "ItemIncluded_BomRow")
                {
                    // The Included checkbox is toggled from the cell's current value and applied
                    // to the whole selection, not only the clicked row.
                    bool included = !Convert.ToBoolean(hitInfo.Node.GetValue(hitInfo.Column));

                    try
                    {
                        m_bomUIMgr.SetIncluded((ExplorerSelectionContainer)SelectionSet, included);
                    }
                    catch (ItemUIObjectToMultiSelectionOperationFailuresException ex)
                    {
                        ItemRestrictionUtility.HandleItemUIObjectToMultiSelectionOperationFailuresException(ex,
                                Resource.CommitFailureDialogTitleSingular,
                                Resource.CommitFailureSingleInfoText, Resource.CommitFailureDialogTitlePlural,
                                Resource.CommitFailureMultipleInfoText, Resource.CommitFailureInfo2Text,
                                Resource.CommitFailureListHeaderText);

                        // This loop is to look through the errors and determine if the failure to reserve is actually
                        // a circular reference error.  It is not possible to commit an item if there is a circular
                        // reference, so we will disallow a save until the error is resolved
                        foreach (Exception exValue in ex.ExceptionsDictionary.Values)
                        {
                            if (exValue.Message == Resource.ErrorCircularReferenceDetected)
                            {
                                // It is possible that the exception is not coming from the BOM Control and then save
                                // could still be called.  Check this and disable the save functionality as a part of
                                // handling this error
                                EditCreateForm form = null;
                                // This walks up the parent chain to find the edit form that owns
                                // the control. A circular reference blocks saving there.
                                for (Control c = this; c != null && form == null; form = c as EditCreateForm, c = c.Parent);
                                if (form != null)
                                {
                                    form.SaveDisabledError = exValue;
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ItemRestrictionUtility.HandleException(ex, 14);
                    }
                }
            }
        }

        void TreeViewMenu_CloseUp(object sender, EventArgs e)
        {
            if (m_isEditableVersion)
            {
                m_overrideTreeListNode = null;
                BuildSelectionContextFromTree();
            }

            m_itemsTreeListOptions.OverrideFocusedNode = null;
            if (m_itemsTreeListOptions.SelectionSet != null)
                ((ExplorerSelectionContainer)m_itemsTreeListOptions.SelectionSet).OverrideSelection = null;
        }

        private void m_itemsTreeListOptions_PopulateComplete(object sender, EventArgs e)
        {
            IExplorerObject prevSelectedObj = null;

            // A selection saved before repopulating takes priority over the focused object. It is
            // used only once, then cleared.
            if (m_prevSelection != null)
            {
                prevSelectedObj = m_prevSelection;
                m_prevSelection = null;
            }
            else
                prevSelectedObj = m_itemsTreeListOptions.GetFocusedObject() as IExplorerObject;

            // if IExplorerObject is null there is no reason to search for it, also if the SelectionSet member is null then we
            // can not focus on the correct object because it is not set type, thus result in a crash, instead just bypass
            // the focus search test
            if (prevSelectedObj != null)
            {
                var keys = m_itemsTreeListOptions.GetTreeKeysFromExplorerObject(prevSelectedObj);
                // If several tree nodes show the same object, focus goes to the first one found.
                if (keys != null && keys.Count > 0)
                {
                    TreeListNode node = m_itemsTreeListOptions.GetTreeNodeFromKey(keys[0]);
                    m_ItemRevBomTreeList.Selection.Clear();
                    m_ItemRevBomTreeList.Selection.Add(node);
                    m_ItemRevBomTreeList.FocusedNode = node;
                }
            }
            RestoreTreeNodesSettings();
            if (BomNavigationSetup != null && m_isBomNavigationSetUp)
                BomNavigationSetup(this, new BomNavigationSetupArgs(m_treeDiffNodesList.Count, -1));
        }

        private void m_itemRevisionSelectionDropDownControl_SelectionChanged(object sender, EventArgs e)
        {
            PerformanceLoggingUtil.LogPerformanceMessage("ItemRevBomControl_ItemRevisionSelectionDropDownControlSelectionChanged_Start");

            ItemRevisionSelectionDropDownControl.IDataRow dataRow =
                    m_itemRevisionSelectionDropDownControl.GetSelectedDataRow() as
                        ItemRevisionSelectionDropDownControl.IDataRow;

            ItemService.BOMEffectiveRevision bomEffectiveRev;
            ItemService.ItemRevision itemRev;
            bool tipBomDisplayed;
            ItemRevisionSelectionDropDownControl.GetDataRowInfo(dataRow, m_itemDataMgr,
                    out bomEffectiveRev, out itemRev, out tipBomDisplayed);

            if (bomEffectiveRev == null || itemRev == null)
                return;

            bool selectionChanged = true;

            // Picking the same revision again (same master and revision id) still repopulates the
            // tree, but with selectionChanged set to false.
            if (this.m_prevSelectedItemRevision != null &&
                    this.m_prevSelectedItemRevision.EntityMasterId == itemRev.EntityMasterId &&
                    this.m_prevSelectedItemRevision.RevisionID == itemRev.RevisionID)
            {
                selectionChanged = false;
            }

            this.m_prevSelectedBomEffRev = bomEffectiveRev;
            this.m_prevSelectedItemRevision = itemRev;
            this.TipBomDisplayed = tipBomDisplayed;

            this.DateOfInterest = itemRev.CreateDate;
            this.CurrentlySelectedBOMDate = itemRev.CreateDate;

            // The minimum date is only limited for historical revisions. Tip view keeps the
            // picker's existing limit.
            if (!tipBomDisplayed)
                m_datePicker.Properties.MinValue = itemRev.CreateDate;

            // Make sure to ONLY set the BOM Type to Range Inclusive if new view is the tip view
            if (tipBomDisplayed)
                this.CurrentlySelectedBOMType = BomLink.BOMType.Eff_Inclusive_Non;
            else
                this.CurrentlySelectedBOMType = BomLink.BOMType.Eff_Non_Inclusive;

            // Setup data manager messaging for the new overridden item revision
            m_itemDataMgr.SetTargetOverrideItemIterationId(this.OverrideContextName,
                    itemRev.EntityIterationId);

            // The BOM type and the data manager's target iteration must be set before Repopulate,
            // which reads them.
            this.Repopulate(selectionChanged, true);

            if (SelectedRevisionChanged != null)
                SelectedRevisionChanged(this, new SelectedRevisionChangedEventArgs(bomEffectiveRev));
        }

        protected virtual void m_structureComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ImageComboBoxItem viewItem = m_structureComboBox.SelectedItem as ImageComboBoxItem;
                if (viewItem == null)
                    return;
                // A one-shot flag lets a programmatic view switch keep the occurrences. The next
                // user switch clears them again.
                if (m_ignoreClearOccurrence)
                {
                    m_ignoreClearOccurrence = false;
                }
                else
                {
                    m_itemDataMgr.ClearOccurrences();
                }
                if (viewItem.Value != null && m_activeView != viewItem.Value)
                {
                    // The old view is reset before the new one is activated, so only one view is
                    // active at a time.
                    if (m_activeView.IsActivated)
                    {
                        m_activeView.Reset();
                    }

                    m_activeView = viewItem.Value as BaseBomView;
                    UpdateState();
                    UpdateCustomizer();
                    m_activeView.Activate();
                }
            }
            catch (VaultServiceErrorException ex)
            {
                ItemRestrictionUtility.HandleException(ex, 21);
                // If switching views fails, compare mode is turned off. If that also fails, the
                // contents are cleared.
                try
                {
                    SetCompareToItemRev(null, m_compareDate, m_compareType);
                    ItemPreviewTabControl tabCtrl = Parent as ItemPreviewTabControl;
                    if (tabCtrl != null)
                    {
                        tabCtrl.BomDiffNavigator.SetCompareToItemRev(null);
                        tabCtrl.SetBomDiffNavVisibility(false);
                    }
                }
                catch (VaultServiceErrorException) // ignore exception, just avoid a crash
                {
                    this.ClearContents();
                }
            }
            catch (Exception ex)
            {
                ItemRestrictionUtility.HandleException(ex, 14);
            }
        }

        protected virtual bool SelectActiveView()
        {
            bool rebuildCustomizer = false;
            int index = -1;
            bool found = false;

            if (m_activeView != null)
            {
                foreach (ImageComboBoxItem item in m_structureComboBox.Properties.Items)
                {
                    ++index;
                    if (item.Value == m_activeView)
                    {
                        found = true;
                        break;
                    }
                }
            }

            // When the active view is not in the combo, the first entry is used. Index stays at -1
            // in that case, and line 844 then clears the combo selection.
            if (!found && m_structureComboBox.Properties.Items.Count > 0)
            {
                m_structureComboBox.SelectedIndex = 0;
                m_activeView = m_structureComboBox.Properties.Items[0].Value as BaseBomView;
                m_activeView.Reset();
            }

            m_structureComboBox.SelectedIndex = index;

            // Activating a view means the column customizer has to be rebuilt. The return value
            // tells callers this.
            if (!m_activeView.IsActivated)
            {
                m_activeView.Activate();
                rebuildCustomizer = true;
            }

            return rebuildCustomizer;
        }

        private void m_showRefDesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateCustomizer();
            UpdateBomViewCombo();
            SelectActiveView();
            UpdateState();
            SetOnOffRowFilterComboBoxEnable();
        }

        public bool CanShowRefDesignators { get; private set; }
        public bool ShowRefDesignators
        {
            get { return m_showRefDes; }
            set
            {
                m_showRefDes = value;
                SetOnOffRowFilterComboBoxEnable();
            }
        }

        public bool EnableRefDesignators(bool bShow)
        {
            bool rebuildCustomizer = false;
            m_showRefDes = bShow;
            UpdateCustomizer();
            UpdateBomViewCombo();
            rebuildCustomizer = SelectActiveView();
            UpdateState();
            SetOnOffRowFilterComboBoxEnable();

            return rebuildCustomizer;
        }

        private string ViewModeToContext()
        {
            if (m_bomGridViewStyle == null || m_bomTreeViewStyle == null)
                return null;

            // The context name is reduced to its base by removing every suffix, then rebuilt from
            // the active view: PartsOnly, then ShowRefDes (list views only), then the tree or grid
            // suffix.
            string newContext = m_bomTreeViewStyle.ContextName.Replace(BOM_TREE, String.Empty);
            newContext = newContext.Replace("ShowRefDes", String.Empty);
            newContext = newContext.Replace("PartsOnly", String.Empty);

            if (m_activeView is PartsOnlyListBomView)
                newContext += "PartsOnly";
            if (m_activeView is ListBomView && m_showRefDes)
                newContext += "ShowRefDes";
            newContext += (m_activeView is TreeBomView) ? BOM_TREE : BOM_GREED;

            return newContext;
        }

        private void UpdateCustomizer()
        {
            if (m_bomGridViewStyle != null && m_bomTreeViewStyle != null)
            {
                // Both customizers share one context that differs only in its Grid or Tree word,
                // which keeps their column layouts paired.
                m_itemsGridOptions.Customizer.Context = ViewModeToContext().Replace(
                        "Tree", "Grid");
                m_itemsTreeListOptions.Customizer.Context = m_itemsGridOptions.Customizer.Context.Replace(
                        "Grid", "Tree");
            }
            else
            {
                if ((m_activeView is PartsOnlyListBomView))
                {
                    // Parts Only BOM
                    m_itemsGridOptions.Customizer.Context = MECHANICAL_PARTSONLY_BOM_GRID_SERVICE_NAME;
                    m_itemsTreeListOptions.Customizer.Context = MECHANICAL_PARTSONLY_BOM_TREE_SERVICE_NAME;
                }
                else
                {
                    // Full Mechanical BOM
                    m_itemsGridOptions.Customizer.Context = MECHANICAL_BOM_GRID_SERVICE_NAME;
                    m_itemsTreeListOptions.Customizer.Context = MECHANICAL_BOM_TREE_SERVICE_NAME;
                }
            }
        }

        protected virtual void OnViewSelect(ViewSelectionEventArgs e)
        {
            if (ViewSelection != null)
                ViewSelection(this, e);
        }


        private void SaveChildIIDsOrder()
        {
            if (m_ItemRevBomTreeList != null)
            {
                m_savedChildIIDsOrder.Clear();   // clear last one
                // The root is assumed to be the first visible node. Only its direct item-revision
                // children are recorded, by iteration id.
                TreeListNode rootNode = m_ItemRevBomTreeList.GetNodeByVisibleIndex(0);
                if (rootNode == null)
                    return;
                TreeListNodes childRows = rootNode.Nodes;
                if (childRows == null)
                    return;
                foreach (TreeListNode child in childRows)
                {
                    ItemUIObject uiobj = child.Tag as ItemUIObject;
                    if (uiobj != null && uiobj.IsItemRevision)
                    {
                        m_savedChildIIDsOrder.Add(uiobj.ItemRevision.ItemRevision.IterationID);
                    }
                }
            }
        }
    }
}
