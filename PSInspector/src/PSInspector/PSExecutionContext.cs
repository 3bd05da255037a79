using System.Collections.Generic;
using System.Management.Automation;
using System.Management.Automation.Runspaces;

namespace PSInspector
{
    /// <summary>
    /// The session of a runspace as the inspector reads it.
    /// </summary>
    internal class PSExecutionContext
    {
        private readonly Runspace _runspace;

        public PSExecutionContext(Runspace runspace)
        {
            _runspace = runspace;
        }

        /// <summary>
        /// Every variable of the session, keyed by its name, as the PSObject of its PSVariable.
        /// </summary>
        public IEnumerable<KeyValuePair<string, PSObject>> AllVariablesEx
        {
            get
            {
                var result = new List<KeyValuePair<string, PSObject>>();
                using (Pipeline pipeline = _runspace.CreatePipeline("Get-Variable"))
                {
                    foreach (PSObject variable in pipeline.Invoke())
                        result.Add(new KeyValuePair<string, PSObject>(((PSVariable)variable.BaseObject).Name, variable));
                }
                return result;
            }
        }
    }
}
