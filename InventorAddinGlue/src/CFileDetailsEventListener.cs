#pragma warning disable 1591

using Connectivity.Common.SharedLibCSharp;

// File Details command event listener.
public class CFileDetailsEventListener : VaultCommandsEventListener
{
    /// <summary>
    /// All behaviour comes from VaultCommandsEventListener.
    /// </summary>
    public CFileDetailsEventListener()
    {

    }
}
