using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.User
{
    /// <summary> Shows the signed-in user's profile (user, vault, server); enabled while someone is signed in. </summary>
    public class UserProfileCommand : ExplorerCommand
    {
        public override void OnExecute(ExplorerCommandContext context)
        {
            Connection connection = ExplorerApp.Application.GetVdfConnection();
            if (connection == null)
                return;
            MessageBox.Show(ExplorerApp.Application.ExplorerForm,
                "User: " + connection.UserName + "\nVault: " + connection.Vault + "\nServer: " + connection.Server,
                "My Profile");
        }

        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            commandState.Visible = true;
            commandState.Enabled = ExplorerApp.Application.GetVdfConnection() != null;
        }
    }
}
