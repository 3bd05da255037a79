/*
 * Implements "save as" for the item edit dialog and shows the result in the same form in new mode.
 * It creates a new item revision that copies the current revision's description, title, unit,
 * category, item-revision BOM rows with their per-row user-defined property values, item
 * user-defined properties and uncloaked linked files. Pending edits are saved first, and the
 * command stops if that save fails or another item is in edit mode. On an exception the new
 * revision is deleted. Afterwards, a form that was in edit or new mode is put back into edit mode
 * unless one of those checks failed. OnUpdate enables the command only when the form is not in
 * edit mode.
 */
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Runtime;
using Connectivity.Services.Item;
using static Connectivity.Services.Item.BOMLinkAndRevisions;
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Autodesk.DataManagement.Client.Framework.Forms;
using PropertyRetrievalArguments = Connectivity.Explorer.Framework.PropertyProvider.PropertyRetrievalArguments;
using PropertyRetrievalValues = Connectivity.Explorer.Framework.PropertyProvider.PropertyRetrievalValues;

namespace Connectivity.Explorer.Item
{
    public class SaveAsFromDialogCommand : ItemRevCommandBase
    {
        /// <summary>
        /// From Dialog version of SaveAsItemCommand
        /// </summary>
        public override void OnExecute(ExplorerCommandContext context)
        {
            var form = ((Dictionary<string, object>)context.DynamicContext)["EditForm"] as EditCreateForm;
            SaveAsFromDialog(context, form);
        }

        /// <summary>
        /// Execute the "save as" operation.
        /// </summary>
        private static void SaveAsFromDialog(ExplorerCommandContext context, EditCreateForm form)
        {
            // Tracks whether drawing was suspended, so that catch and finally resume it only if it
            // was suspended and only once.
            bool draw = false;
            if (context == null || form == null)
                return;

            ItemDataMgr oMgr = form.ExplorerDataModel as ItemDataMgr;
            if (oMgr == null)
                return;

            bool formInEditMode = false;
            bool saveFailed = false;
            ItemRevision newItemRev = null;
            try
            {
                // Captured before the save, because the later SetMode call changes form.Mode; the
                // finally block uses it to decide whether to re-enter edit mode.
                formInEditMode = form != null && form.Mode.IsEditOrNewMode();

                // Save if editing or in an edit session.
                if (!SyncAndSaveEditCreateForm(true, context, oMgr, Resource.cmdItemSaveAsHint))
                {
                    // Setting saveFailed keeps the finally block from re-entering edit mode.
                    saveFailed = true;
                    return;
                }

                if (CheckIfOtherItemIsInEditMode())
                {
                    saveFailed = true;
                    return;
                }


                // check if there are other items in edit mode: This new command should simulate the exit edit command, destroying any other in edit items

                var oCurrentRev = oMgr.GetTargetItemRevision(false);

                // This return leaves saveFailed false, so a form that was in edit mode is still
                // put back into edit mode by the finally block.
                if (oCurrentRev == null) return; // unable to perform save as when there are no revision to get the properties from.

                form.SuppressDrawing();
                draw = true;

                // From here on the manager from ItemDataMgr.EditModeInstance is used, aimed at the
                // current revision's iteration; it becomes the form's data model near the end.
                oMgr = ItemDataMgr.EditModeInstance;
                oMgr.TargetItemIterationId = oCurrentRev.EntityIterationId;

                // always use latest revision to get the property values
                oCurrentRev = oMgr.GetLatestRev(oCurrentRev, true);

                // Create a new item revision
                if (CreateItemCommand.CreateItemRevision(oMgr, out newItemRev, false))
                {
                    // copy the property values 

                    newItemRev.Description = oCurrentRev.Description;
                    newItemRev.Title = oCurrentRev.Title;
                    newItemRev.Unit = oCurrentRev.Unit;
                    newItemRev.UnitOfMeasureId = oCurrentRev.UnitOfMeasureId;
                    newItemRev.CategoryId = oCurrentRev.CategoryId;


                    // Builds a read-only BOM tree rooted at the current revision; currentItemRow
                    // is that revision's row in it, and its children are the rows to copy.
                    List<ItemRevision> newItems = new List<ItemRevision> { oCurrentRev };
                    var allPropDefs = new Dictionary<string, List<IExplorerObject>>();

                    List<ItemIterationDependency> usedByItems = null;
                    List<ItemUIObject> roots;
                    BomUIMgr.StaticGenerateTree(oMgr, ComponentMode.OPEN_READONLY_MODE, newItems, out roots, out allPropDefs, false, null, out usedByItems, DateTime.MinValue);

                    var currentItemRow = roots != null && roots.Count > 0 ? ItemUIObject.GetItemUIObjectForItemRevision(roots[0], oCurrentRev) : null;

                    // copy bom children.

                    var newBomItemRevision = new ItemRevisionExplorerObject(newItemRev);
                    var row = BomRow.CreateRootRow(ConnectionManager.Instance.Connection, newItemRev.ServerState);
                    // Root node for the new revision's BOM, created in new mode; the BOM add below
                    // is made against it.
                    var rootNode = new ItemUIObject(newBomItemRevision, null, row, newItemRev.IterationID, ComponentMode.NEW_MODE);

                    // bom copy 
                    PropertyRetrievalValues values = null;
                    List<PropertyDefinition> userDefinedPropertyDefinitions = null;

                    // User-defined property values of every child are read now, before the copy,
                    // and applied to the matching new rows further down.
                    if (currentItemRow.GetChildren() != null && currentItemRow.GetChildren().Count > 0)
                    {
                        // Need to get the UDPs for this object type so that we can retrieve the property values
                        ItemBomObjectType objectType = (ItemBomObjectType)ExplorerApp.Application.ExplorerTypeManager[typeof(ItemUIObject)];
                        objectType.SetDataMgr(oMgr);

                        userDefinedPropertyDefinitions = objectType.GetUserDefinedPropertyDefinitions();

                        //Use BOMHelper method to add item to BOM
                        List<BOMHelper.UpdatedBomAssociationData> assocsToAdd = new List<BOMHelper.UpdatedBomAssociationData>();

                        var bomChildren = currentItemRow.GetChildren();
                        // Fetch UDPs for each child

                        values = objectType.GetPropertyValues(new PropertyRetrievalArguments(bomChildren.ToArray(), userDefinedPropertyDefinitions));

                        foreach (var obj in bomChildren)
                        {
                            // Only children that are item revisions are re-added to the new BOM,
                            // though property values were read for all children.
                            if (obj.IsItemRevision)
                            {
                                // Each association reuses the row's Original values, so quantity,
                                // static flag, BOM inclusion, order and position number match the
                                // source row.
                                var association = new BOMHelper.UpdatedBomAssociationData(
                                    obj.ItemRevision.ItemRevision
                                    , obj.OriginalQuantity
                                    , obj.OriginalIsStatic
                                    , obj.OriginalIsIncludedInBOM
                                    , obj.OriginalBOMOrder
                                    , obj.OriginalPositionNumber
                                    );
                                assocsToAdd.Add(association);
                            }
                        }

                        if (assocsToAdd.Count > 0)
                            BOMHelper.BOMAddItems(oMgr, rootNode, assocsToAdd);

                        // Re-generate the tree from the DB to make sure that the BOM has been added correctly 
                        // and properly set the OriginalQuantity and OriginalIsStatic properties
                        List<ItemUIObject> newItemRows = null;
                        List<ItemRevision> items = new List<ItemRevision> { newItemRev };
                        BomUIMgr.StaticGenerateTree(oMgr, ComponentMode.OPEN_READONLY_MODE, items, out newItemRows, out allPropDefs, false, null, out usedByItems, DateTime.MinValue);
                        // rootNode now points at the regenerated root of the new revision, whose
                        // children are the rows just added.
                        rootNode = newItemRows[0];
                    }

                    //Copying user defined properties to new item version. 
                    var selectedUserDefinedPropertyItems = oMgr.PropertyManager.GetUDPs(oCurrentRev.EntityIterationId).GetPropertyItemList();

                    // Item-level values are written straight to the server with
                    // UpdateItemProperties, unlike the BOM row values, which are only added as
                    // uncommitted changes.
                    if (selectedUserDefinedPropertyItems != null && selectedUserDefinedPropertyItems.Count > 0)
                    {
                        long[] definitionIDs;
                        long[] revIDs;
                        object[] valueList;
                        ItemPropertyMgr.GetPropertyArrays(oCurrentRev, selectedUserDefinedPropertyItems, out definitionIDs, out revIDs, out valueList);

                        List<long> newRevIDList = new List<long>();
                        List<long> propDefIDList = new List<long>();
                        List<object> valueList2 = new List<object>();
                        if (definitionIDs != null && revIDs != null && valueList != null)
                        {
                            for (int i = 0; i < definitionIDs.Length; i++)
                            {
                                // Only entries whose definitionIDs value equals the current
                                // revision's Id are kept. Each one is written for the new
                                // revision's Id, with revIDs[i] as the property definition and
                                // valueList[i] as the value. For example, with definitionIDs {7,
                                // 9} and a current revision Id of 7, only index 0 is sent.
                                if (definitionIDs[i] == oCurrentRev.Id)
                                {
                                    newRevIDList.Add(newItemRev.Id);
                                    propDefIDList.Add(revIDs[i]);
                                    valueList2.Add(valueList[i]);
                                }
                            }
                            // No server call is made when no entry matched.
                            if (newRevIDList.Count != 0)
                            {
                                ItemServices.Instance.UpdateItemProperties(ConnectionManager.Instance.Connection,
                                                newRevIDList.ToArray(), propDefIDList.ToArray(), valueList2.ToArray());
                            }
                        }

                    }

                    // Copy File references
                    var fas = oCurrentRev.GetFileAssociations(ConnectionManager.Instance.Connection,
                                                              FileAssociation.AssociationType.Link);
                    if (fas != null)
                    {
                        var newFas = new List<FileAssociation>();

                        foreach (var fa in fas)
                        {
                            // Cloaked associations are skipped; only the remaining links are added
                            // to the new revision.
                            if (!fa.FileCloaked)
                            {
                                newFas.Add(fa);
                            }
                        }

                        // When fas is non-null but every entry is cloaked, both calls still run
                        // with an empty list.
                        newItemRev.AddFileAssociations(newFas);

                        // IsFileAssociation set false because no need to check for checkout.
                        oMgr.UpdateFileAssociations(newItemRev, false, true);
                    }

                    // Switch to new item
                    form.ExplorerDataModel = oMgr;
                    // The form now shows the new revision in new mode, with oMgr as its data
                    // model.
                    form.SetMode(ComponentMode.NEW_MODE);
                    form.SetItemRevision(newBomItemRevision);

                    if (values != null && values.ExplorerObjects.Any())
                    {
                        foreach (var child in rootNode.GetChildren())
                        {
                            IExplorerObject resultBOMChild = null;
                            foreach (ItemUIObject origChild in values.ExplorerObjects)
                            {
                                // A new row matches an original row with the same item revision or
                                // BOM component Id and the same OriginalBOMOrder. The order test
                                // keeps repeated uses of one item apart: item 42 at orders 1 and 3
                                // matches its own order 1 and order 3 source rows.
                                if ((origChild.IsItemRevision && child.IsItemRevision && origChild.ItemRevision.Id == child.ItemRevision.Id) ||
                                   (origChild.IsBOMComponent && child.IsBOMComponent && origChild.BOMComponent.Id == child.BOMComponent.Id))
                                {
                                    if (origChild.OriginalBOMOrder == child.OriginalBOMOrder)
                                    {
                                        resultBOMChild = origChild;
                                        break;
                                    }
                                }
                            }

                            if (resultBOMChild != null && values.HasValues(resultBOMChild))
                            {
                                foreach (var key in values.GetValueKeys(resultBOMChild))
                                {
                                    var value = values.GetValue(resultBOMChild, key);
                                    // Each stored value is recorded as an uncommitted change on
                                    // the new row against the user-defined property with the same
                                    // SystemName, and the BOM control is refreshed after every
                                    // value.
                                    var udp = userDefinedPropertyDefinitions.First(propDef => propDef.SystemName == key);
                                    oMgr.AddUncommittedPropValueChange(child, udp, value);
                                    form.TabControl.BomControl.RefreshData(rootNode.ItemRevision.ItemRevision);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Deletes the revision created above so a failed save as leaves no partial copy.
                if (newItemRev != null && oMgr != null)
                {
                    oMgr.DeleteItemIteration(newItemRev);
                }

                if (draw)
                {
                    form.ResumeDrawing();
                    // Cleared so the finally block does not resume drawing a second time.
                    draw = false;
                }
                ItemRestrictionUtility.HandleException(ex, (long)ItemRestrictionUtility.ItemCommandEnum.SaveAs);
            }
            finally
            {
                // Runs after success, exceptions and early returns alike, except when the save or
                // the other-item check set saveFailed.
                if (!saveFailed && form != null && formInEditMode)
                {
                    var editCommand = new EditFromDialogCommand();
                    editCommand.EnterEditMode(form);
                }
                if (draw)
                {
                    form.ResumeDrawing();
                }
            }
        }

        /// <summary>
        /// Apply command-state modification rules.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="commandState">Visible by default.</param>
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            commandState.Visible = true;
            commandState.Enabled = false;
            var form = ((Dictionary<string, object>)context.DynamicContext)["EditForm"] as EditCreateForm;
            if (context == null || form == null)
                return;

            // While the form is in edit mode the command stays visible but disabled.
            if (form.IsInEditMode())
            {
                return;
            }

            commandState.Enabled = true;
        }
    }
}
