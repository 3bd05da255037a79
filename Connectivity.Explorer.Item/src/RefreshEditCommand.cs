using Connectivity.Explorer.Framework;
using Connectivity.Application.VaultBase;

namespace Connectivity.Explorer.Item
{
    public class RefreshEditCommand : ExplorerCommand
    {
        public RefreshEditCommand() : base() {}

        public override void OnExecute(ExplorerCommandContext context)
        {
            // Access dynamic data to find the edit mode within the form
            if (context.DynamicContext.ContainsKey("EditForm"))
            {
                EditCreateForm form = context.DynamicContext["EditForm"] as EditCreateForm;
                // true : set the link's to null and perform a GetBomResults to be certain we get what is in the vault for the current iteration
                form.RefreshView(true);
            }
        }

        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            // validate common args
            commandState.Visible = true;
            if (!ConnectionManager.Instance.Connection.IsConnected)
            {
                return;
            }
            // Access the dynamic data to find the source item from the window just opened
            EditCreateForm form = context.DynamicContext["EditForm"] as EditCreateForm;
            if (form == null)
            {
                return;
            }
            // In New mode so it is unsaved - can't refresh that
            if (form.Mode.Equals(ComponentMode.NEW_MODE))
            {
                commandState.Enabled = false;
                return;
            }
            // passed upper validation criteria
            commandState.Enabled = true;
        }
    }
}
