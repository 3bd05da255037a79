/*
 * Packages the selected item revisions through the inherited pack-and-go command. OnUpdate enables
 * the command only when ValidateSelection accepts the selection and the active item window, if
 * any, is not in new mode. GetViewModel then builds the item view model from GetItemRevisions.
 * That method takes item revisions directly and BOM rows through their ItemRevision, and it keeps
 * one revision per master id.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using static Autodesk.DataManagement.Client.Framework.Forms.Library;
using Library = Autodesk.DataManagement.Client.Framework.Forms.Library;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Item;
using Connectivity.Application.VaultBase;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Item
{
    [AssociatedObjectType(Type = typeof(Item.ItemRevisionExplorerObject))]
    public class PackAndGoItemsCommand : Document.PackAndGoCommand
    {
        public PackAndGoItemsCommand()
        {
            m_dialogHelpKeyword = "ID_pspngitemref.htm";
        }

        protected override Document.ViewModel.IPackAndGo GetViewModel(ExplorerCommandContext context)
        {
            // An empty or missing selection reaches the view model as an empty list.
            return new ViewModel.PackAndGoItemImpl(GetItemRevisions(context));
        }

        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            try
            {
                // Defaults are visible and disabled, so every early return and any exception
                // leaves the command shown but unusable.
                commandState.Visible = true;
                commandState.Enabled = false;

                // Disabled while an edit-mode dialog exists or when any selected object is neither
                // an item revision nor an included item-revision BOM row.
                if (!ValidateSelection(context))
                    return;

                if (context != null && context.ActiveControl != null && context.ActiveControl.Control != null && 
                    context.ActiveControl.Control is EditCreateForm)
                {
                    // Items in a form still in new mode are not packaged.
                    if (((EditCreateForm) context.ActiveControl.Control).Mode.Equals(ComponentMode.NEW_MODE))
                        return;
                }

                commandState.Enabled = true;
            }
            catch (Exception ex)
            {
                // An exception is shown to the user and the command stays disabled.
                Library.ShowError(ex);
            }
        }

        /// <summary>
        /// Returns one revision per master id. When several share a master id, the one with the
        /// latest CreateDate wins, for example the newer of two revisions of the same item.
        /// </summary>
        private List<ItemRevisionExplorerObject> GetItemRevisions(ExplorerCommandContext context)
        {
            List<ItemRevisionExplorerObject> itemRevs = new List<ItemRevisionExplorerObject>();
            var selection = context.CurrentSelectionSet;
            // With no selected objects, an empty list is returned.
            if (selection != null && selection.Objects.Count > 0)
            {
                foreach (var item in selection.Objects)
                {
                    ItemRevisionExplorerObject itemRev = null;
                    if (item is ItemRevisionExplorerObject)
                    {
                        itemRev = item as ItemRevisionExplorerObject;
                    }
                    else if (item is ItemUIObject && ((item as ItemUIObject).OriginalIsIncludedInBOM))
                    {
                        itemRev = (item as ItemUIObject).ItemRevision;
                    }

                    if (itemRev != null)
                    {
                        ItemRevisionExplorerObject itemRev2 = null;
                        // A linear scan finds the entry already kept for this master id, if there
                        // is one.
                        foreach (ItemRevisionExplorerObject itemRevTem in itemRevs)
                        {
                            if (itemRevTem.ItemRevision.MasterId == itemRev.ItemRevision.MasterId)
                            {
                                itemRev2 = itemRevTem;
                                break;
                            }
                        }
                        if (itemRev2 == null)
                        {
                            itemRevs.Add(itemRev);
                        }
                        else if (itemRev2.ItemRevision.CreateDate < itemRev.ItemRevision.CreateDate)
                        {
                            itemRevs.Remove(itemRev2);
                            itemRevs.Add(itemRev);
                        }
                    }
                }
            }

            return itemRevs;
        }

        private bool ValidateSelection(ExplorerCommandContext context)
        {
            // While any edit-mode dialog is open, the command is refused whatever the selection.
            if (EditCreateForm.EditModeDialogExists)
                return false;

            var selection = context.CurrentSelectionSet;
            if (selection != null && selection.Objects != null && selection.Objects.Count > 0)
            {
                foreach (var item in selection.Objects)
                {
                    // Deal with item or baseline item
                    var uiObj = item as ItemUIObject;
                    if (!(item is ItemRevisionExplorerObject))
                    {
                        // A BOM row passes only if it was originally included in the BOM and is
                        // itself an item revision. Any other kind of object rejects the whole
                        // selection.
                        if (uiObj == null || uiObj.OriginalIsIncludedInBOM == false || !uiObj.IsItemRevision)
                        {
                            return false;
                        }
                    }
                }
                // True only when every selected object passed. A null or empty selection falls
                // through to false.
                return true;
            }
            return false;
        }
    }
}
