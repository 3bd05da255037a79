using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;

namespace PSInspector
{
    /// <summary>
    /// A PowerShell object as the grid shows it: the PSObject and the names of its properties.
    /// </summary>
    public class PowershellObject
    {
        public PowershellObject(PSObject obj)
        {
            InternalObject = obj;
        }

        /// <summary>
        /// Returns obj itself when it already is a PowershellObject, and null for null.
        /// </summary>
        public static PowershellObject AsPowershellObject(object obj)
        {
            if (obj == null)
                return null;
            return obj as PowershellObject ?? new PowershellObject(PSObject.AsPSObject(obj));
        }

        public PSObject InternalObject { get; private set; }

        public IEnumerable<string> PropertyNames
        {
            get { return InternalObject.Properties.Select(p => p.Name).ToList(); }
        }

        public override string ToString()
        {
            return InternalObject.ToString();
        }
    }
}
