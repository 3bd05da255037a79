// Stand-in for System.Management.Automation.PSProperty of the PowerShell engine: a .NET
// property of the object a PSObject wraps, read and written through reflection.
using System.Reflection;

namespace System.Management.Automation
{
    public class PSProperty : PSPropertyInfo
    {
        private readonly object _target;
        private readonly PropertyInfo _property;

        internal PSProperty(object target, PropertyInfo property)
        {
            _target = target;
            _property = property;
        }

        public override string Name => _property.Name;

        public override bool IsGettable => _property.CanRead && _property.GetGetMethod() != null;

        public override bool IsSettable => _property.CanWrite && _property.GetSetMethod() != null;

        public override object Value
        {
            get
            {
                try
                {
                    return _property.GetValue(_target, null);
                }
                catch (TargetInvocationException e)
                {
                    throw new GetValueInvocationException(e.InnerException.Message, e.InnerException);
                }
            }
            // Unlike PowerShell, this setter neither converts the value to the property's type nor
            // wraps failures in SetValueInvocationException.
            set { _property.SetValue(_target, value, null); }
        }
    }
}
