using System;

namespace Connectivity.Common.XtraCommonDialog
{
    /// <summary> Marks a dialog that has no accept (OK) button, so Enter does not close it. </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class NoAcceptButtonAttribute : Attribute
    {
    }

    /// <summary> Marks a dialog that has no cancel button, so Escape does not close it. </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class NoCancelButtonAttribute : Attribute
    {
    }
}
