using System;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// Names an explorer object type a command (or provider) applies to; a class carries one per
    /// type it handles.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class AssociatedObjectTypeAttribute : Attribute
    {
        /// <summary> The explorer object type (an <see cref="IExplorerObject"/> class). </summary>
        public Type Type { get; set; }

        /// <summary> The command applies to this type only in the preview view. </summary>
        public bool AppliesToPreviewViewOnly { get; set; }
    }
}
