/*
 * Turns on a BOM branch starting from one selected row and reports the rows this affected.
 * OnUpdate and OnExecute share the base class's EnableBomEdit check with false. OnExecute refuses
 * a row whose BOM component is unassignable and shows a restrictions dialog instead. Otherwise it
 * calls TurnBOMBranchOn on the BomUIMgr, receives the updated rows, and lists one entry per BOM
 * link in a second restrictions dialog.
 */
namespace Connectivity.Explorer.Item
{
    using Autodesk.DataManagement.Client.Framework;
    using Autodesk.DataManagement.Client.Framework.Forms;
    using Connectivity.Common;
    using Connectivity.Explorer.Framework;
    using Connectivity.Explorer.Document;
    using Connectivity.Services.Item;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    
    internal class BOMTurnBranchOnCommand : ItemRevCommandBase
    {
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            commandState.Visible = true;
            commandState.Checked = false;
            commandState.Enabled = EnableBomEdit(context, false);
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            PerformanceLoggingUtil.LogPerformanceMessage("BOMTurnBranchOnCommand_OnExecute_Start");

            EditCreateForm form = GetForm(context);
            if (form == null) { return; }

            ItemRevBomControl bomControl = form.TabControl.BomControl;

            if (!EnableBomEdit(context, false))
            {
                return;
            }

            // Uses the BOM control's own selection rather than the context's selection set.
            ExplorerSelectionSet selectionSet = bomControl.SelectionSet;
            if (selectionSet == null) { return; }

            // The command acts on one row; when the single selection is missing or is not an
            // ItemUIObject, nothing happens.
            ItemUIObject item = selectionSet.GetSingleSelection() as ItemUIObject;
            if (item == null) { return; }

            // An unassignable component cannot be turned on
            if (item.BOMComponent != null && item.BOMComponent.BOMComponent.IsUnassignable)
            {
                ArrayList arrayList = new ArrayList();
                arrayList.Add(new Connectivity.Explorer.Framework.RestrictionsDialog.RestrictionReasonPair(item.Name, Resource.unassignableComponentReason));
                Connectivity.Explorer.Framework.RestrictionsDialog restrictionsDlg = RestrictionUtil.BuildRestrictionsForm(arrayList, Resource.unassignableTurnBranchOnTitle, Resource.unassignableTurnBranchOnInfoText, null, null, null);
                DialogResult dialogResult = restrictionsDlg.ShowDialog();
                // The dialog result is not used; the command ends without changing the BOM.
                return;
            }

            // Turn the branch on
            List<ItemUIObject> updateItems = new List<ItemUIObject>();
            BomUIMgr bomModel = GetBomUIMgr(context);

            try
            {
                // The out list collects the rows the operation updated and feeds the report below.
                bomModel.TurnBOMBranchOn(item, out updateItems);
            }
            catch (Exception ex)
            {
                ItemRestrictionUtility.HandleException(ex, 2L);
                // After a failure no list of affected rows is shown.
                return;
            }

            // Alert the users to the impacted objects
            List<ItemUIObject> unassignableBranchUnsets = updateItems.GroupBy(x => x.ItemBOMLinkId)
                                                                     .Select(y => y.First()).ToList();

            // The grouping above keeps the first row per ItemBOMLinkId in first-seen order, so
            // three rows with links 5, 5 and 8 give two entries. The dialog opens only when at
            // least one entry remains.
            if (unassignableBranchUnsets != null && unassignableBranchUnsets.Count > 0)
            {
                ArrayList arrayList = new ArrayList();

                foreach (ItemUIObject unit in unassignableBranchUnsets)
                {
                    // Each entry formats the row's name with its parent's name through the display
                    // resource.
                    arrayList.Add(new Connectivity.Explorer.Framework.RestrictionsDialog.
                        RestrictionReasonPair(String.Format(Resource.unassignableComponentEntityDisplay, unit.Name, unit.Parent.Name),
                        Resource.unassignableComponentReason));
                }

                // Both singular and plural info texts are supplied to the dialog builder.
                Connectivity.Explorer.Framework.RestrictionsDialog restrictionsDlg =  RestrictionUtil.BuildRestrictionsForm(arrayList,
                                                                     Resource.unassignableTurnBranchOnPostTitle,
                                                                     Resource.unassignableTurnBranchOnInfoTextSingle,
                                                                     Resource.unassignableTurnBranchOnInfoTextPlural,
                                                                     null,
                                                                     null);

                DialogResult dialogResult = restrictionsDlg.ShowDialog();
                
            }

           
        }

    }
}
