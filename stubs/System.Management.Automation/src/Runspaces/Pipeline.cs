// Stand-in for System.Management.Automation.Runspaces.Pipeline of the PowerShell engine. It runs
// one command: "Get-Variable [name]", which gives the session's variables (or the one named)
// sorted by name; any other text is a command it lacks.
using System.Collections.ObjectModel;
using System.Linq;

namespace System.Management.Automation.Runspaces
{
    public class Pipeline : IDisposable
    {
        private readonly Runspace _runspace;
        private readonly string _command;

        internal Pipeline(Runspace runspace, string command)
        {
            _runspace = runspace;
            _command = command ?? string.Empty;
        }

        public Collection<PSObject> Invoke()
        {
            string[] words = _command.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || !words[0].Equals("Get-Variable", StringComparison.OrdinalIgnoreCase))
                throw new CommandNotFoundException("The term '" + (words.Length > 0 ? words[0] : "") + "' is not recognized as a command.");

            var variables = _runspace.Variables.Values.AsEnumerable();
            if (words.Length > 1)
                variables = variables.Where(v => v.Name.Equals(words[1], StringComparison.OrdinalIgnoreCase));
            return new Collection<PSObject>(variables.OrderBy(v => v.Name, StringComparer.OrdinalIgnoreCase)
                .Select(v => new PSObject(v)).ToList());
        }

        public void Dispose()
        {
        }
    }
}
