using System;
using System.Windows.Forms;

namespace Autodesk.DataManagement.Client.Framework.Forms.Controls.Utils
{
    /// <summary> Layout helpers of the dialogs' controls. </summary>
    public static class ControlsUtils
    {
        /// <summary> Makes the button high enough for its text (with the padding text added) in its font. </summary>
        public static void AdjustButtonHeight(Button button, string padding)
        {
            if (button == null)
                return;
            int textHeight = TextRenderer.MeasureText((button.Text ?? string.Empty) + padding, button.Font).Height;
            button.Height = Math.Max(button.Height, textHeight + button.Padding.Vertical + 8);
        }
    }
}
