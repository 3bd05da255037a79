using System;
using Connectivity.Explorer.Framework;

namespace Connectivity.Application.VaultBase
{
    /// <summary> Signs in to the vault; enabled while no one is signed in. </summary>
    public class SignInCommand : ExplorerCommand
    {
        private readonly bool m_silentLogon;

        public SignInCommand(bool silentLogon)
        {
            m_silentLogon = silentLogon;
        }

        /// <summary> From the command configuration: Param is "true" for a silent sign-in. </summary>
        public SignInCommand(string param) : this(Convert.ToBoolean(param))
        {
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            ((ApplicationClass)ExplorerApp.Application).SignIn(m_silentLogon);
        }

        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            commandState.Visible = true;
            commandState.Enabled = ExplorerApp.Application.GetVdfConnection() == null;
        }
    }
}
