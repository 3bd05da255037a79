// Stand-in for System.Management.Automation.PowerShell of the PowerShell engine, which is not
// rebuilt: Invoke runs no script. It records the script with the session's variables at the time
// (Invocations) and gives no output.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Management.Automation.Runspaces;

namespace System.Management.Automation
{
    public sealed class PowerShell : IDisposable
    {
        private static readonly List<ScriptInvocation> s_invocations = new List<ScriptInvocation>();
        private readonly List<string> _scripts = new List<string>();

        private PowerShell()
        {
        }

        public static PowerShell Create()
        {
            return new PowerShell();
        }

        /// <summary>The scripts invoked so far in this process, oldest first.</summary>
        public static IList<ScriptInvocation> Invocations
        {
            get { lock (s_invocations) return s_invocations.ToList(); }
        }

        public Runspace Runspace { get; set; }

        public PowerShell AddScript(string script)
        {
            _scripts.Add(script);
            return this;
        }

        public Collection<PSObject> Invoke()
        {
            if (Runspace == null)
            {
                Runspace = RunspaceFactory.CreateRunspace();
                Runspace.Open();
            }
            Dictionary<string, object> variables = Runspace.Variables.Values.ToDictionary(v => v.Name, v => v.Value, StringComparer.OrdinalIgnoreCase);
            lock (s_invocations)
                s_invocations.Add(new ScriptInvocation(string.Join(Environment.NewLine, _scripts), variables));
            _scripts.Clear();
            return new Collection<PSObject>();
        }

        public void Dispose()
        {
            if (Runspace != null)
                Runspace.Dispose();
        }
    }

    /// <summary>Part of the PowerShell stand-in: one recorded script and the variables it was given.</summary>
    public sealed class ScriptInvocation
    {
        internal ScriptInvocation(string script, IDictionary<string, object> variables)
        {
            Script = script;
            Variables = variables;
        }

        public string Script { get; private set; }

        public IDictionary<string, object> Variables { get; private set; }
    }
}
