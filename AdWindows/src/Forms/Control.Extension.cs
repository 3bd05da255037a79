using System;
using System.Windows.Forms;

namespace Autodesk.Windows.Forms
{
    /// <summary>
    /// Interface for controls that support control extensions.
    /// </summary>
    interface IControlExtensionAutoScaleCompleted
    {
        /// <summary>
        /// Represents an event occurred after the auto scale is completed.
        /// </summary>
        event EventHandler ControlAutoScaleCompleted;
    }
}
