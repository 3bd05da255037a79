// Stand-in for System.Management.Automation.Host.PSHost of the PowerShell engine: the program
// that hosts a runspace.
namespace System.Management.Automation.Host
{
    public abstract class PSHost
    {
        public abstract string Name { get; }
    }
}
