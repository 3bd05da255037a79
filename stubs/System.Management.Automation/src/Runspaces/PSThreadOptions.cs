// Stand-in for System.Management.Automation.Runspaces.PSThreadOptions of the PowerShell engine.
namespace System.Management.Automation.Runspaces
{
    public enum PSThreadOptions
    {
        Default,
        UseNewThread,
        ReuseThread,
        UseCurrentThread
    }
}
