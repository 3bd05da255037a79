// Plain stand-in for the Autodesk.Revit.* host's user-interface API: picking in a view. No one
// can pick here, so the points "the user picks" are queued beforehand by whoever plays the host
// (the example or a test); with none queued, the pick is cancelled as when the user presses Esc.
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI.Selection
{
    public class Selection
    {
        /// <summary> The points the user picks next, in order. </summary>
        public static readonly Queue<XYZ> PendingPicks = new Queue<XYZ>();

        public XYZ PickPoint(string statusPrompt)
        {
            if (PendingPicks.Count == 0)
            {
                throw new Exceptions.OperationCanceledException("The pick was cancelled: " + statusPrompt);
            }
            return PendingPicks.Dequeue();
        }
    }
}
