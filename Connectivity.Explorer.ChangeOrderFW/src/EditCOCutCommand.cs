/*
 * Runs the Cut command inside the change order detail form. OnUpdate enables the command only when
 * the innermost focused control in the form's visible tab is a read-write text box with selected
 * text. OnExecute cuts that selection, but only when the visible tab is the general or records
 * control. Both methods reach the form through the context's active control and walk nested
 * ContainerControl.ActiveControl links down to the focused control.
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
    public class EditCOCutCommand : ExplorerCommand
    {
        public EditCOCutCommand()
        {
           
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            try
            {
                // Any other kind of active control leaves the command doing nothing.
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
                    this.Cut(cdf.TabControl.VisibleControl, context);
                }
            }
            catch (Exception ex)
            {
                Library.ShowError(ex);
            }
        }

        /// <summary>
        /// Starts visible and disabled, so it stays disabled unless the active control wraps a
        /// detail form and StateEnabled finds a selection.
        /// </summary>
        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            commandState.Visible = true;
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
                commandState.Enabled = this.StateEnabled(cdf.TabControl.VisibleControl);
            }
        }
        //if there is hightlighed text in text box , then will enabled.
        private bool StateEnabled(ContainerControl containerControl)
        {
            // Walks down through nested containers, because a container's ActiveControl is the
            // child container that holds focus, not the focused control itself; a tab holding a
            // panel holding a text box yields the text box.
            bool enabled = false;
            if (containerControl != null &&
                containerControl.ActiveControl != null)
            {
                Control activeControl = containerControl.ActiveControl;
                while (activeControl is ContainerControl)
                {
                    activeControl = (activeControl as ContainerControl).ActiveControl;
                }
                if (activeControl is TextBoxBase)
                {
                    TextBoxBase tb = activeControl as TextBoxBase;
                    //if control enabled and not read only and have highlited
                    if (!tb.ReadOnly && tb.SelectionLength != 0)
                    {
                        enabled = true;
                    }
                }
            }
            return enabled;
        }

        /// <summary>
        /// Only the general and records tabs are handled; on any other tab nothing is cut, even if
        /// OnUpdate enabled the command.
        /// </summary>
        private void Cut(ContainerControl containerControl, ExplorerCommandContext context)
        {
            if (containerControl is COGeneralControl)
            {
                // A null ActiveControl ends the walk and is not a TextBoxBase, so nothing is cut.
                Control activeControl = containerControl.ActiveControl;
                while (activeControl is ContainerControl)
                {
                    activeControl = ((activeControl as ContainerControl).ActiveControl);
                }
                if (activeControl is TextBoxBase)
                {
                    (activeControl as TextBoxBase).Cut();
                }
            }
            if (containerControl is CORecordsTabControl)
            {
                Control activeControl = containerControl.ActiveControl;
                while (activeControl is ContainerControl)
                {
                    activeControl = ((activeControl as ContainerControl).ActiveControl);
                }
                if (activeControl is TextBoxBase)
                {
                    (activeControl as TextBoxBase).Cut();
                }
            }
        }
    }
}
