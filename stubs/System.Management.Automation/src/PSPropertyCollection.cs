// Part of the stand-in for the PowerShell engine: the public instance properties of a wrapped
// object, names compared without case as PowerShell does.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace System.Management.Automation
{
    internal class PSPropertyCollection : PSMemberInfoCollection<PSPropertyInfo>
    {
        private readonly List<PSPropertyInfo> _properties;

        public PSPropertyCollection(object target)
        {
            _properties = target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetIndexParameters().Length == 0)
                .Select(p => (PSPropertyInfo)new PSProperty(target, p))
                .ToList();
        }

        public override PSPropertyInfo this[string name]
        {
            get { return _properties.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }

        public override IEnumerator<PSPropertyInfo> GetEnumerator()
        {
            return _properties.GetEnumerator();
        }
    }
}
