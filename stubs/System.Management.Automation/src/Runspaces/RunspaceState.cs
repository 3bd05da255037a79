// Stand-in for System.Management.Automation.Runspaces.RunspaceState of the PowerShell engine.
namespace System.Management.Automation.Runspaces
{
    public enum RunspaceState
    {
        BeforeOpen,
        Opening,
        Opened,
        Closed,
        Closing,
        Broken
    }
}
