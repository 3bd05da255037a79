using System;

namespace Autodesk.DataManagement.Client.Framework.Internal.Automation
{
    /// <summary> A replayed script did not fit the dialog it was replayed into. </summary>
    public class AutomationFailureException : Exception
    {
        public AutomationFailureException(string message) : base(message)
        {
        }
    }
}
