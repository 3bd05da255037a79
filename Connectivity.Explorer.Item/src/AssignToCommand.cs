/*
 * Reassigns selected BOM rows or new item revisions to another item revision. OnUpdate and
 * OnExecute share CommonValidate, which combines the base BOM edit check with a classification of
 * the selection. OnExecute builds a target list from either the object given to the constructor or
 * the selection minus unassignable components. It takes the assignee from the constructor's source
 * object or from a single-select advanced search, then hands the work to the BOM editor. When the
 * source was a BOM row, it also copies that row's user-defined property values onto the assignee.
 * The constructor-supplied fields are cleared in finally, so the next run starts from the plain
 * selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using static Connectivity.Explorer.Framework.PropertyProvider;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.Item
{
    [AssociatedObjectType(Type = typeof(ItemUIObject))]
    [AssociatedObjectType(Type = typeof(BOMComponentExplorerObject))]
    public class AssignToCommand : ItemRevCommandBase
    {
        /// <summary>
        /// Result of AssignToValidate's classification of the current selection. Only kInvalid
        /// disables the command.
        /// </summary>
        enum selectionType
        {
            kInvalid,
            /// <summary>
            /// A single root item revision that is new.
            /// </summary>
            kOnlyNewRoot,
            /// <summary>
            /// Returned when the loop met no BOM component, meaning every object was a new non-root
            /// item revision. An empty selection also lands here.
            /// </summary>
            kAllNewItems,
            /// <summary>
            /// Returned when every selected object was a BOM component.
            /// </summary>
            kAllComponents
        }

        private ExplorerCommandContext m_context;
        /// <summary>
        /// Set only by the second constructor. A null source makes OnExecute run the full selection
        /// check and ask for the assignee through a search dialog.
        /// </summary>
        private ItemUIObject m_targetUIObj;
        private IExplorerObject m_sourceExpObj;

        public AssignToCommand()
        {
        }

        public AssignToCommand(ItemUIObject targetUIObj, IExplorerObject sourceExpObj)
        {
            m_targetUIObj = targetUIObj;
            m_sourceExpObj = sourceExpObj;
        }

        /// <summary>
        /// Classifies the selection. The one-object new-root case is tested first. Otherwise each
        /// object must be an ItemUIObject and either a BOM component or a new non-root item
        /// revision, or the result is kInvalid. isAllItems turns false on the first BOM component
        /// and isAllNewChildren on the first new non-root revision. Once both are false, the
        /// selection was mixed and is rejected at once. Example: two BOM components leave
        /// isAllItems false and isAllNewChildren true, giving kAllComponents.
        /// </summary>
        private selectionType AssignToValidate(ArrayList objects)
        {
            // this case is where they are trying to assign some one to a new item that they just created
            if (objects.Count == 1 && objects[0] is ItemUIObject && (objects[0] as ItemUIObject).IsItemRevision && (objects[0] as ItemUIObject).IsRootObject && (objects[0] as ItemUIObject).ItemRevision.ItemRevision.IsNew)
                return selectionType.kOnlyNewRoot;

            bool isAllItems = true;
            bool isAllNewChildren = true;
            foreach (Object obj in objects)
            {
                if (obj is ItemUIObject)
                {
                    if ((obj as ItemUIObject).IsBOMComponent)
                        isAllItems = false;
                    else if ((obj as ItemUIObject).IsItemRevision && (obj as ItemUIObject).ItemRevision.ItemRevision.IsNew && !(obj as ItemUIObject).IsRootObject)
                        isAllNewChildren = false;
                    else
                        return selectionType.kInvalid;

                    if (isAllItems || isAllNewChildren)
                        continue;
                    else
                        return selectionType.kInvalid;
                }
                else
                    return selectionType.kInvalid;
            }

            if (isAllItems)
                return selectionType.kAllNewItems;
            if (isAllNewChildren)
                return selectionType.kAllComponents;

            return selectionType.kInvalid;
        }

        /// <summary>
        /// Used by both OnUpdate and OnExecute, so the command is only enabled, and only runs from
        /// the selection, when both the base edit check and the classification pass.
        /// </summary>
        private bool CommonValidate(ExplorerCommandContext context)
        {
            //Standard Edit command check
            if (!EnableBomEdit(context, true))
                return false;
            
            // standard check for edit state of form and if components exist
            // special cases for assign to (either 1 item not in edit mode with new item assigned or multiple selected BOM otems)
            if (AssignToValidate(context.CurrentSelectionSet.Objects) == selectionType.kInvalid)
                return false;

            // if we made it this far, we can assume its enabled
            return true;
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            PerformanceLoggingUtil.LogPerformanceMessage("AssignToCommand_OnExecute_Start");
            // Declared outside the try so the failure handler can put the assignee's name into its
            // message.
            ItemRevisionExplorerObject selItemRevExpObj = null;
            try
            {
                EditCreateForm form = GetForm(context);
                if (form == null)
                    return;
                
                IBomEditor bomEditor = form.TabControl.BomControl.BomEditor;
                m_context = context;

                // null means we did not come from the context menu so we need to run the standard
                // check for components and that edit is enabled
                if (m_sourceExpObj == null && !CommonValidate(context))
                    return;

                // build list of targets to be modified
                List<ItemUIObject> targets = new List<ItemUIObject>();
                ArrayList invalidTargets = new ArrayList();
                // A target given through the constructor skips the unassignable filter.
                // Non-ItemUIObject selections are silently dropped.
                if (m_targetUIObj != null)
                    targets.Add(m_targetUIObj);
                else
                {
                    // Filter for unassignable components
                    foreach (object selObj in context.CurrentSelectionSet.Objects)
                    {
                        ItemUIObject obj = selObj as ItemUIObject;
                        if (obj != null)
                        {
                            // Unassignable components are not assigned. Each one is recorded with
                            // a display name, built from its own name and its parent's name, plus
                            // a reason for the restrictions dialog.
                            if (obj.BOMComponent != null && obj.BOMComponent.BOMComponent.IsUnassignable)
                            {
                                invalidTargets.Add(new RestrictionsDialog.RestrictionReasonPair(string.Format(Resource.unassignableComponentEntityDisplay, obj.Name, obj.Parent.Name), Resource.unassignableComponentReason));
                            }
                            else
                            {
                                targets.Add(obj);
                            }
                        }
                    }
                }

                if (invalidTargets.Count > 0)
                {
                    // The question argument is null when every selected object was filtered out.
                    // The counts passed are the selection size and the number rejected.
                    RestrictionsDialog bomRestrictionsDialog = RestrictionUtil.BuildRestrictionsFormExt(invalidTargets,
                        Resource.unassignableAssignToTitle,
                        Resource.unassignableAssignToInfoTextSingle,
                        String.Format(Resource.unassignableAssignToInfoTextPlural, invalidTargets.Count),
                        invalidTargets.Count == context.CurrentSelectionSet.Objects.Count ? null : Resource.unassignableAssignToQuestion,
                        Resource.unassignableAssignToListLabel,
                        String.Format(Resource.unassignableAssignToExtInfoTextPlural, invalidTargets.Count, context.CurrentSelectionSet.Objects.Count),
                        Resource.unassignableAssignToQuestion,
                        context.CurrentSelectionSet.Objects.Count,
                        invalidTargets.Count);

                    var result = bomRestrictionsDialog.ShowDialog();

                    // Any answer other than Yes aborts the whole command, including the targets
                    // that were assignable.
                    if(result != DialogResult.Yes)
                        return;
                }
                // For example, if every row was unassignable and the user answered Yes, the target
                // list is empty and nothing is assigned.
                if (targets.Count < 1)
                    return;

                // get assignee to assign to
                // first see if source object exists and is correct, if not:
                // bring up the advanced search dialog and get result from there
                List<PropertyDefinition> assocPropDefs = null;
                PropertyRetrievalValues assocPropValues = null;
                // A source that is neither an item revision object nor an ItemUIObject with a
                // revision ends the command without change.
                if (m_sourceExpObj != null)
                {
                    if (m_sourceExpObj is ItemRevisionExplorerObject)
                        selItemRevExpObj = m_sourceExpObj as ItemRevisionExplorerObject;
                    else if (m_sourceExpObj is ItemUIObject && (m_sourceExpObj as ItemUIObject).ItemRevision != null)
                    {
                        ItemUIObject assigneeUIObj = (m_sourceExpObj as ItemUIObject);
                        // The shared type object is pointed at this BOM's data manager before its
                        // user-defined definitions and the source row's values are read. These
                        // values are applied to the assignee after the assignment.
                        ItemBomObjectType assocType = (ItemBomObjectType)ExplorerApp.Application.ExplorerTypeManager[typeof(ItemUIObject)];
                        ItemDataMgr srcDataMgr = GetBomUIMgr(context).ItemDataMgr;
                        assocType.SetDataMgr(srcDataMgr);

                        assocPropDefs = assocType.GetUserDefinedPropertyDefinitions();
                        assocPropValues = assocType.GetPropertyValues(new PropertyRetrievalArguments(new[] { assigneeUIObj }, assocPropDefs));

                        selItemRevExpObj = assigneeUIObj.ItemRevision;
                    }
                    else
                        return;
                }
                else
                {
                    // Without a source, the user picks exactly one item revision. Double-clicking
                    // a result closes the dialog with OK through OnSearchResultDoubleClicked.
                    using (var searchForm = new Connectivity.Explorer.Framework.AdvancedSearchForm(true, false))
                    {
                        searchForm.SetInitialSearchProvider(ExplorerApp.PropertyManager.GetProviderCache(typeof(ItemRevisionExplorerObject)));
                        searchForm.SearchResultDblClicked += OnSearchResultDoubleClicked;
                        searchForm.MultiSelect = false;
                        if (searchForm.ShowDialog() == DialogResult.OK && searchForm.SelectionSet.Objects.Count == 1)
                            selItemRevExpObj = searchForm.SelectionSet.GetSingleSelection() as ItemRevisionExplorerObject;
                        else
                            return;
                    }
                }

                // assign target to selected item rev
                if (targets[0].IsBOMComponent)
                    bomEditor.AssignComponentsToItem(targets, selItemRevExpObj);
                else if (targets[0].IsItemRevision)
                    bomEditor.ReassignItems(form, targets, selItemRevExpObj.ItemRevision);

                // Assign back propertymaster props
                if (assocPropDefs != null && assocPropDefs.Any())
                {
                    // Reached only when the source was a BOM row with user-defined definitions.
                    // The assignee's UI object is looked up after the assignment.
                    BomUIMgr bomUiMgr = GetBomUIMgr(context);
                    ItemUIObject itemUiObj = bomUiMgr.GetItemUIObjectByItemRevision(selItemRevExpObj.ItemRevision);
                    IExplorerObject complexExpObj = assocPropValues.ExplorerObjects.FirstOrDefault();
                    if (complexExpObj != null && assocPropValues.HasValues(complexExpObj))
                    {
                        foreach (var propValue in assocPropValues.GetValueKeys(complexExpObj))
                        {
                            object val = assocPropValues.GetValue(complexExpObj, propValue);
                            // First throws if no definition has this system name, and the general
                            // catch below then reports it.
                            var propDef = assocPropDefs.First(def => def.SystemName == propValue);
                            // Each value is both recorded as an uncommitted change in the data
                            // manager and set on the UI object.
                            bomUiMgr.ItemDataMgr.AddUncommittedPropValueChange(itemUiObj, propDef, val);
                            bomUiMgr.SetPropertyValue(itemUiObj, new PropertyValue(itemUiObj.ItemRevision.ItemRevision, propDef, val), false);
                        }
                    }
                }
            }
            catch (ItemUIObjectToMultiSelectionOperationFailuresException e)
            {
                // Partial or total failures across the targets get singular or plural messages
                // that name the assignee.
                ItemRestrictionUtility.HandleItemUIObjectToMultiSelectionOperationFailuresException(e,
                   Resource.AssignToFailureTitleSingular,
                   string.Format(Resource.AssignToFailureInfoSingular, selItemRevExpObj.Name),
                   Resource.AssignToFailureTitleMultiple,
                   string.Format(Resource.AssignToFailureInfoMultiple, selItemRevExpObj.Name));
            }
            catch (Exception ex)
            {
                ItemRestrictionUtility.HandleException(ex, (long)ItemRestriction.EditingRestrictionReason.Exception);
            }
            finally
            {
                // Clearing these makes a reused instance fall back to selection-driven behaviour
                // on its next run.
                m_context = null;
                m_targetUIObj = null;
                m_sourceExpObj = null;
            }
        }

        /// <summary>
        /// Sets only Visible and, when validation passes, Enabled. It never sets Enabled to false
        /// itself.
        /// </summary>
        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            if (!ItemCOUIEnablementCache.Instance.ItemEnabled)
                return;

            //Standard Edit command check
            commandState.Visible = true;
            if (!CommonValidate(context))
                return;

            // if exists, check if form is edit and valid select type (exist and all selected objs valid and of same type)
            commandState.Enabled = true;
        }

        /// <summary>
        /// Makes a double-click on a search result act like pressing OK, when the sender is an
        /// ExplorerDialog.
        /// </summary>
        private void OnSearchResultDoubleClicked(object sender, IExplorerObject explorerObject)
        {
            ExplorerDialog dlg = sender as ExplorerDialog;
            if (dlg != null)
            {
                dlg.DialogResult = DialogResult.OK;
                dlg.Close();
            }
        }
    }
}
