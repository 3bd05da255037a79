/*
 * Finds the scale factor that applies to a control by walking from the control up its parent
 * chain.
 */
using Autodesk.Windows.Media;
using System;
using System.Windows.Forms;

namespace Autodesk.Windows.Forms
{
    public static class ControlExtensions
    {
        public static ScaleFactor2D FindContainerAbsoluteScaleFactor(this Control control)
        {
            if (control == null)
                throw new ArgumentNullException(nameof(control));

            // The control itself counts, and containers without scaling data are skipped. A button
            // in an untracked UserControl on a tracked form gets the form's factor, and with no
            // tracked ancestor the result is 1.
            for (Control node = control; node != null; node = node.Parent)
            {
                if (node is ContainerControl container)
                {
                    ContainerExtensionData data = ContainerExtensions.Collection.GetData(container);

                    if (data != null)
                        return data.AbsoluteFactor;
                }
            }

            return ScaleFactor2D.One;
        }
    }
}
