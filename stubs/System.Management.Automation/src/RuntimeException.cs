// Stand-in for System.Management.Automation.RuntimeException of the PowerShell engine: a failure
// while running a script.
namespace System.Management.Automation
{
    public class RuntimeException : Exception
    {
        public RuntimeException(string message) : base(message) { }
    }
}
