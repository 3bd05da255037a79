// Stand-in for System.Management.Automation.Runspaces.RunspaceFactory of the PowerShell engine.
using System.Management.Automation.Host;

namespace System.Management.Automation.Runspaces
{
    public static class RunspaceFactory
    {
        public static Runspace CreateRunspace()
        {
            // With no host, the session gets no $Host variable, while PowerShell supplies a
            // default host.
            return new Runspace(null);
        }

        public static Runspace CreateRunspace(PSHost host)
        {
            if (host == null)
                throw new ArgumentNullException("host");
            return new Runspace(host);
        }
    }
}
