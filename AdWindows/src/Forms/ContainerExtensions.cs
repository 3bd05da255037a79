/*
 * Public entry points to the shared per-container scaling data. They set up default WinForms auto
 * scaling, read a container's accumulated factor, subscribe to completion of a scaling pass and
 * feed each scaling step into the data. Every method validates its arguments before touching the
 * static collection.
 */
using Autodesk.Windows.Media;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Autodesk.Windows.Forms
{
    public static class ContainerExtensions
    {
        internal static ContainerExtensionDataCollection Collection { get; } = new ContainerExtensionDataCollection();

        public static void EnableDefaultAutoScale(this ContainerControl container, AutoScaleMode mode = AutoScaleMode.Dpi)
        {
            if (container == null)
                throw new ArgumentNullException(nameof(container));

            // The dimensions are the baseline the layout was designed at: 6x13 for font scaling
            // and 96x96 for DPI. Any other mode leaves them unchanged.
            switch (mode)
            {
                case AutoScaleMode.Font:
                    container.AutoScaleDimensions = new SizeF(6.0f, 13.0f);
                    break;
                case AutoScaleMode.Dpi:
                    container.AutoScaleDimensions = new SizeF(96.0f, 96.0f);
                    break;
            }

            container.AutoScaleMode = mode;
        }

        public static ScaleFactor2D GetAbsoluteScaleFactor(this ContainerControl container)
        {
            if (container == null)
                throw new ArgumentNullException(nameof(container));

            // This reads through GetData rather than GetCreateData, so a container without data
            // reports a factor of 1.
            ContainerExtensionData data = Collection.GetData(container);

            return data?.AbsoluteFactor ?? ScaleFactor2D.One;
        }

        public static void AutoScaleCompletedRegister(this ContainerControl container, EventHandler handler)
        {
            if (container == null)
                throw new ArgumentNullException(nameof(container));

            if (handler == null)
                throw new ArgumentNullException(nameof(handler));

            Collection.GetCreateData(container).AutoScaleCompleted += handler;
        }

        public static void AutoScaleCompletedUnregister(this ContainerControl container, EventHandler handler)
        {
            if (container == null)
                throw new ArgumentNullException(nameof(container));

            if (handler == null)
                throw new ArgumentNullException(nameof(handler));

            Collection.GetCreateData(container).AutoScaleCompleted -= handler;
        }

        public static void OnScaleControl(this ContainerControl container, SizeF factor)
        {
            if (container == null)
                throw new ArgumentNullException(nameof(container));
            // Zero or negative factors are rejected because the factor is multiplied into the
            // stored absolute factor that every later pass builds on.
            if (factor.Width <= 0 || factor.Height <= 0)
                throw new ArgumentOutOfRangeException(nameof(factor));

            Collection.GetCreateData(container).OnScaleControl(factor);
        }
    }
}
