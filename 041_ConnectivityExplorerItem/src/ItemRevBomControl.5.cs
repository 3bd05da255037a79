using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Linq;

using DevExpress.XtraTreeList;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

using Autodesk.DataManagement.Client.Framework.Forms.Settings;

using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.Objects;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Item;
using Connectivity.Services.LifeCyclesAndRevisions;
using Connectivity.Request.Foundation.Object;
using Connectivity.Request.Foundation.LogicalOp;
using Connectivity.Request.Foundation.Selector;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Shared;
using Connectivity.Explorer.Foundation;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Request.Foundation.Entity;
using Autodesk.Connectivity.WebServices;
using System.IO;
using Connectivity.Request.Item;
using System.Xml.Serialization;

namespace Connectivity.Explorer.Item
{
    public partial class ItemRevBomControl : UserControl, Connectivity.Explorer.Document.IExportable,
    IPropertyEditor, IExplorerControl, ActiveControlObject, IPasteProvider, ICommandPlugin, ICustomExpandAll
    {

        #region Implementation
        #region EventHandlers

        /// <summary>
        /// AfterExpand event handler of the tree list.
        /// </summary>
        /// <param name="sender">sender object.</param>
        /// <param name="e">event listened.</param>
        private void m_ItemRevBomTreeList_AfterExpand(object sender, NodeEventArgs e)
        {
            // The path is built from the expanded node up to the root, so the key lists master
            // keys child-first, for example "42:17:3" for a node 42 under 17 under root 3.
            string name = getNodePath(e.Node);
            m_expandedNodePaths.Add(name);
        }

        /// <summary>
        /// Nodes whose Tag is not an ItemUIObject add nothing to the path; if no node on the chain
        /// has one, the result is an empty string.
        /// </summary>
        private string getNodePath(TreeListNode node)
        {
            List<long> names = new List<long>();
            for (TreeListNode current = node; current != null; current = current.ParentNode)
            {
                ItemUIObject itemObj = current.Tag as ItemUIObject;
                if (itemObj != null)
                {
                    names.Add(itemObj.MasterKey);
                }
            }
            return String.Join(":", names.ToArray());
        }


        /// <summary>
        /// Grid rows are mapped back to their ItemUIObject through the lookup table, so a row
        /// missing from that table comes back as null and is hidden by shouldFilterItem.
        /// </summary>
        private void m_ItemRevBomGridView_CustomRowFilter(object sender, DevExpress.XtraGrid.Views.Base.RowFilterEventArgs e)
        {
            var row = m_ItemRevBomGridView.GetRow(m_ItemRevBomGridView.GetRowHandle(e.ListSourceRow)) as DataRowView;
            DataRow dataRow = row.Row;
            ItemUIObject itemUIObj = m_rowToItemUIObjLookupTable[dataRow] as ItemUIObject;
            e.Visible = !shouldFilterItem(itemUIObj);
            // Handled is set only when the row is hidden, so rows that pass this filter remain
            // subject to the grid's own filtering.
            e.Handled = !e.Visible;
        }

        /// <summary>
        /// Returns true when the row should be hidden. A null item or no selection in the on/off
        /// combo hides the row; the root row is never hidden by the on/off setting.
        /// </summary>
        private bool shouldFilterItem(ItemUIObject itemUIObj)
        {
            ImageComboBoxItem comboItem = m_onOffRowFilterComboBox.SelectedItem as ImageComboBoxItem;
            if (itemUIObj == null || comboItem == null)
            {
                return true;
            }
            OnOffRowFilterBehavior onOffBehavior = (OnOffRowFilterBehavior)comboItem.Value;

            if (onOffBehavior == OnOffRowFilterBehavior.ShowBoth || itemUIObj.IsRootObject)
            {
                return false;
            }

            // ShowOffOnly hides rows that are included in the BOM, so only excluded rows remain.
            if (onOffBehavior == OnOffRowFilterBehavior.ShowOffOnly && itemUIObj.GetIsIncludedInBOM(m_itemDataMgr)) //BOM OFF
            {
                return true;
            }
            // ShowOnOnly hides rows that are excluded from the BOM.
            if (onOffBehavior == OnOffRowFilterBehavior.ShowOnOnly && !itemUIObj.GetIsIncludedInBOM(m_itemDataMgr)) //ON
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// Supply missing info for ItemRevision.DisplayVersionNumber
        /// </summary>
        private void SupplyItemRevisonDisplayVersion(ItemRevision itemRev)
        {
            // Zero is treated as "not yet known"; the value is then set to one past the version
            // number of the tip committed iteration, for example tip version 4 gives display
            // version 5.
            if (itemRev.DisplayVersionNumber == 0)
            {
                ItemRevision tipRev = ItemDataMgr.EditModeInstance.GetItemRevisionByIterationID(itemRev.TipCommittedIterationId);
                // If the tip iteration cannot be found, the display version is left at zero.
                if (tipRev != null)
                {
                    itemRev.DisplayVersionNumber = tipRev.VersionNumber + 1;
                }
            }
        }

        /// <summary>
        /// Populates a tooltip message for the BOM differences row highlighted
        /// </summary>
        public string GetBomDiffMessage(ItemUIObject.ItemUIDiffStates state, ItemRevision compareToItemRev, ItemRevision baseItemRev, ItemUIObject itemUIObj)
        {
            // Null means no tooltip; an empty string means a diff state with nothing to report.
            // Callers treat both the same way.
            string bomDiffTooltip = null;
            try
            {
                if (compareToItemRev == null || compareToItemRev.Equals(string.Empty))
                    return bomDiffTooltip;

                if (baseItemRev == null || baseItemRev.Equals(string.Empty))
                    return bomDiffTooltip;

                // For an added row the base revision comes first in the message and the compare-to
                // revision second; the deleted branch reverses that order with the same format
                // string.
                if (state == ItemUIObject.ItemUIDiffStates.ADDED)
                {
                    // Both revisions are filled in before formatting so the message does not show
                    // a display version of zero. This writes into the revision objects that were
                    // passed in.
                    SupplyItemRevisonDisplayVersion(compareToItemRev);
                    SupplyItemRevisonDisplayVersion(baseItemRev);
                    bomDiffTooltip = String.Format(Resource.IDS_BOMDIFF_STRUCTURAL, baseItemRev.Revision, baseItemRev.DisplayVersionNumber, baseItemRev.ItemNumber, compareToItemRev.Revision, compareToItemRev.DisplayVersionNumber, compareToItemRev.ItemNumber);
                }
                else if (state == ItemUIObject.ItemUIDiffStates.DELETED)
                {
                    SupplyItemRevisonDisplayVersion(compareToItemRev);
                    SupplyItemRevisonDisplayVersion(baseItemRev);
                    bomDiffTooltip = String.Format(Resource.IDS_BOMDIFF_STRUCTURAL, compareToItemRev.Revision, compareToItemRev.DisplayVersionNumber, compareToItemRev.ItemNumber, baseItemRev.Revision, baseItemRev.DisplayVersionNumber, baseItemRev.ItemNumber);
                }
                else if (state == ItemUIObject.ItemUIDiffStates.PROPCHANGED)
                {
                    //this function will be called if the base & compare item revisions are different, so check if row has diff state.
                    if (itemUIObj == null)
                    {
                        // With no row object there is nothing to list per property, so a generic
                        // data-difference message is returned.
                        bomDiffTooltip = Resource.IDS_BOMDIFF_DATA;
                        return bomDiffTooltip;
                    }

                    bomDiffTooltip = string.Empty;
                    bool isShowMessage = false;

                    // One line is written for each visible column whose property differs. Columns
                    // with a negative index and the icon column are skipped because there is no
                    // value to compare.
                    foreach (GridState.GridColumnData column in State.Columns)
                    {
                        if (column.Index < 0 || column.PropertyKey == "EntityIcon")
                            continue;

                        // Only values stored as a DataDifference count as changed; any other
                        // compare-to value is skipped.
                        var diffValue = itemUIObj.GetCompareToValue(column.PropertyKey) as DataDifference;
                        if (diffValue == null)
                            continue;

                        // Columns without a property definition are left out of the message.
                        PropertyDefinition propDefn = m_dataModelTree.PropertyProvider.Definitions[column.PropertyKey];
                        if (propDefn == null)
                            continue;

                        string propDisplayName = string.Format(Resource.IDS_DIFF_FOR_PROPERTY_MSG, propDefn.DisplayName);

                        string baseValueText = null;
                        // A null side is passed to the format as null, so the message shows
                        // nothing for it rather than a placeholder.
                        if (diffValue.Value1 != null)
                        {
                            baseValueText = diffValue.Value1.ToString();
                        }

                        string compareValueText = null;
                        if (diffValue.Value2 != null)
                        {
                            compareValueText = diffValue.Value2.ToString();
                        }

                        string diffInfo = String.Format(Resource.IDS_COMPARED_TO_STRING, baseValueText, compareValueText);
                        // Lines after the first are joined with a newline, so three changed
                        // properties give three lines with no trailing newline.
                        if (isShowMessage)
                        {
                            bomDiffTooltip = bomDiffTooltip + '\n' + propDisplayName + ' ' + diffInfo;
                        }
                        else
                        {
                            bomDiffTooltip = propDisplayName + ' ' + diffInfo;
                        }
                        isShowMessage = true;
                    }
                }
                else
                {
                    bomDiffTooltip = string.Empty;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return bomDiffTooltip;
        }

        private void m_customBomToolTipController_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            // Tooltips are built only while comparing or while editing; in any other mode the
            // event keeps its default info.
            if (!CompareMode && !Mode.IsEditOrNewMode())
                return;

            //initialize the passed tooltip to blank in this event handler
            DevExpress.Utils.ToolTipControlInfo retInfo = null;

            // In compare mode the grid and the tree are handled separately; any control other than
            // the grid is treated as the tree.
            if (CompareMode)
            {
                if (e.SelectedControl == m_ItemRevBomGridControl)
                {
                    try
                    {
                        GridView view = m_ItemRevBomGridControl.GetViewAt(e.ControlMousePosition) as GridView;
                        if (view == null) return;
                        GridHitInfo info = view.CalcHitInfo(e.ControlMousePosition);
                        if (info != null && info.InRow)
                        {
                            int rowHandle = info.RowHandle;

                            var compareToItemRev = m_bomUIMgr.GetCompareToItemRev();
                            ItemRevision baseItemRev = null;

                            // take the base item revision as the root item revision of the selection context
                            if (m_bomSelectionContext == null || m_bomSelectionContext.Root == null)
                            {
                                List<ItemUIObject> modelledTreeData = m_bomUIMgr.GetTreeData();
                                baseItemRev = modelledTreeData[0].ItemRevision.ItemRevision;
                            }
                            else
                                baseItemRev = m_bomSelectionContext.Root.ItemRevision.ItemRevision; //take the selection context since its recreated when user chooses tip

                            string bomDiffTooltip = null;
                            DataRowView rowView = view.GetRow(rowHandle) as DataRowView;
                            if (rowView != null)
                            {
                                ItemUIObject itemUIObj = m_rowToItemUIObjLookupTable[rowView.Row] as ItemUIObject;

                                if (itemUIObj != null && compareToItemRev != null && baseItemRev != null)
                                {
                                    ItemUIObject.ItemUIDiffStates state = itemUIObj.DiffState;

                                    bomDiffTooltip = GetBomDiffMessage(state, compareToItemRev, baseItemRev, itemUIObj);

                                    if (bomDiffTooltip != null && !bomDiffTooltip.Equals(string.Empty))
                                    {
                                        // The diff text is shown through the grid options' own
                                        // tooltip, while e.Info stays null in the finally block.
                                        m_itemsGridOptions.ToolTip = bomDiffTooltip;
                                        return;
                                    }
                                    else
                                    {
                                        m_itemsGridOptions.ToolTip = null;
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        // Runs on every exit, including the early returns, so the controller never
                        // gets its own tooltip info from this handler.
                        e.Info = retInfo;
                    }
                }
                else
                {
                    string bomDiffTooltip = null;
                    try
                    {
                        TreeListHitInfo hitInfo = m_ItemRevBomTreeList.CalcHitInfo(e.ControlMousePosition);

                        // Only column headers and cells produce a diff tooltip; a column hit with
                        // no node returns at the node check.
                        if (hitInfo != null && (hitInfo.HitInfoType == HitInfoType.Column || hitInfo.HitInfoType == HitInfoType.Cell))
                        {
                            var compareToItemRev = m_bomUIMgr.GetCompareToItemRev();
                            ItemRevision baseItemRev = null;

                            // take the base item revision as the root item revision of the selection context
                            if (m_bomSelectionContext == null || m_bomSelectionContext.Root == null)
                            {
                                List<ItemUIObject> modelledTreeData = m_bomUIMgr.GetTreeData();
                                if (modelledTreeData.Count > 0)
                                    baseItemRev = modelledTreeData[0].ItemRevision.ItemRevision;
                            }
                            else
                                baseItemRev = m_bomSelectionContext.Root.ItemRevision.ItemRevision; //take the selection context since its recreated when user chooses tip

                            TreeListNode node = hitInfo.Node;
                            if (node == null)
                                return;

                            ItemUIObject obj = node.Tag as ItemUIObject;
                            if (obj != null && compareToItemRev != null && baseItemRev != null)
                            {
                                bomDiffTooltip = GetBomDiffMessage(obj.DiffState, compareToItemRev, baseItemRev, obj);
                            }
                        }
                    }
                    finally
                    {
                        // The tree tooltip is cleared whenever no message was built, so an earlier
                        // message does not stay on a row that has no difference.
                        e.Info = retInfo;
                        if (bomDiffTooltip != null && !bomDiffTooltip.Equals(string.Empty))
                        {
                            m_itemsTreeListOptions.ToolTip = bomDiffTooltip;
                        }
                        else
                        {
                            m_itemsTreeListOptions.ToolTip = null;
                        }
                    }
                }
            }
            else if (Mode.IsEditOrNewMode() && e.SelectedControl == m_ItemRevBomTreeList)
            {
                string bomTooltip = null;
                try
                {
                    TreeListHitInfo hitInfo = m_ItemRevBomTreeList.CalcHitInfo(e.ControlMousePosition);

                    // In edit mode only cell hits are considered. The returns inside the try still
                    // run the finally block, which applies bomTooltip.
                    if (hitInfo != null && (hitInfo.HitInfoType == HitInfoType.Cell))
                    {
                        ItemUIObject itemUIObject = hitInfo.Node.Tag as ItemUIObject;
                        if (hitInfo.Column.FieldName == "ItemIncluded_BomRow" || hitInfo.Column.FieldName == "Number")
                        {
                            if (hitInfo.Column.FieldName == "ItemIncluded_BomRow")
                            {
                                // The root row has no on/off state of its own, so it gets no
                                // tooltip.
                                if (itemUIObject.IsRootObject)
                                {
                                    bomTooltip = null;
                                    return;
                                }
                                else
                                {
                                    // The tooltip matches the row's current on/off state, taken
                                    // from the data manager.
                                    if (itemUIObject.GetIsIncludedInBOM(m_itemDataMgr))
                                    {
                                        bomTooltip = Resource.IDS_BOM_ON_ROW_EDIT_TOOLTIP;
                                    }
                                    else
                                    {
                                        bomTooltip = Resource.IDS_BOM_OFF_ROW_EDIT_TOOLTIP;
                                    }
                                    return;
                                }
                            }
                            if (hitInfo.Column.FieldName == "Number")
                            {

                                // Components that cannot be assigned explain why in the Number
                                // column.
                                if (itemUIObject.IsBOMComponent && itemUIObject.BOMComponent.BOMComponent.IsUnassignable)
                                {
                                    bomTooltip = Resource.unassignableComponentReason;
                                    return;
                                }
                            }
                        }
                        else if (hitInfo.Column.FieldName != "Number" && hitInfo.Column.FieldName != "Thumbnail" &&
                                  hitInfo.Column.FieldName != "EntityIcon" && hitInfo.Column.FieldName != "CategoryGlyph" && hitInfo.Column.FieldName != "CategoryGlyph(Ver)" &&
                                  hitInfo.Column.FieldName != "StateGlyph" && hitInfo.Column.FieldName != "StateGlyph(Ver)" && hitInfo.Column.FieldName != "File!VaultStatus")
                        {
                            bomTooltip = m_itemDataMgr.GetEditErrorToolTip(itemUIObject, hitInfo.Column.FieldName);
                        }
                    }

                }
                finally
                {
                    e.Info = retInfo;
                    if (!string.IsNullOrEmpty(bomTooltip))
                        m_itemsTreeListOptions.ToolTip = bomTooltip;
                    else
                        m_itemsTreeListOptions.ToolTip = null;
                }
            }
        }

        private void m_ItemRevBomTreeList_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            TreeListNode node = m_ItemRevBomTreeList.FocusedNode;
            // Validation is skipped while no connection is available, which lets the edit through.
            if (node == null || ExplorerApp.Application.GetVdfConnection() == null)
                return;

            string fieldToBeChanged = m_ItemRevBomTreeList.FocusedColumn.FieldName;
            if (fieldToBeChanged == null)
            {
                return;
            }

            if (string.Compare(fieldToBeChanged, "ItemQty_BomRow") == 0)
            {
                // A null stored quantity skips validation and leaves the error flags as they were.
                object oldValue = node.GetValue("ItemQty_BomRow");

                if (oldValue == null)
                {
                    return;
                }

                // An unchanged value clears the error flags, so going back to the original value
                // undoes an earlier error.
                if (!oldValue.Equals(e.Value))
                {
                    // The cast assumes the quantity editor supplies a string.
                    bool valid = IsValidQty((string)e.Value);
                    if (!valid)
                    {
                        e.Valid = false;
                        e.ErrorText = Resource.IDS_INVALID_BOM_QTY_MSG;
                        // The options flag and m_bEditError are always set together; they tell the
                        // rest of the control that an invalid edit is pending.
                        m_itemsTreeListOptions.HasValidateError = true;
                        m_bEditError = true;
                        return;
                    }
                    else
                    {
                        m_itemsTreeListOptions.HasValidateError = false;
                        m_bEditError = false;
                    }
                    return;
                }
                else
                {
                    m_itemsTreeListOptions.HasValidateError = false;
                    m_bEditError = false;
                    return;
                }
            }
            else if (string.Compare(fieldToBeChanged, "ItemBomOrder_BomRow") == 0)
            {
                object oldValue = node.GetValue("ItemBomOrder_BomRow");

                if (oldValue == null)
                {
                    return;
                }

                if (!oldValue.Equals(e.Value))
                {
                    bool valid = true;
                    try
                    {
                        // Only the conversion result matters: any string that Convert.ToInt32
                        // rejects, such as "1.5", "abc" or a value beyond the Int32 range, fails
                        // validation. A null string converts to 0 and passes.
                        int displayValueInt = System.Convert.ToInt32((string)e.Value);
                    }
                    catch
                    {
                        valid = false;
                    }

                    if (!valid)
                    {
                        e.Valid = false;
                        e.ErrorText = Resource.IDS_INVALID_BOM_ORDER_MSG;
                        m_itemsTreeListOptions.HasValidateError = true;
                        m_bEditError = true;
                        return;
                    }
                    else
                    {
                        m_itemsTreeListOptions.HasValidateError = false;
                        m_bEditError = false;
                    }

                    return;
                }
                else
                {
                    m_itemsTreeListOptions.HasValidateError = false;
                    m_bEditError = false;
                    return;
                }
            }
            else if (string.Compare(fieldToBeChanged, "ItemIncluded_BomRow") == 0
                || string.Compare(fieldToBeChanged, "PositionNumber_BomRow") == 0)
            {
                // The on/off and position number fields are left to their own editors and never
                // change the error flags here.
                return; // These property is not DBProperty, So shouldn't be check it by below logic.
            }
            else
            {
                object oldValue = node.GetValue(fieldToBeChanged);

                // Treats null-to-null and equal values as no change, so nothing reaches the
                // constraint check.
                if ((oldValue == null && e.Value == null) || (oldValue != null && oldValue.Equals(e.Value)))
                {
                    m_itemsTreeListOptions.HasValidateError = false;
                    m_bEditError = false;
                    return;
                }
                PropertyDefinition propDef = Connectivity.Explorer.Framework.FoundationRequestWrapper.GetPropertyDefinition(fieldToBeChanged);
                ItemUIObject itemUIObject = node.Tag as ItemUIObject;

                // Without a property definition or a row object there is nothing to check against,
                // so the edit is accepted.
                if (propDef == null || itemUIObject == null)
                {
                    m_itemsTreeListOptions.HasValidateError = false;
                    m_bEditError = false;
                    return;
                }

                object newValue = e.Value;

                string message;
                // newValue is passed by reference and may be rewritten by the constraint check and
                // then by the type conversion.
                bool allowed = TestForConstraintViolation(propDef, itemUIObject, ref newValue, out message);

                // BOM-row properties are read from the BOM row; all other properties are read from
                // the item revision.
                IEntity entity = !PropertyUtils.IsBOMRowPropDef(propDef) ? itemUIObject.ItemRevision.ItemRevision : (IEntity)itemUIObject.BomRow;
                PropertyValues values = Connectivity.Explorer.Foundation.FoundationRequestWrapper.GetPropertyValues(new List<IEntity>() { entity }, new List<PropertyDefinition>() { propDef });
                object oldPropertyVal = values.GetValue(entity, propDef);

                // A constraint failure is ignored when both the new value and the stored value are
                // null, because clearing an already empty value changes nothing.
                if (!allowed)
                {
                    if (newValue == null && oldPropertyVal == null)
                        allowed = true;
                }

                // The type conversion runs only after the constraint check passes, so its message
                // replaces the constraint message only in that case.
                if (allowed)
                {
                    //converting data to the required data type
                    allowed = ConvertValueToProperDataType(propDef, oldPropertyVal, ref newValue, out message);

                }

                if (!allowed)
                {
                    e.Valid = false;
                    e.ErrorText = message;
                    m_itemsTreeListOptions.HasValidateError = true;
                    m_bEditError = true;
                    return;
                }
                else
                {
                    m_itemsTreeListOptions.HasValidateError = false;
                    m_bEditError = false;
                }
            }
        }

        /// <summary>
        /// Closing the editor clears any pending validation error, so a cancelled invalid edit does
        /// not block saving.
        /// </summary>
        private void m_ItemRevBomTreeList_HiddenEditor(object sender, EventArgs e)
        {
            // reset it; previous value not valid anymore with the ActiveEditor; let save pass through if nothing changed.
            m_itemsTreeListOptions.HasValidateError = false;
            m_bEditError = false;
        }

        /// <summary>
        /// DataChange event handler.
        /// </summary>
        /// <param name="sender">sender object.</param>
        /// <param name="args">DataChangeEventArgs listened.</param>
        public void OnDataChange(object sender, DataChangeEventArgs args)
        {
            // When the tip BOM is shown, the date of interest moves to now, so refreshed data
            // reflects the latest state.
            if (TipBomDisplayed)
            {
                //Update the DataTime if user choose to view the specific BOM.
                DateOfInterest = DateTime.Now;
            }
            bool refreshChild = false;

            var replacedItemRevs = new List<ItemRevision>();

            if (m_isEditableVersion)
            {
                // Shown rows are indexed by master ID; when several rows share a master ID, only
                // the first one is updated.
                Dictionary<long, ItemUIObject> getMasterId = new Dictionary<long, ItemUIObject>();
                ICollection tempList = null;
                if (m_activeView is ListBomView)
                {
                    tempList = m_itemsGridOptions.GetObjects();
                }
                else
                {
                    tempList = m_itemsTreeListOptions.GetObjects();
                }
                foreach (ItemUIObject itemObj in tempList)
                {
                    if (itemObj.ItemRevision != null && !getMasterId.ContainsKey(itemObj.ItemRevision.ItemRevision.MasterID))
                    {
                        getMasterId.Add(itemObj.ItemRevision.ItemRevision.MasterID, itemObj);
                    }
                }

                foreach (ExplorerChangeList.UpdateContext update in args.ChangeList.Updates)
                {
                    ItemRevisionExplorerObject item = update.Object as ItemRevisionExplorerObject;

                    if (item != null)
                    {

                        if (item != null && getMasterId.ContainsKey(item.ItemRevision.MasterID))
                        {
                            ItemUIObject sameObj = getMasterId[item.ItemRevision.MasterID];
                            // The row takes the updated revision in place; only root rows also
                            // trigger a new root list.
                            sameObj.ItemRevision = item;
                            List<ItemRevision> replacedRevs = new List<ItemRevision>(1);
                            replacedRevs.Add(item.ItemRevision);

                            //if ItemDataMgr is getting created, we need the check the below condition as ItemDataMgr's cacher would be empty
                            //Otherwise, we need to add this item revision to ItemDataMgr, as it would be used n the Bom refresh for fetching object
                            if (m_itemDataMgr != null)
                                m_itemDataMgr.AddItemRevisionsToCache(replacedRevs, true);

                            refreshChild = true;

                            if (sameObj.IsRootObject)
                            {
                                replacedItemRevs.Add(sameObj.ItemRevision.ItemRevision);
                            }
                        }
                    }
                }

                // A removal that hits the root row or any list row stops the loop and cancels the
                // refresh, even if updates above had asked for one.
                foreach (ExplorerChangeList.RemoveContext remove in args.ChangeList.Removals)
                {
                    ItemRevisionExplorerObject item = remove.Object as ItemRevisionExplorerObject;

                    if (item != null && getMasterId.ContainsKey(item.ItemRevision.MasterID))
                    {
                        ItemUIObject deleteObj = getMasterId[item.ItemRevision.MasterID];
                        if ((deleteObj.IsTreeObject && deleteObj.IsRootObject) || (!deleteObj.IsTreeObject))
                        {
                            refreshChild = false;
                            break;
                        }
                        else
                        {
                            refreshChild = true;
                        }
                    }
                }

                if (refreshChild)
                {
                    // Any refresh resets the shown BOM type to the design BOM.
                    CurrentlySelectedBOMType = BOMLinkAndRevisions.BOMType.DesignBOM;

                    if (m_activeView is ListBomView)
                    {
                        // The focused or first selected object is remembered before the view is
                        // rebuilt so it can be selected again.
                        m_prevSelection = m_itemsGridOptions.GetFocusedObject() as ItemUIObject;
                        if (m_bomUIMgr != null && replacedItemRevs.Count > 0)
                        {
                            m_bomUIMgr.SetRootItemRevisionList(replacedItemRevs, false, true);
                        }
                    }
                    else
                    {
                        TreeListMultiSelection selection = m_ItemRevBomTreeList.Selection;
                        if (selection != null && selection.Count > 0)
                            m_prevSelection = selection[0].Tag as IExplorerObject;
                        if (m_bomUIMgr != null && replacedItemRevs.Count > 0)
                        {
                            m_bomUIMgr.SetRootItemRevisionList(replacedItemRevs, true, true);
                        }
                    }

                    // The selection context is rebuilt after activation so that it reflects the
                    // refreshed rows.
                    m_activeView.Activate();
                    if (m_activeView is ListBomView)
                    {
                        BuildSelectionContextFromGrid();
                    }
                    else
                    {
                        BuildSelectionContextFromTree();
                    }
                }
            }
        }

        #endregion EventHandlers

        #region ComponentMode
        /// <summary>
        /// Gets all selected nodes on tree list control
        /// </summary>
        /// <returns></returns>
        public IList GetSelectedTreeListNodes()
        {
            if (m_activeView is TreeBomView)
            {
                // An override node, when set, replaces the real selection.
                if (m_overrideTreeListNode != null)
                {
                    var overrideTreeList = new List<TreeListNode>();
                    overrideTreeList.Add(m_overrideTreeListNode);
                    return overrideTreeList;
                }

                return m_ItemRevBomTreeList.Selection.ToList();
            }
            return null;
        }

        /// <summary>
        /// Called by DocumentRequestExtension on change of AddToCO
        /// Repopulates tree/list view to refresh the checkboxes
        /// </summary>
        /// <param name="updatedExplorerObjects">objects that AddToCO state is changed for</param>
        public void UpdateDataSourceAfterChangeCheckType(IList<IExplorerObject> updatedExplorerObjects)
        {
            // Only add-from-change-order mode refreshes the check boxes.
            if (Mode != ComponentMode.ADD_FROM_CO_MODE)
                return;

            if (m_activeView is TreeBomView)
            {
                //Deselect all rows
                m_ItemRevBomTreeList.Selection.Clear();

                //Refresh on tree list view
                m_itemsTreeListOptions.Apply();

            }
            else if (updatedExplorerObjects != null)
            {
                bool refreshView = false;
                foreach (var obj in updatedExplorerObjects)
                {
                    if (obj is ItemUIObject)
                    {
                        ItemUIObject item = obj as ItemUIObject;
                        m_itemsGridOptions.ReplaceObject(item, item, false);
                        refreshView = true;
                    }
                }

                //Refresh on list view
                if (refreshView)
                {
                    m_itemsGridOptions.Apply();
                }
            }
        }

        /// <summary>
        /// Called by DocumentRequestExtension when check box is checked/unchecked
        /// Checks if any of the selected objects has check box checked/unchecked
        /// based on the hasChecked, hasUnchecked flags
        /// </summary>
        /// <param name="explorerObject">The object to query AddToCO state from</param>
        /// <param name="hasChecked">has set to true, if the last item in the list is checked</param>
        /// <param name="hasUnchecked">has set to true, if the last item in the list is unchecked</param>
        public void QueryItemUIObjectCheckState(IExplorerObject explorerObject, ref bool hasChecked, ref bool hasUnchecked)
        {
            // Only the first matching state is reported, and a flag that is already set is never
            // reset, so callers collect results over several objects.
            if (explorerObject is ItemUIObject)
            {
                ItemUIObject item = explorerObject as ItemUIObject;
                if (item.ItemRevision.ItemRevision.AddToCO == ItemRevision.AddToCOTypes.Consider)
                {
                    hasChecked = true;
                    return;
                }
                if (item.ItemRevision.ItemRevision.AddToCO == ItemRevision.AddToCOTypes.Dont_Consider)
                {
                    hasUnchecked = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Called by DocumentRequestExtension when check box is checked
        /// Changes the AddToCO state of the object to addToCOType
        /// </summary>
        /// <param name="explorerObject">object to change the AddToCO state of</param>
        /// <param name="addToCOType">AddToCO state to set</param>
        /// <returns>true if the state was changed, false otherwise.</returns>
        public bool ChangeItemUIObjectCheckState(IExplorerObject explorerObject, ItemRevision.AddToCOTypes addToCOType)
        {
            if (explorerObject is ItemUIObject)
            {
                ItemUIObject item = explorerObject as ItemUIObject;

                // A Disallow state can never be changed, and setting the same state again returns
                // false.
                if (item.ItemRevision.ItemRevision.AddToCO != ItemRevision.AddToCOTypes.Disallow
                   && item.ItemRevision.ItemRevision.AddToCO != addToCOType)
                {
                    item.ItemRevision.ItemRevision.AddToCO = addToCOType;
                    return true;
                }
            }
            return false;
        }

        #endregion ComponentMode

        #region IExplorerControl Members


        public Connectivity.Explorer.Framework.ExplorerSelectionSet SelectionSet
        {
            get
            {
                if (m_activeView is ListBomView)
                {
                    if (m_itemsGridOptions != null)
                        return m_itemsGridOptions.SelectionSet;
                    return null;
                }

                if (m_itemsTreeListOptions != null)
                    return m_itemsTreeListOptions.SelectionSet;
                return null;
            }
        }

        public System.Windows.Forms.Control Control
        {
            get { return this; }
        }

        public void SetSelection(IExplorerObject selection, SetSelectionCallback callback)
        {
            // Only the list view accepts an external selection; the tree reports failure through
            // the callback.
            if (m_activeView is ListBomView)   // use list view rather than bom tree
            {
                m_itemsGridOptions.SetSelection(selection, callback);
            }
            else
            {
                if (callback != null) callback(false);
            }
        }

        public virtual void Deactivate()
        {
            // The data manager is dropped on deactivation; OnDataChange then skips its cache
            // update.
            m_itemDataMgr = null;

            ExplorerApp.Application.DataChange -= this.OnDataChange;
        }

        public ISelectionProvider SelectionProvider
        {
            get { return m_itemSelectionSet; }
        }


        public virtual void Activate(IExplorerObject activatedObject)
        {
            // The handler is removed before it is added, so repeated activation never subscribes
            // it twice.
            ExplorerApp.Application.DataChange -= this.OnDataChange;

            // Inside a dialog, data changes are followed only in read-only open mode.
            if (!IsInDialog || m_mode == ComponentMode.OPEN_READONLY_MODE)
            {
                ExplorerApp.Application.DataChange += this.OnDataChange;
            }

            m_itemRevisionSelectionDropDownControl.Enabled = true;
            m_datePicker.Enabled = true;
            m_structureComboBox.Enabled = true;
            m_onOffRowFilterComboBox.Enabled = true;
        }

        void Connectivity.Explorer.Framework.IExplorerControl.Refresh()
        {
        }
        #endregion

        #region ICommandPlugin Members

        public Connectivity.Explorer.Framework.CommandProviderSet CommandProviders
        {
            get
            {
                // Each view's provider set is built once and cached with this control as its paste
                // provider.
                if (m_activeView is ListBomView)
                {
                    if (m_gridCommandProviders == null)
                    {
                        m_gridCommandProviders = m_itemsGridOptions.DefaultProviderSet;
                        m_gridCommandProviders.PasteProvider = this;
                    }
                    return m_gridCommandProviders;
                }
                else
                {
                    if (m_treeCommandProviders == null)
                    {
                        m_treeCommandProviders = m_itemsTreeListOptions.DefaultProviderSet;
                        m_treeCommandProviders.PasteProvider = this;
                    }
                    return m_treeCommandProviders;
                }
            }
        }
        #endregion

        #region ICustomExpandAll

        private void customizer_PreCustomizerApplied(object sender, EventArgs e)
        {
            if (m_itemsTreeListOptions.Customizer != null && m_itemsTreeListOptions.Customizer.State != null)
            {
                m_itemsTreeListOptions.Customizer.State.OnGridAttached(m_itemsTreeListOptions.Customizer);
            }
        }

        private void customizer_CustomizerApplied(object sender, EventArgs e)
        {
            // The path-to-node map is cleared before the lookup tables are rebuilt for the newly
            // applied rows.
            m_pathToNode.Clear();

            //Save all of the rows to the lookup table
            SaveAllBomRowsToLookupTables();

            foreach (TreeListColumn column in TreeList.Columns)
            {
                // The control's own on/off filter replaces the column filters, and editor buttons
                // appear only while a cell is being edited.
                column.OptionsFilter.AllowFilter = false;
                column.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowOnlyInEditor;
            }


        }
        #endregion

        #region ICustomFilter

        private bool customizer_ShouldFilterNode(TreeListNode node, ref bool handled)
        {
            // A node that is already handled is left visible here.
            if (node == null || handled)
            {
                return false;
            }

            ImageComboBoxItem comboItem = m_onOffRowFilterComboBox.SelectedItem as ImageComboBoxItem;
            if (comboItem == null)
            {
                // Without a combo selection, or for nodes without an item, the node's current
                // visibility is kept.
                return !node.Visible;
            }

            ItemUIObject itemUIObj = node.Tag as ItemUIObject;
            if (itemUIObj == null)
            {
                return !node.Visible;
            }
            if (itemUIObj.IsRootObject)
            {
                // The root is marked handled so that no other filter hides it.
                handled = true;
                return false;
            }

            OnOffRowFilterBehavior onOffBehavior = (OnOffRowFilterBehavior)comboItem.Value;
            if (onOffBehavior == OnOffRowFilterBehavior.ShowBoth)
                return false;

            var shouldFilter = shouldFilterItem(itemUIObj);
            // Handled is set only when the node is hidden.
            handled = shouldFilter;
            return shouldFilter;
        }

        #endregion ICustomFilter

        #region Private methods

        /// <summary>
        /// cell value changed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_ItemRevBomTreeList_ColumnChanged(object sender, ColumnChangedEventArgs e)
        {
            //make sure that the first column, "Number" that has the expand/collapse button is visible
            foreach (TreeListColumn column in m_ItemRevBomTreeList.Columns)
            {
                if (column.FieldName.Equals("Number"))
                {
                    // Keeps Number first, because it holds the expand and collapse buttons.
                    if (column.VisibleIndex != 0)
                        column.VisibleIndex = 0;
                }
            }

        }


        /// <summary>
        /// Set the date picker and suppress the (event) handler
        /// </summary>
        /// <param name="dt"></param>
        private void SetDatePicker_SuppressEvent(DateTime dt)
        {
            // The flag makes m_datePicker_EditValueChanged ignore this programmatic change. An
            // exception while setting the date would leave the flag set.
            m_datePickerBeingSet = true;
            m_datePicker.DateTime = dt;
            m_datePickerBeingSet = false;
        }

        /// <summary>
        /// Date picker will not contain any timing info,
        /// so take that DatePicker value (always midnight) and
        /// adjust it to the last moment in the day.
        /// </summary>
        private void AdjustDatePickerValueToEndOfDay()
        {
            // The "today" setting is left as it is, so the latest BOM is still shown.
            if (IsDatePickerSetToToday())
                return;

            var dateTime = m_datePicker.DateTime;

            // date picker value goes to midnight, so the bom that's displayed is the
            // bom that was present at the beginning of the day.
            // we adjust the dateOfInterest to include the entire day to display a
            // useful result.
            DateTime endOfDay = dateTime.Date.AddDays(1).AddTicks(-1);

            SetDatePicker_SuppressEvent(endOfDay);
        }

        private void m_datePicker_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            //Preserve the "Effective at Latest Change" value only
            var strValue = e.Value.ToString();
            // Marking the value handled keeps the editor from parsing the "today" text as a date.
            if (IsValueToday(strValue))
            {
                e.Handled = true;
                return;
            }
        }

        private void m_datePicker_EditValueChanged(object sender, EventArgs e)
        {
            if (m_datePickerBeingSet)
                return;

            try
            {
                // The end-of-day adjustment must happen before Activate so the BOM is read for the
                // full day.
                AdjustDatePickerValueToEndOfDay();
                m_activeView.Activate();

                //store the current validated date.
                m_currentSelectedValidatedDate = m_datePicker.DateTime;
            }
            catch (Exception ex)
            {
                // trap error about latest bom effective
                // restore date back to what it was before an error was thrown
                if (Autodesk.DataManagement.Client.Framework.Library.ExceptionParser.GetErrorCode(ex).Trim().Equals(NO_EFFCTIVE_EXCEPTION_CODE))
                {
                    //This is a GetRevisionsAndBOM specific error, so move it here.
                    Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex, null);

                    // A date with no effective BOM is rolled back to the last date that loaded
                    // successfully, without raising this event again. Other errors are rethrown.
                    SetDatePicker_SuppressEvent(m_currentSelectedValidatedDate);

                }
                else
                    throw;
            }

            return;
        }
        #endregion Private methods
        #endregion Implementation
    }
}
