using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;

using Connectivity.Services.ChangeOrder;
using Autodesk.DataManagement.Client.Framework.Forms;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// SaveAndCloseCOCommand Command from Explorer
    /// </summary>
    /// 
    public class SaveAndCloseCOCommand : ExplorerCommand
    {
        /// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="context"></param>
        public override void OnExecute(ExplorerCommandContext context)
        {
            // Saves as SaveButtonCommand does; the dialog closes only when the save succeeded.
            if (!(context.DynamicContext).ContainsKey("COForm"))
                return;

            CODetailForm aForm = (context.DynamicContext)["COForm"] as CODetailForm;
            if (aForm.SaveForm())
            {
                aForm.DialogResult = System.Windows.Forms.DialogResult.OK;
                aForm.Close();
            }
        }

        /// <summary>
        /// Updates the state of the command.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="commandState">State of the command.</param>
        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            // Always visible and enabled.
            commandState.Visible = true;
            commandState.Enabled = true;
        }
    }
}
