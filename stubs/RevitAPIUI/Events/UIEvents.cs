// Plain stand-in for the Autodesk.Revit.* host's user-interface API: events of the user interface.
using System;

namespace Autodesk.Revit.UI.Events
{
    public class DialogBoxShowingEventArgs : EventArgs
    {
        public DialogBoxShowingEventArgs(string dialogId) { DialogId = dialogId; }
        public string DialogId { get; }
        internal int OverriddenResult { get; private set; }
        public bool OverrideResult(int resultCode) { OverriddenResult = resultCode; return true; }
    }

    public class ApplicationClosingEventArgs : EventArgs
    {
        public bool Cancellable { get { return false; } }
    }
}
