/*
 * Reads an object's instance properties and finds or calls its methods by reflection, non-public
 * members included. Each exists check returns false where the matching get or invoke would look up
 * null and throw a NullReferenceException, so callers ask first.
 */
using System.Reflection;

namespace PSInspector
{
    /// <summary>
    /// Reaches the properties and methods of an object through reflection, non-public ones
    /// included.
    /// </summary>
    internal class InternalBinder
    {
        /// <summary>
        /// Static members are left out, so a static property name reports as missing.
        /// </summary>
        private const BindingFlags PropertyFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private readonly object _target;

        public InternalBinder(object target)
        {
            _target = target;
        }

        public bool IsPropertyExist(string name)
        {
            return _target.GetType().GetProperty(name, PropertyFlags) != null;
        }

        public object GetProperty(string name)
        {
            return _target.GetType().GetProperty(name, PropertyFlags).GetValue(_target, null);
        }

        public bool IsMethodExist(InvokeMethodParameter parameter)
        {
            return FindMethod(parameter) != null;
        }

        public object InvokeMethod(InvokeMethodParameter parameter)
        {
            return FindMethod(parameter).Invoke(_target, parameter.Parameters);
        }

        private MethodInfo FindMethod(InvokeMethodParameter parameter)
        {
            // The method is matched by name, the parameter's binding flags and its exact list of
            // parameter types, with the default binder.
            return _target.GetType().GetMethod(parameter.Name, parameter.Flags, null, parameter.Types, null);
        }
    }
}
