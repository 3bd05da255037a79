using System;

namespace Connectivity.Explorer.Framework
{
    /// <summary> Names the type of navigation object (the folder, the item, ...) a command works in. </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class NavEnvironmentAttribute : Attribute
    {
        public Type Type { get; set; }
    }
}
