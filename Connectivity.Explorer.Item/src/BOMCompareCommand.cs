/*
 * Toggles a BOM comparison in the item dialog. The bar edit control's text picks the target
 * revision, and the BOM control and its difference navigator switch between normal and compare
 * view. OnExecute finds the dialog and its BOM control through GetActiveFormAndControl, then hands
 * off to the static DoBomCompare, which flips the compare flag and target revision held in this
 * command's fields. OnUpdate runs the same lookup and resynchronizes those fields with the BOM
 * control's own CompareMode, so the button state follows the control rather than only the stored
 * flag.
 */
namespace Connectivity.Explorer.Item
{
    using Autodesk.DataManagement.Client.Framework;
    using Autodesk.DataManagement.Client.Framework.Forms;
    using Autodesk.Connectivity.WebServices;
    using Connectivity.Common;
    using Connectivity.Explorer.Framework;
    using Connectivity.Services.Item;
    using DevExpress.XtraBars;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Compare BOM command.
    /// </summary>
    public class BOMCompareCommand : ExplorerCommand
    {
        /// <summary>
        /// control to pick compare;
        /// </summary>
        private DevExpress.XtraBars.BarEditItem m_edit;

        /// <summary>
        /// item revision to compare to.
        /// </summary>
        private Connectivity.Services.Item.ItemRevision m_compareToRev;

        /// <summary>
        /// The compare state.
        /// </summary>
        private bool m_down;

        /// <summary>
        /// Initializes a new instance of the <see cref="BOMCompareCommand" /> class.
        /// </summary>
        public BOMCompareCommand()
        {
            // Compare view starts off, so the first OnExecute runs the branch that enters compare
            // mode.
            this.m_down = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BOMCompareCommand" /> class.
        /// </summary>
        /// <param name="edit">The edit control</param>
        public BOMCompareCommand(DevExpress.XtraBars.BarEditItem edit)
        {
            this.m_edit = edit;
            this.m_down = false;
        }

        /// <summary>
        /// Sets the editor.
        /// </summary>
        public DevExpress.XtraBars.BarEditItem Editor
        {
            // Lets the bar edit item be attached after construction; there is no getter, so the
            // control is reached only through m_edit.
            set { this.m_edit = value; }
        }

        /// <summary>
        /// Resolves the dialog and BOM control from either kind of active control: the BOM control
        /// itself, whose top-level window is the dialog, or the dialog's control wrapper, whose
        /// visible tab must be the BOM control. Returns true only when both are found. On a false
        /// return the ref arguments may still be partly set, for example the form when another tab
        /// is visible.
        /// </summary>
        private bool GetActiveFormAndControl(ExplorerCommandContext context, ref EditCreateForm form, ref ItemRevBomControl itemRevBOMControl)
        {
            itemRevBOMControl = context.ActiveControl as ItemRevBomControl;
            if (itemRevBOMControl != null)
            {
                form = itemRevBOMControl.TopLevelControl as EditCreateForm;
            }
            else
            {
                EditCreateForm.EditCreateFormControlObject eccfo = context.ActiveControl as EditCreateForm.EditCreateFormControlObject;
                if (eccfo != null)
                {
                    form = eccfo.Control as EditCreateForm;
                    if (form != null)
                    {
                        itemRevBOMControl = form.TabControl.VisibleControl as ItemRevBomControl;
                    }
                }
            }
            if ((form == null) || (itemRevBOMControl == null))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The button was clicked.
        /// </summary>
        /// <param name="context">The command context.</param>
        public override void OnExecute(ExplorerCommandContext context)
        {
            EditCreateForm form = null;
            ItemRevBomControl itemRevBOMControl = null;
            // Nothing happens unless the BOM tab of an item dialog is the active context.
            if (!GetActiveFormAndControl(context, ref form, ref itemRevBOMControl))
            {
                return;
            }

            // The fields are passed by ref, so the static toggle writes the new mode and target
            // revision straight back into this command's state.
            BOMCompareCommand.DoBomCompare(form, m_edit, ref this.m_down, ref this.m_compareToRev);
        }

        /// <summary>
        /// Toggles compare mode. Entering looks up the revision keyed by the edit control's current
        /// text in EffectiveRevisions, then gives it, with the form's compare date and BOM type, to
        /// the BOM control and the navigator and shows the navigator. Leaving clears the target
        /// everywhere and hides the navigator.
        /// </summary>
        public static void DoBomCompare(EditCreateForm form, BarEditItem barEditItem, ref bool inCompareMode, ref Connectivity.Services.Item.ItemRevision compareToRev)
        {
            // These defaults only travel with a null revision: when leaving compare mode, or when
            // an exception occurs before the form's values are read.
            DateTime dateTime = DateTime.Now;
            Connectivity.Services.Item.BOMLinkAndRevisions.BOMType bOMType = Connectivity.Services.Item.BOMLinkAndRevisions.BOMType.ENGINEERING;
            try
            {
                if (!inCompareMode)
                {
                    // A key missing from EffectiveRevisions leaves the view untouched, yet
                    // inCompareMode still flips below, so the next call runs the leave branch.
                    if (form.EffectiveRevisions.ContainsKey(barEditItem.EditValue.ToString()))
                    {
                        compareToRev = form.EffectiveRevisions[barEditItem.EditValue.ToString()];

                        dateTime = form.CompareDate;
                        bOMType = form.CompareType;

                        if (compareToRev != null)
                        {
                            form.TabControl.BomControl.SetCompareToItemRev(compareToRev, dateTime, bOMType);
                            form.TabControl.BomDiffNavigator.SetCompareToItemRev(compareToRev);
                            form.TabControl.SetBomDiffNavVisibility (true);
                        }
                    }
                }
                else
                {
                    compareToRev = null;
                    form.TabControl.SetBomDiffNavVisibility (false);
                    form.TabControl.BomControl.SetCompareToItemRev(null, dateTime, bOMType);
                    form.TabControl.BomDiffNavigator.SetCompareToItemRev(null);
                }

                // Reached only without an exception, so after a failure the mode flag keeps its
                // previous value.
                inCompareMode = !inCompareMode;
            }
            catch (Exception ex)
            {
                // On failure the target is cleared in both the BOM control and the navigator,
                // while the navigator's visibility and the mode flag are left as they were.
                ItemRestrictionUtility.HandleException(ex, 21L);
                compareToRev = null;
                form.TabControl.BomControl.SetCompareToItemRev(null, dateTime, bOMType);
                form.TabControl.BomDiffNavigator.SetCompareToItemRev(null);
            }
        }

        /// <summary>
        /// Check if the command should be enabled or disabled.
        /// </summary>
        /// <param name="context">The command context.</param>
        /// <param name="commandState">The command state.</param>
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            // The button starts disabled and unchecked and stays so unless the BOM tab of an item
            // dialog is active.
            commandState.Visible = true;
            commandState.Enabled = false;
            commandState.Checked = false;

            EditCreateForm form = null;
            ItemRevBomControl itemRevBOMControl = null;
            if (!GetActiveFormAndControl(context, ref form, ref itemRevBOMControl))
            {
                return;
            }

            // Comparing needs an existing revision, so a control with no revision, or a dialog in
            // NEW_MODE, disables the button and clears the flag.
            if (itemRevBOMControl.ItemRevision != null && form.Mode != ComponentMode.NEW_MODE)
            {
                if (m_compareToRev != null)
                {
                    if (itemRevBOMControl.CompareMode)
                    {
                        // The control may have been recreated; the mode and revision are fine but
                        // we need to reset the compare mode and button.
                        commandState.Enabled = true;
                        commandState.Checked = true;
                        this.m_down = true;
                    }
                    else
                    {
                        // The control is no longer comparing, so the stale target is dropped and
                        // m_down is cleared; the next click then enters compare mode instead of
                        // leaving it.
                        m_compareToRev = null;
                        commandState.Enabled = true;
                        commandState.Checked = false;
                        this.m_down = false;
                    }
                }
                else
                {
                    commandState.Enabled = true;
                    commandState.Checked = false;
                    this.m_down = false;
                }
            }
            else
            {
                commandState.Enabled = false;
                commandState.Checked = false;
                this.m_down = false;
            }
        }

    }
}
