using System;

namespace System.Diagnostics.CodeAnalysis
{
    /// <summary>
    /// Specifies that a method that will never return under any circumstance.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class DoesNotReturnAttribute : Attribute
    {
        /// <summary>
        /// Marker for flow analysis only; it carries no state and changes nothing at run time.
        /// </summary>
        public DoesNotReturnAttribute() { }
    }
}
