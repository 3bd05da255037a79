// Stand-in for System.Management.Automation.Runspaces.SessionStateProxy of the PowerShell
// engine: reads and writes the variables of a runspace.
namespace System.Management.Automation.Runspaces
{
    public class SessionStateProxy
    {
        private readonly Runspace _runspace;

        internal SessionStateProxy(Runspace runspace)
        {
            _runspace = runspace;
        }

        public void SetVariable(string name, object value)
        {
            PSVariable variable;
            if (_runspace.Variables.TryGetValue(name, out variable))
                variable.Value = value;
            else
                _runspace.Variables.Add(name, new PSVariable(name, value));
        }

        /// <summary>Null when the session has no such variable.</summary>
        public object GetVariable(string name)
        {
            PSVariable variable;
            return _runspace.Variables.TryGetValue(name, out variable) ? variable.Value : null;
        }
    }
}
