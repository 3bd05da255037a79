using System;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections
{
    /// <summary>How a sign-in is made.</summary>
    [Flags]
    public enum AuthenticationFlags
    {
        Standard = 0,
        ReadOnly = 1,
        Silencelogin = 2,
        LoginViaFgAuthentication = 4,
        WindowsAuthentication = 8,
        /// <summary> Reuse an account sign-in already open on this machine. </summary>
        OpenExisting = 16,
    }
}
