using Connectivity.Common.Vault.Interfaces.ShareView;

namespace Autodesk.Connectivity.VaultConnect
{
    /// <summary>
    /// represents a callback function called to display an error
    /// (actually, UrlRequestHandler is calling this function)
    /// </summary>
    public delegate void DisplayErrorDelegate(SharedViewsErrorType errorType);
}
