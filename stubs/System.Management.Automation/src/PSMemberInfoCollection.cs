// Stand-in for System.Management.Automation.PSMemberInfoCollection<T> of the PowerShell engine:
// the members of a PSObject; the indexer gives null for a name it lacks.
using System.Collections;
using System.Collections.Generic;

namespace System.Management.Automation
{
    public abstract class PSMemberInfoCollection<T> : IEnumerable<T> where T : PSMemberInfo
    {
        public abstract T this[string name] { get; }

        public abstract IEnumerator<T> GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
