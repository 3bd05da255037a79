// Added for the job processor: what its sign-in checks on a connection.
using System;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections
{
    public partial class Connection
    {
        /// <summary>Whether the connection still holds a signed-in session.</summary>
        public bool IsConnected
        {
            get { return WebServiceManager != null && WebServiceManager.Ticket != null; }
        }
    }

    /// <summary>An online account signed in on this machine.</summary>
    public partial interface IAutodeskAccount
    {
    }

    /// <summary>
    /// Stand-in for the online account sign-in (a sign-in service, not rebuilt): it always refuses.
    /// </summary>
    public static partial class AutodeskAccount
    {
        public static IAutodeskAccount Login(IntPtr ownerWindow)
        {
            throw new NotSupportedException("Sign-in with an online account is not available.");
        }
    }

    /// <summary>The document server could not be reached.</summary>
    public partial class VaultServiceCommunicationException : Exception
    {
        public VaultServiceCommunicationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
