using System;

namespace Connectivity.Explorer.Framework.Util
{
    /// <summary> Marks a control that keeps its own colours when the client's theme is applied. </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DisableThemeAttribute : Attribute
    {
    }
}
