using System;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;

using Connectivity.Services.ChangeOrder;
using Autodesk.DataManagement.Client.Framework.Forms;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// SaveButtonCommand Command from Explorer
    /// </summary>
    public class SaveButtonCommand : COActivityCommandBase
    {

        #region Commands
        /// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="context"></param>
        public override void OnExecute(ExplorerCommandContext context)
        {
            // The form is taken from the dynamic context under the "COForm" key; without that key
            // the command does nothing.
            if (!(context.DynamicContext).ContainsKey("COForm"))
                return;

            PerformanceLoggingUtil.LogPerformanceMessage("CO_SaveButtonCommand_OnExecute_Start");
            CODetailForm aForm = (context.DynamicContext)["COForm"] as CODetailForm;
            aForm.SaveForm();
            PerformanceLoggingUtil.LogPerformanceMessage("CO_SaveButtonCommand_OnExecute_Finished");
        }

        /// <summary>
        /// Updates the state of the command.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="commandState">State of the command.</param>
        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            try
            {
                commandState.Visible = true;
                commandState.Enabled = false;

                if (!(context.DynamicContext).ContainsKey("COForm"))
                    return;

                CODetailForm aForm = (context.DynamicContext)["COForm"] as CODetailForm;

                //check for any modification in tabs
                //if mode is respond then tabmode is readOnly, so allow user to save the respond comment by save the CO 
                if ((!(aForm.Mode.Equals(ComponentMode.RESPOND_MODE))  && aForm.TabControl.IsDirty()) || (aForm.Mode.Equals(ComponentMode.NEW_MODE)) )
                {
                    commandState.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                Library.ShowError(ex);
            }
        }
        #endregion Commands
    }
}
