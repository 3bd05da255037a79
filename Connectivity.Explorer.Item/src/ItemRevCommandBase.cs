/*
 * Shared helpers that item-revision explorer commands use to decide whether they are enabled and
 * to resolve the objects they act on. Selection helpers turn the current selection set, or the
 * main view selection when allowed, into ItemRevisionExplorerObject instances. On the way they
 * unwrap ItemUIObject BOM rows, can swap stale revisions for the tip revision, and can save the
 * open edit/create form through SyncAndSaveEditCreateForm. Context helpers find the EditCreateForm
 * behind the active control with GetForm and read its mode, and the edit and BOM-edit enablement
 * checks build on that. The lock check shows a restrictions dialog and, when the operation is
 * refused, discards compare iterations held by the item data manager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Item;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Application.VaultBase;
using ItemState = Connectivity.Services.Item.ItemRevision.EItemState;

namespace Connectivity.Explorer.Item
{
    public abstract class ItemRevCommandBase : ExplorerCommand
    {
        #region Static Methods
        /// <summary>
        /// Returns false only when a modal edit dialog is open and the active control does not
        /// belong to a form in new or edit mode, for example a command started from the main view
        /// while another item is being edited.
        /// </summary>
        public static bool EditAllowedFromCurrentContext(ExplorerCommandContext context)
        {
            // The edit/create form appears as a modal dialog.
            bool editFormDialogOpen = EditCreateForm.EditModeDialogExists;

            bool bInEditMode = IsEditCreateMode(context);

            // We're in the edit context, or there is no edit dialog open,
            // allow menu item to run.
            if (bInEditMode || (!editFormDialogOpen))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Takes the BOM control straight from the active control or, when the active control wraps
        /// an EditCreateForm, from that form's visible tab. Returns null when neither path applies,
        /// including when a tab other than the BOM is visible.
        /// </summary>
        public static ItemRevBomControl GetItemRevBOMControlFromEditCreateForm(ExplorerCommandContext context)
        {
            ItemRevBomControl bomControl = context.ActiveControl as ItemRevBomControl;
            if (bomControl == null)
            {
                EditCreateForm.EditCreateFormControlObject editCreateControl =
                    context.ActiveControl as EditCreateForm.EditCreateFormControlObject;
                if (editCreateControl == null)
                {
                    return null;
                }

                EditCreateForm editForm = editCreateControl.Control as EditCreateForm;

                if (editForm == null)
                {
                    return null;
                }

                bomControl = editForm.TabControl.VisibleControl as ItemRevBomControl;
            }

            return bomControl;
        }

        /// <summary>
        /// A null set, an empty set and a multi-selection all give null, so callers can treat these
        /// three cases alike.
        /// </summary>
        private static IExplorerObject GetSingleSelection(
            ExplorerSelectionSet currSelSet)
        {
            if (currSelSet == null ||
                currSelSet.Objects.Count != 1)
            {
                return null;
            }

            return currSelSet.GetSingleSelection();
        }

        /// <summary>
        /// A revision is returned unchanged and a BOM row yields its ItemRevision, which may itself
        /// be null. Any other object type yields null.
        /// </summary>
        public static ItemRevisionExplorerObject GetItemRevisionExplorerObjectFromExplorerObject(IExplorerObject eo)
        {
            ItemRevisionExplorerObject itemRev = eo as ItemRevisionExplorerObject;
            if (itemRev != null)
            {
                return itemRev;
            }

            ItemUIObject itemUIObj = eo as ItemUIObject;
            if (itemUIObj != null)
            {
                return itemUIObj.ItemRevision;
            }

            return null;
        }

        public static ItemRevisionExplorerObject GetSingleSelectedItemRev(
            ExplorerSelectionSet currSelSet)
        {
            // Perform our own selection analysis.
            IExplorerObject eo = GetSingleSelection(currSelSet);

            if (eo == null)
            {
                return null;
            }

            return GetItemRevisionExplorerObjectFromExplorerObject(eo);
        }

        /// <summary>
        /// Returns false when there is no single selected item revision or when that revision
        /// reports IsNew; otherwise returns true.
        /// </summary>
        public static bool IsSingleSelectedItemRev_NotUncommitted(ExplorerSelectionSet selSet)
        {
            ItemRevisionExplorerObject item = GetSingleSelectedItemRev(selSet);
            if (item == null)
            {
                return false;
            }
            ItemRevision itemRev = item.ItemRevision;
            if (itemRev.IsNew == true)
            {
                return false;
            }
            return true;
        }

        public static bool EnableSingleItemRev(
            ExplorerSelectionSet currSelSet)
        {
            ItemRevisionExplorerObject eo = ItemRevCommandBase.GetSingleSelectedItemRev(currSelSet);
            return (eo != null);
        }

        /// <summary>
        /// Unlike EnableSingleItemRev, this also accepts an ItemMaster. It accepts an ItemUIObject
        /// only if the row carries an item revision, so BOM rows for other components are refused.
        /// </summary>
        protected bool EnableSingleItem(
            ExplorerSelectionSet currSelSet)
        {
            IExplorerObject eo = GetSingleSelection(currSelSet);
            if (eo == null)
            {
                return false;
            }
            return ((eo is ItemRevisionExplorerObject)
            || ((eo is ItemUIObject) && ((ItemUIObject)eo).ItemRevision != null)
            || (eo is ItemMaster));
        }

        /// <summary>
        /// Needs at least one object, and every object must be an item revision or a BOM row with a
        /// revision. A single other object disables the command, and ItemMaster is not accepted
        /// here.
        /// </summary>
        public static bool EnableMultiItemRev(
            ExplorerSelectionSet currSelSet)
        {
            if (currSelSet == null || currSelSet.Objects.Count < 1)
            {
                return false;
            }

            foreach (IExplorerObject eo in currSelSet.Objects)
            {
                if (!(eo is ItemRevisionExplorerObject || (eo is ItemUIObject && ((ItemUIObject)eo).ItemRevision != null)))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Both NEW_MODE and EDIT_MODE count; any other mode, or no form behind the active control,
        /// gives false.
        /// </summary>
        protected static bool IsEditCreateMode(ExplorerCommandContext context)
        {
            EditCreateForm form = GetForm(context);
            if (form == null)
            {
                return false;
            }

            return (form.Mode == ComponentMode.NEW_MODE) || (form.Mode == ComponentMode.EDIT_MODE);
        }

        /// <summary>
        /// When no form is found this returns false, so a false result does not mean the context is
        /// editable.
        /// </summary>
        protected bool IsReadOnlyMode(ExplorerCommandContext context)
        {
            EditCreateForm form = GetForm(context);
            if (form == null)
            {
                return false;
            }

            return (form.Mode == ComponentMode.OPEN_READONLY_MODE);
        }

        /// <summary>
        /// True when an advanced search form is the active control while a modal edit dialog
        /// exists, meaning the search was opened during an edit.
        /// </summary>
        public static bool IsAdvanceFindDuringEdit(ExplorerCommandContext context)
        {
            AdvancedSearchForm sf = context.ActiveControl as AdvancedSearchForm;
            if (sf == null)
            {
                return false;
            }
            return (EditCreateForm.EditModeDialogExists);
        }

        /// <summary>
        /// Stops at the first BOM row that carries a BOMComponent. A selection holding only
        /// revisions or other objects gives false.
        /// </summary>
        public static bool SelectionContainsBOMComponents(ExplorerCommandContext context)
        {
            ExplorerSelectionSet selSet = context.CurrentSelectionSet;
            if (selSet == null)
            {
                return false;
            }

            ItemUIObject bomUIObj = null;
            for (int i = 0; i < selSet.Objects.Count; ++i)
            {
                bomUIObj = selSet.Objects[i] as ItemUIObject;
                if ((bomUIObj != null) && (bomUIObj.BOMComponent != null))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// When a modal edit dialog already exists, shows the user which item revision is being
        /// edited and returns true so the caller can stop. When no such dialog exists it returns
        /// false and shows nothing.
        /// </summary>
        public static bool CheckIfOtherItemIsInEditMode()
        {
            bool modalEditDown = EditCreateForm.EditModeDialogExists;

            // Inform the user that the edit form is modal
            if (modalEditDown)
            {
                string otherItemRev =
                                    ItemDataMgr.EditModeInstance.GetTargetItemRevision(true).Name;
                string msg = string.Format(
                                    Resource.CannotEnterEditModeWhenAnotherEditDialogExists,
                                    otherItemRev);

                // Create a messagebox to display the message
                System.Windows.Forms.LinkLabel label = new System.Windows.Forms.LinkLabel();
                label.Text = msg;
                // The link starts at the first "{" in the unformatted resource, which is also
                // where the name begins in the formatted text, because only the placeholder is
                // replaced. For a format such as "Item {0} is open" and the name "A-12", the link
                // covers characters 5 to 8. This holds only while the name's placeholder is the
                // first brace in the resource.
                int startIndex = Resource.CannotEnterEditModeWhenAnotherEditDialogExists.IndexOf("{");
                label.Links.Add(startIndex, otherItemRev.Length);
                label.AutoSize = true;
                // Clicking the name closes the message box and then restores the existing edit
                // form and gives it focus.
                label.LinkClicked += delegate(object sender, LinkLabelLinkClickedEventArgs e)
                {
                    EditCreateForm form = EditCreateForm.EditInstance;

                    if (form != null)
                    {
                        LinkLabel currLabel = sender as LinkLabel;
                        if (currLabel != null)
                        {
                            Form parentForm = currLabel.FindForm();
                            if (parentForm != null)
                            {
                                parentForm.Close();
                                // The edit form is raised on a 10 ms timer tick rather than
                                // directly, so this happens after the message box has been closed.
                                // The handler stops the timer on its first tick, so it runs only
                                // once.
                                Timer timer = new Timer();
                                timer.Interval = 10;
                                timer.Tick += delegate(object timerSender, EventArgs timerEventArgs)
                                {
                                    Timer theTimerSender = timerSender as Timer;
                                    if (theTimerSender != null)
                                    {
                                        if (form.WindowState == FormWindowState.Minimized)
                                        {
                                            form.WindowState = FormWindowState.Normal;
                                        }

                                        form.BringToFront();
                                        form.Focus();

                                        // Stop the timer
                                        theTimerSender.Stop();
                                    }
                                };
                                timer.Start();
                            }
                        }
                    }
                };

                Library.ShowMessage(null, label, Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.OK, true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Asks the form through its own IsInEditMode instead of comparing Mode values as
        /// IsEditCreateMode does.
        /// </summary>
        public static bool IsInEditContext(ExplorerCommandContext context)
        {
            EditCreateForm form = GetForm(context);
            if (form == null)
            {
                return false;
            }
            return form.IsInEditMode();
        }

        public static bool IsInCreateContext(ExplorerCommandContext context)
        {
            EditCreateForm form = GetForm(context);
            if (form == null)
            {
                return false;
            }
            return form.Mode == ComponentMode.NEW_MODE;
        }

        /// <summary>
        /// True when an edit/create form is behind the active control, or when the active control
        /// is an explorer panel, associated-files control, preview tab control or BOM control. A
        /// null active control or any other control gives false.
        /// </summary>
        public static bool IsInItemView(ExplorerCommandContext context)
        {
            EditCreateForm form = GetForm(context);
            if (form != null)
            {
                return true;
            }

            if (context.ActiveControl == null)
            {
                return false;
            }

            ExplorerPanel panel = context.ActiveControl as ExplorerPanel;
            if (panel != null)
            {
                return true;
            }

            ItemAssocFilesControl assocCtrl = context.ActiveControl as ItemAssocFilesControl;
            if (assocCtrl != null)
            {
                return true;
            }

            ItemPreviewTabControl previewCtrl = context.ActiveControl as ItemPreviewTabControl;
            if (previewCtrl != null)
            {
                return true;
            }

            ItemRevBomControl ctrl = context.ActiveControl as ItemRevBomControl;
            if (ctrl != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Uses the global edit instance rather than the form behind the context, so reservations
        /// are checked against the edit session's data manager even when the command comes from
        /// another view.
        /// </summary>
        public static bool SelectionContainsReservedItems(ExplorerCommandContext context)
        {
            EditCreateForm editForm = EditCreateForm.EditInstance;

            if (editForm == null)
            {
                return false;
            }

            // Is the in-memory data being tracked the item data?
            ItemDataMgr dataMgr = editForm.ExplorerDataModel as ItemDataMgr;
            if (dataMgr == null)
            {
                return false;
            }

            // Both flags are false, so this gathering neither swaps revisions for their tip nor
            // saves the form.
            List<ItemRevisionExplorerObject> itemRevs = GetItemRevsFromMultiSel(context, dataMgr, false, false, string.Empty);
            if (itemRevs == null || itemRevs.Count < 1)
            {
                return false;
            }
            else
            {
                foreach (var iRev in itemRevs)
                {
                    if (dataMgr.IsReserved(iRev.ItemRevision))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Convenience overload that neither saves the edit form nor falls back to the main view
        /// selection.
        /// </summary>
        protected ItemRevisionExplorerObject GetItemRevFromSingleSel(
                                                        ExplorerCommandContext context,
                                                        ItemDataMgr itemDataMgr,
                                                        bool enforceLatestVersion)
        {
            return GetItemRevFromSingleSel(context, itemDataMgr, enforceLatestVersion, false, false, string.Empty);
        }

        /// <summary>
        /// Same as the full overload with the main view fallback turned off.
        /// </summary>
        protected ItemRevisionExplorerObject GetItemRevFromSingleSel(
                                                        ExplorerCommandContext context,
                                                        ItemDataMgr itemDataMgr,
                                                        bool enforceLatestVersion,
                                                        bool bSyncAndSaveEditCreateForm,
                                                        string commandString)
        {
            return GetItemRevFromSingleSel(context, itemDataMgr, enforceLatestVersion, bSyncAndSaveEditCreateForm, false, commandString);
        }

        /// <summary>
        /// First looks in the current selection for a revision or a BOM row with a revision. If
        /// nothing is found and allowMainviewSelection is set, it looks for a single
        /// ItemRevisionExplorerObject in the view selection set. Returns null when nothing resolves
        /// or when the requested save of the edit form fails.
        /// </summary>
        public ItemRevisionExplorerObject GetItemRevFromSingleSel(
                                                        ExplorerCommandContext context,
                                                        ItemDataMgr itemDataMgr,
                                                        bool enforceLatestVersion,
                                                        bool bSyncAndSaveEditCreateForm,
                                                        bool allowMainviewSelection,
                                                        string commandString)
        {
            ItemRevisionExplorerObject item = null;
            ExplorerSelectionSet selSet = context.CurrentSelectionSet;
            IExplorerObject obj = null;
            // Without the main view fallback, anything other than exactly one selected object ends
            // the lookup here.
            if (!allowMainviewSelection)
            {
                if (selSet == null || selSet.Objects.Count != 1)
                {
                    return item;
                }
            }

            if (selSet != null)
            {
                obj = selSet.GetSingleSelection();
                if (obj is ItemRevisionExplorerObject)
                {
                    item = (ItemRevisionExplorerObject)obj;
                }
                else if (obj is ItemUIObject)
                {
                    // A BOM row without a revision returns null at once, even when the main view
                    // fallback is allowed.
                    if (((ItemUIObject)obj).ItemRevision == null)
                    {
                        return item;
                    }
                    item = ((ItemUIObject)obj).ItemRevision;
                }
            }

            if (item == null)
            {
                if (!allowMainviewSelection)
                {
                    return item;
                }

                // The fallback accepts only an ItemRevisionExplorerObject; BOM rows in the view
                // selection are not unwrapped.
                selSet = context.ViewSelectionSet;
                if (selSet == null || selSet.Objects.Count != 1)
                {
                    return item;
                }

                obj = selSet.GetSingleSelection();
                if (obj is ItemRevisionExplorerObject)
                {
                    item = (ItemRevisionExplorerObject)obj;
                }
            }

            if (item == null)
            {
                return null;
            }

            // A revision that is not the latest is replaced by a new explorer object wrapping the
            // tip revision of the same master, fetched over the current connection.
            if (enforceLatestVersion && !itemDataMgr.IsLatestVersion(item.ItemRevision, true))
            {
                // There is a possible timing issue when we have item item from treelist whereby it is the
                // latest, but select a command from the Object View whereby it is no longer the latest!
                // In this case, we convert it to the latest.
                item = new ItemRevisionExplorerObject(
                                        ItemServices.Instance.GetTipItemRevision(
                                            ConnectionManager.Instance.Connection,
                                            item.ItemRevision.MasterID,
                                            true));
            }

            // The save runs only after a revision has been found. If it fails, the caller gets
            // null and should not go on, even though an item was resolved.
            if (!SyncAndSaveEditCreateForm(bSyncAndSaveEditCreateForm,
                                           context,
                                           itemDataMgr,
                                           commandString))
            {
                return null;
            }

            return item;
        }

        /// <summary>
        /// Overload with the main view fallback turned off.
        /// </summary>
        public static List<ItemRevisionExplorerObject> GetItemRevsFromMultiSel(
                                                        ExplorerCommandContext context,
                                                        ItemDataMgr itemDataMgr,
                                                        bool enforceLatestVersion,
                                                        bool bSyncAndSaveEditCreateForm,
                                                        string commandString)
        {
            return GetItemRevsFromMultiSel(context, itemDataMgr, enforceLatestVersion,
                bSyncAndSaveEditCreateForm, false, commandString);
        }

        /// <summary>
        /// Collects a revision from every selected object and upgrades stale ones to their tip when
        /// asked. Falls back to the view selection set only when the current selection yields none
        /// and the fallback is allowed.
        /// </summary>
        public static List<ItemRevisionExplorerObject> GetItemRevsFromMultiSel(
                                                        ExplorerCommandContext context,
                                                        ItemDataMgr itemDataMgr,
                                                        bool enforceLatestVersion,
                                                        bool bSyncAndSaveEditCreateForm,
                                                        bool allowMainviewSelection,
                                                        string commandString)
        {
            // itemDataMgr may be null only when neither latest-version enforcement nor saving is
            // requested. Otherwise the exception is thrown before any selection is read.
            if ((enforceLatestVersion || bSyncAndSaveEditCreateForm) && itemDataMgr == null)
            {
                throw new ArgumentNullException("itemDataMgr");
            }

            List<ItemRevisionExplorerObject> itemRevs = new List<ItemRevisionExplorerObject>();
            ExplorerSelectionSet selSet = context.CurrentSelectionSet;
            if (!allowMainviewSelection)
            {
                if (selSet == null || selSet.Objects.Count < 1)
                {
                    return itemRevs;
                }
            }

            if (selSet != null)
            {
                // retrieve single or multiple selection
                foreach (IExplorerObject obj in selSet.Objects)
                {
                    ItemRevisionExplorerObject item = null;
                    if (obj is ItemUIObject)
                    {
                        item = ((ItemUIObject)obj).ItemRevision;
                    }
                    else if (obj is ItemRevisionExplorerObject)
                    {
                        item = obj as ItemRevisionExplorerObject;
                    }

                    if (item != null)
                    {
                        if (enforceLatestVersion && !itemDataMgr.IsLatestVersion(item.ItemRevision, true))
                        {
                            // There is a possible timing issue when we have item revs from treelist whereby it is the
                            // latest, but select a command from the Object View whereby it is no longer the latest!
                            // In this case, we convert it to the latest.
                            item = new ItemRevisionExplorerObject(
                                                    ItemServices.Instance.GetTipItemRevision(
                                                        ConnectionManager.Instance.Connection,
                                                        item.ItemRevision.MasterID,
                                                        true));
                        }

                        // Entries already in the list, as judged by ItemRevisionExplorerObject
                        // equality, are skipped, so two rows that resolve to the same revision add
                        // it only once.
                        if (!itemRevs.Contains(item))
                        {
                            itemRevs.Add(item);
                        }
                    }
                }
            }

            // The fallback accepts only ItemRevisionExplorerObject entries and, unlike the loop
            // above, adds them without a duplicate check.
            if (itemRevs.Count == 0)
            {
                if (!allowMainviewSelection)
                {
                    return itemRevs;
                }

                selSet = context.ViewSelectionSet;
                if (selSet == null || selSet.Objects.Count < 1)
                {
                    return itemRevs;
                }

                for (int i = 0; i < selSet.Objects.Count; i++)
                {
                    ItemRevisionExplorerObject item = selSet.Objects[i] as ItemRevisionExplorerObject;
                    if (item != null)
                    {
                        if (enforceLatestVersion && !itemDataMgr.IsLatestVersion(item.ItemRevision, true))
                        {
                            // There is a possible timing issue when we have item rev from treelist whereby it is the
                            // latest, but select a command from the Object View whereby it is no longer the latest!
                            // In this case, we convert it to the latest.
                            item = new ItemRevisionExplorerObject(
                                                    ItemServices.Instance.GetTipItemRevision(
                                                        ConnectionManager.Instance.Connection,
                                                        item.ItemRevision.MasterID,
                                                        true));
                        }

                        itemRevs.Add(item);
                    }
                }
            }

            // A failed save turns the result into null rather than an empty list. Callers can
            // therefore tell the cases apart: empty means nothing usable was selected, and null
            // means the save did not succeed.
            if (!SyncAndSaveEditCreateForm(bSyncAndSaveEditCreateForm,
                                           context,
                                           itemDataMgr,
                                           commandString))
            {
                return null;
            }

            return itemRevs;
        }

        /// <summary>
        /// Finds the BOM editor through a panel hosting an ItemPreviewTabControl, or through the
        /// tab control of the edit/create form. Returns it only when both the editor and its
        /// selection context exist; otherwise returns null.
        /// </summary>
        protected BomUIMgr GetBomUIMgr(ExplorerCommandContext context)
        {
            BomUIMgr retVal = null;
            ItemPreviewTabControl itemPreview = null;

            ExplorerPanel panel = context.ActiveControl as ExplorerPanel;
            if (panel != null)
            {
                // The type comparison is exact, so a subclass of ItemPreviewTabControl hosted in
                // the panel is not matched.
                Type controlType = panel.ExplorerControl.GetType();
                if (controlType == typeof(ItemPreviewTabControl))
                {
                    itemPreview = panel.ExplorerControl as ItemPreviewTabControl;
                }
            }
            else
            {
                EditCreateForm form = GetForm(context);
                if (form != null)
                {
                    itemPreview = form.TabControl;
                }
            }

            if (itemPreview != null)
            {
                BomUIMgr bomUIMgr = (BomUIMgr)itemPreview.BomControl.BomEditor;
                BomSelectionContext bomContext = itemPreview.BomControl.Context;
                if (bomUIMgr != null && bomContext != null)
                {
                    retVal = bomUIMgr;
                }
            }

            return retVal;
        }

        /// <summary>
        /// An active control that wraps a form yields the wrapped Control. An associated-files or
        /// BOM control yields its top-level window if that window is an EditCreateForm. Any other
        /// control gives null.
        /// </summary>
        public static EditCreateForm GetForm(ExplorerCommandContext context)
        {
            if (context.ActiveControl is EditCreateForm.EditCreateFormControlObject)
            {
                EditCreateForm.EditCreateFormControlObject control =
                    context.ActiveControl as EditCreateForm.EditCreateFormControlObject;

                // Get the form, an ActiveControl of type: EditCreateFormControlObject,
                // has its Control set to EditCreateForm.
                if (control == null)
                {
                    return null;
                }
                return (EditCreateForm)control.Control;
            }
            else if (context.ActiveControl is ItemAssocFilesControl ||
                    context.ActiveControl is ItemRevBomControl)
            {
                return context.ActiveControl.Control.TopLevelControl as EditCreateForm;
            }
            return null;
        }

        /// <summary>
        /// Each member is its own bit, so GetRowFlags combines them with | and callers test them
        /// with &amp;.
        /// </summary>
        protected enum RowFlags
        {
            eNone = 0x00,
            eRoot = 0x01,
            eDirectChild = 0x02,
            eIncluded = 0x04,
            eItem = 0x08,
            /// <summary>
            /// 0x10 is a bit of its own, so testing for this flag with &amp; matches only rows
            /// that carry it.
            /// </summary>
            eNewItem = 0x10,
        }

        /// <summary>
        /// Describes the single selected BOM row of the edit/create form; zero or several selected
        /// objects, or no form, give eNone. For example, a direct child that is a new item revision
        /// and is included in the BOM gives eDirectChild | eIncluded | eItem | eNewItem, which is
        /// 0x02 + 0x04 + 0x08 + 0x10 = 0x1E.
        /// </summary>
        protected RowFlags GetRowFlags(ExplorerCommandContext context)
        {
            if (context.CurrentSelectionSet == null ||
                context.CurrentSelectionSet.Objects == null ||
                context.CurrentSelectionSet.Objects.Count != 1)
            {
                return RowFlags.eNone;
            }

            EditCreateForm form = GetForm(context);
            if (form == null)
            {
                return RowFlags.eNone;
            }

            ItemRevBomControl control = form.TabControl.BomControl;
            BomSelectionContext bomContext = control.Context;

            RowFlags retVal = RowFlags.eNone;
            // Root and parent are compared by reference against the BOM context's row objects.
            if (bomContext.Root == bomContext.SelectedItemUIObj)
            {
                retVal |= RowFlags.eRoot;
            }
            if (bomContext.SelectionParent == bomContext.Root)
            {
                retVal |= RowFlags.eDirectChild;
            }
            if (bomContext.SelectedItemUIObj != null &&
                bomContext.SelectedItemUIObj.IsItemRevision)
            {
                retVal |= RowFlags.eItem;
                if (bomContext.SelectedItemUIObj.ItemRevision.ItemRevision.IsNew)
                {
                    retVal |= RowFlags.eNewItem;
                }
            }

            // eIncluded comes from the BOM control's own selection container: its override
            // selection if one is set, otherwise all of its selections cast to ItemUIObject. One
            // included row is enough, and inclusion is judged against the edit session's data
            // manager.
            ExplorerSelectionContainer selectionContainer = control.SelectionSet as ExplorerSelectionContainer;
            if (selectionContainer != null)
            {
                List<ItemUIObject> selections;

                if (selectionContainer.OverrideSelection != null)
                {
                    selections = new List<ItemUIObject>() { ((ItemUIObject)selectionContainer.OverrideSelection) };
                }
                else
                {
                    selections = new List<ItemUIObject>(selectionContainer.Selections.Cast<ItemUIObject>());
                }

                if (selections.Any(itemUIObj => (itemUIObj.GetIsIncludedInBOM(ItemDataMgr.EditModeInstance) == true)))
                {
                    retVal |= RowFlags.eIncluded;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Enables a BOM edit command only when all of these hold: the selection is non-empty (and
        /// single unless multi-select is allowed), a form is behind the active control, editing is
        /// allowed from this context, and the BOM tab meets DisplayEditBomMenu's conditions.
        /// </summary>
        protected bool EnableBomEdit(ExplorerCommandContext context, bool bAllowMultiSelect)
        {
            if (context.CurrentSelectionSet == null ||
                context.CurrentSelectionSet.Objects == null ||
                context.CurrentSelectionSet.Objects.Count == 0 ||
                (!bAllowMultiSelect && (context.CurrentSelectionSet.Objects.Count > 1)))
            {
                return false;
            }

            EditCreateForm editCreateForm = GetForm(context);
            if (editCreateForm == null)
            {
                return false;
            }

            if (!EditAllowedFromCurrentContext(context))
            {
                return false;
            }

            return DisplayEditBomMenu(editCreateForm);
        }

        /// <summary>
        /// Saves only when asked and only when the form is in new or edit mode; in every other case
        /// it returns true so the caller goes on. The result of SyncAndSave is passed back
        /// unchanged, and false tells the command to stop.
        /// </summary>
        public static bool SyncAndSaveEditCreateForm(bool bSyncAndSaveEditCreateForm,
                                               Framework.ExplorerCommandContext context,
                                               ItemDataMgr itemDataMgr,
                                               string commandString)
        {
            if (bSyncAndSaveEditCreateForm && IsEditCreateMode(context))
            {
                EditCreateForm editCreateForm = GetForm(context);
                if (editCreateForm != null)
                {
                    return editCreateForm.SyncAndSave(itemDataMgr, commandString);
                }
            }

            return true;
        }

        /// <summary>
        /// Needs the visible tab to be the BOM control showing the tree rather than reference
        /// designators. The control must also be in edit or new mode, have a BOM selection context
        /// and not be comparing; any other state hides the BOM edit menus.
        /// </summary>
        protected bool DisplayEditBomMenu(EditCreateForm form)
        {
            if (form == null)
            {
                return false;
            }

            ItemRevBomControl bom = form.TabControl.VisibleControl as ItemRevBomControl;
            if (bom != null && bom.ShowRefDesignators == false)
            {
                if ((bom.Mode != ComponentMode.EDIT_MODE) &&
                        (bom.Mode != ComponentMode.NEW_MODE))
                {
                    return false;
                }

                BomSelectionContext bomContext = form.TabControl.BomControl.Context;
                if (bomContext == null)
                {
                    return false;
                }
                if (bom.IsTreeDisplayed == false)
                {
                    return false;
                }
                if (bom.CompareMode == true)
                {
                    return false;
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns whether an update or assign may go ahead. A locked single root blocks it with an
        /// error dialog. Otherwise, locked items among the other items raise a warning the user may
        /// continue past. bIsAssignCommand only chooses the dialog texts.
        /// </summary>
        protected bool CheckForLockedItems(ItemsAndFiles itemsAndFiles, ItemDataMgr itemDataMgr, List<ItemRevision> rootList, bool bIsAssignCommand)
        {
            bool performUpdate = true;

            ArrayList restrictedItems = new ArrayList();
            // Root locks are checked only when exactly one root is given. With several roots, a
            // root is checked only if it also appears among itemsAndFiles' revisions.
            if (rootList.Count == 1)
            {
                foreach (ItemRevision itemRev in rootList)
                {
                    if (itemRev.Locked == true)
                    {
                        string name = Resource.IDS_PR_ITEM;
                        name = String.Format(name, itemRev.Name);
                        Framework.RestrictionsDialog.RestrictionReasonPair pair = new Framework.RestrictionsDialog.RestrictionReasonPair(name, Resource.IDS_ITEM_MUST_BE_UNLOCKED_RESTRICTION);
                        restrictedItems.Add(pair);
                        performUpdate = false;
                    }
                }
            }
            if (restrictedItems.Count > 0)
            {
                Framework.RestrictionsDialog dialog = new Framework.RestrictionsDialog(restrictedItems);
                dialog.ItemsDisplay = true;
                dialog.ShowDetails = true;
                dialog.SetMessagesExplicit(bIsAssignCommand ? Resource.IDS_UPDATE_RESTRICTIONS_DIALOG_TITLE_ASSIGN : Resource.IDS_UPDATE_RESTRICTIONS_DIALOG_TITLE_UPDATE,
                                            bIsAssignCommand ? Resource.IDS_UPDATE_RESTRICTION_INFO_ASSIGN : Resource.IDS_UPDATE_RESTRICTION_INFO_UPDATE,
                                                Resource.IDS_BULK_RESTRICTION_WARNING,
                                                Connectivity.Explorer.Item.Resource.IDS_GENERAL_OP_LIST);
                dialog.Buttons = Framework.RestrictionsDialog.ButtonConfiguration.OK;
                dialog.Type = Framework.RestrictionsDialog.DialogType.AuthError;
                // The error dialog offers only OK, so the update is refused whatever closes it.
                DialogResult result = dialog.ShowDialog();

                performUpdate = false;
            }
            // Now prompt for other items
            else
            {
                List<ItemRevision> others = itemsAndFiles.GetItemRevisions();

                foreach (ItemRevision itemRev in others)
                {
                    if (itemRev.Locked == true)
                    {
                        string name = Resource.IDS_PR_ITEM;
                        name = String.Format(name, itemRev.Name);
                        Framework.RestrictionsDialog.RestrictionReasonPair pair = new Framework.RestrictionsDialog.RestrictionReasonPair(name, Resource.IDS_ITEM_MUST_BE_UNLOCKED_RESTRICTION);
                        restrictedItems.Add(pair);
                    }
                }

                if (restrictedItems.Count > 0)
                {
                    using (Framework.RestrictionsDialog rd = new Framework.RestrictionsDialog(restrictedItems))
                    {
                        rd.ItemsDisplay = true;
                        rd.ShowDetails = true;
                        rd.SetMessagesExplicit(bIsAssignCommand ? Resource.IDS_UPDATE_RESTRICTIONS_DIALOG_TITLE_ASSIGN : Resource.IDS_UPDATE_RESTRICTIONS_DIALOG_TITLE_UPDATE,
                                                bIsAssignCommand ? Resource.IDS_UPDATE_RESTRICTION_INFO_ASSIGN_CONTINUE : Resource.IDS_UPDATE_RESTRICTION_INFO_UPDATE_CONTINUE,
                                                    Resource.IDS_BULK_RESTRICTION_WARNING,
                                                    Connectivity.Explorer.Item.Resource.IDS_GENERAL_OP_LIST);
                        rd.Type = Framework.RestrictionsDialog.DialogType.AuthWarning;
                        rd.Buttons = Framework.RestrictionsDialog.ButtonConfiguration.ContinueOrCancel;

                        // Anything other than Yes, including closing the dialog, cancels the
                        // update.
                        if (DialogResult.Yes != rd.ShowDialog())
                        {
                            performUpdate = false;
                        }
                    }
                }
            }
            // The filter matches revisions whose status has either the Compare or the Committed
            // bit set; both bits are not required.
            if (!performUpdate)
            {
                // Delete any iterations that are for compare, but committed (and came
                // along for the ride for this operation)
                itemDataMgr.DeleteItemIterations(
                    itemsAndFiles.GetItemRevisions().Where(i =>
                        (i.Status & (ItemState.Compare | ItemState.Committed)) != ItemState.None).ToList(), false);
            }

            return performUpdate;
        }

        /// <summary>
        /// Starts at the parent, so the child itself is never returned, and climbs to the nearest
        /// GeneralControl ancestor. Returns null if there is none.
        /// </summary>
        public static GeneralControl FindGeneralControlInParentControlHierarachy(Control childControl)
        {
            Control parent = childControl.Parent;

            while (parent != null)
            {
                if (parent is GeneralControl)
                {
                    return parent as GeneralControl;
                }
                parent = parent.Parent;
            }

            return null;
        }

        /// <summary>
        /// Returns null when there is no selection, when more than one object is selected, or when
        /// the single object is not a file association.
        /// </summary>
        public static FileAssociationExplorerObject GetSingleFileAssociationFromSelectionSet(ExplorerCommandContext context)
        {
            if (null == context.CurrentSelectionSet)
                return null;

            if (context.CurrentSelectionSet.Objects.Count != 1)
                return null;

            return context.CurrentSelectionSet.Objects[0] as FileAssociationExplorerObject;
        }
        #endregion
    }
}
