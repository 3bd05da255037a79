// Stand-in for System.Management.Automation.CommandNotFoundException of the PowerShell engine:
// a pipeline named a command that the session lacks.
namespace System.Management.Automation
{
    public class CommandNotFoundException : Exception
    {
        public CommandNotFoundException(string message) : base(message) { }
    }
}
