// Stand-in for System.Management.Automation.Runspaces.RunspaceStateInfo of the PowerShell engine.
namespace System.Management.Automation.Runspaces
{
    public sealed class RunspaceStateInfo
    {
        internal RunspaceStateInfo(RunspaceState state)
        {
            State = state;
        }

        public RunspaceState State { get; private set; }
    }
}
