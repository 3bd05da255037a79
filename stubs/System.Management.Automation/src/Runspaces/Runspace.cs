// Stand-in for System.Management.Automation.Runspaces.Runspace of the PowerShell engine: a
// session holding variables; its pipelines run the few commands of Pipeline, no scripts.
using System.Collections.Generic;
using System.Management.Automation.Host;
using System.Threading;

namespace System.Management.Automation.Runspaces
{
    public class Runspace : IDisposable
    {
        [ThreadStatic]
        private static Runspace _defaultRunspace;

        internal readonly Dictionary<string, PSVariable> Variables = new Dictionary<string, PSVariable>(StringComparer.OrdinalIgnoreCase);

        internal Runspace(PSHost host)
        {
            Host = host;
            RunspaceStateInfo = new RunspaceStateInfo(RunspaceState.BeforeOpen);
            SessionStateProxy = new SessionStateProxy(this);
        }

        /// <summary>The runspace of the current thread.</summary>
        public static Runspace DefaultRunspace
        {
            get { return _defaultRunspace; }
            set { _defaultRunspace = value; }
        }

        internal PSHost Host { get; private set; }

        /// <summary>
        /// Stored but never read here, while in PowerShell these settings choose the thread that a
        /// pipeline runs on.
        /// </summary>
        public ApartmentState ApartmentState { get; set; }

        public PSThreadOptions ThreadOptions { get; set; }

        public RunspaceStateInfo RunspaceStateInfo { get; private set; }

        public SessionStateProxy SessionStateProxy { get; private set; }

        /// <summary>Opens the session with the automatic variables every session has.</summary>
        public void Open()
        {
            // PowerShell throws InvalidRunspaceStateException here, while this stub throws
            // InvalidOperationException.
            if (RunspaceStateInfo.State != RunspaceState.BeforeOpen)
                throw new InvalidOperationException("The runspace can be opened only once.");
            // These are ordinary variables that SetVariable can overwrite, while PowerShell keeps
            // $true, $false and $null constant.
            SessionStateProxy.SetVariable("true", true);
            SessionStateProxy.SetVariable("false", false);
            SessionStateProxy.SetVariable("null", null);
            SessionStateProxy.SetVariable("PID", System.Diagnostics.Process.GetCurrentProcess().Id);
            if (Host != null)
                SessionStateProxy.SetVariable("Host", Host);
            RunspaceStateInfo = new RunspaceStateInfo(RunspaceState.Opened);
        }

        public Pipeline CreatePipeline(string command)
        {
            if (RunspaceStateInfo.State != RunspaceState.Opened)
                throw new InvalidOperationException("The runspace is not open.");
            return new Pipeline(this, command);
        }

        public void Close()
        {
            RunspaceStateInfo = new RunspaceStateInfo(RunspaceState.Closed);
        }

        public void Dispose()
        {
            Close();
        }
    }
}
