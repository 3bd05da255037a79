using System;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections
{
    public partial interface IAutodeskAccount
    {
        /// <summary> Whether the account is still signed in on this machine. </summary>
        bool IsLoggedIn { get; }
    }

    public static partial class AutodeskAccount
    {
        /// <summary> Signs the online account out: no account sign-in is rebuilt, so there is never one signed in. </summary>
        public static IAutodeskAccount LogOut(IntPtr ownerWindow)
        {
            return new SignedOutAccount();
        }

        private sealed class SignedOutAccount : IAutodeskAccount
        {
            public bool IsLoggedIn
            {
                get { return false; }
            }
        }
    }
}
