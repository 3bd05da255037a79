#pragma warning disable 1591

using Connectivity.Common.SharedLibCSharp;

// Copy Design command event listener.
public class CCopyDesignEventListener : VaultCommandsEventListener
{
    /// <summary>
    /// All behaviour comes from VaultCommandsEventListener.
    /// </summary>
    public CCopyDesignEventListener()
    {

    }
}
