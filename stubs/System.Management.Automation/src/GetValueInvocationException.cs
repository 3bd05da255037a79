// Stand-in for System.Management.Automation.GetValueInvocationException of the PowerShell
// engine: a property getter threw.
namespace System.Management.Automation
{
    public class GetValueInvocationException : Exception
    {
        public GetValueInvocationException(string message, Exception innerException) : base(message, innerException) { }
    }
}
