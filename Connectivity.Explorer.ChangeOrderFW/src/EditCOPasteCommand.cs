/*
 * Enables and performs paste into the focused text box of the change order detail dialog. OnUpdate
 * and OnExecute both get the dialog from the context's active control and pass its visible tab to
 * StateEnabled or Paste. Both helpers walk nested ActiveControl links down to the focused leaf
 * control. Enabling and running use different tests. StateEnabled checks the clipboard format and
 * ReadOnly on any tab, while Paste checks only the tab type. No state is kept between calls.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Vault;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Currency;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Library;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Request.Foundation;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Paste command for text fields in the change order detail dialog. It acts only on the General
    /// and Records tabs.
    /// </summary>
    public class EditCOPasteCommand : ExplorerCommand
    {
        public EditCOPasteCommand()
        {
           
        }

        /// <summary>
        /// Any exception from resolving the dialog or pasting is shown to the user and is not
        /// passed on.
        /// </summary>
        public override void OnExecute(ExplorerCommandContext context)
        {
            try
            {
                // The command only acts when the focus is inside the detail dialog. Any other
                // active control leaves it doing nothing.
                if (context.ActiveControl is CODetailForm.CODetailFormControlObject)
                {
                    CODetailForm.CODetailFormControlObject coControlObject = context.ActiveControl as CODetailForm.CODetailFormControlObject;
                    if (coControlObject == null)
                    {
                        return;
                    }
                    // The control object wraps the form. Its Control must be a CODetailForm so
                    // that the visible tab can be reached.
                    CODetailForm cdf = coControlObject.Control as CODetailForm;
                    if (cdf == null)
                    {
                        return;
                    }
                    this.Paste(cdf.TabControl.VisibleControl, context);
                }
            }
            catch (Exception ex)
            {
                Library.ShowError(ex);
            }
        }

        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            commandState.Visible = true;
            // Enabled starts out false, so each early return, and any active control that is not
            // the dialog, leaves the command disabled.
            commandState.Enabled = false;
            if (context.ActiveControl is CODetailForm.CODetailFormControlObject)
            {
                CODetailForm.CODetailFormControlObject coControlObject = context.ActiveControl as CODetailForm.CODetailFormControlObject;
                if (coControlObject == null)
                {
                    return;
                }
                CODetailForm cdf = coControlObject.Control as CODetailForm;
                if (cdf == null)
                {
                    return;
                }
                // The result depends on the focused control of the visible tab and on the
                // clipboard, not on which tab is shown.
                commandState.Enabled = this.StateEnabled(cdf.TabControl.VisibleControl);
            }
        }
        private bool StateEnabled(ContainerControl containerControl)
        {
            bool enabled = false;
            if (containerControl == null)
            {
                return enabled;
            }
            // Paste is disabled when the clipboard holds data with no text format. A null data
            // object still allows paste.
            IDataObject clipBoardObj = ExplorerObjectClipboard.GetDataObject();
            if (clipBoardObj != null && !clipBoardObj.GetDataPresent(DataFormats.Text))
            {
                return enabled;
            }

            // Walks nested containers down to the focused leaf control. Paste needs an editable
            // text box but no selection.
            Control activeControl = containerControl.ActiveControl;
            // The loop stops at a null or non-container control. A null leaf fails the TextBoxBase
            // test, so paste stays disabled.
            while (activeControl is ContainerControl)
            {
                activeControl = ((activeControl as ContainerControl).ActiveControl);
            }
            if (activeControl is TextBoxBase && !((activeControl as TextBoxBase).ReadOnly))
            {
                enabled = true;
            }
            return enabled;
           
        }

        /// <summary>
        /// Paste runs only on the General and Records tabs. On other visible tabs nothing happens,
        /// even if the command was enabled.
        /// </summary>
        private void Paste(ContainerControl containerControl, ExplorerCommandContext context)
        {
            if (containerControl is COGeneralControl || containerControl is CORecordsTabControl)
            {
                Control activeControl = containerControl.ActiveControl;
                while (activeControl is ContainerControl)
                {
                    activeControl = ((activeControl as ContainerControl).ActiveControl);
                }
                // TextBoxBase.Paste inserts the clipboard text at the caret and replaces any
                // selected text.
                if (activeControl is TextBoxBase)
                {
                    (activeControl as TextBoxBase).Paste();
                }
            }
        }
    }
}
