/*
 * Two extenders supply the watermark settings dialog with its caption and starting values, and
 * store what the user picks. One is bound to the custom-watermark settings in PlotOptionSettings,
 * the other to the property-based ones. Each getter reads its setting again on every access rather
 * than caching it. Save writes all five values in one call.
 */
using System.Drawing;

using static Connectivity.Common.BatchPlot.Watermark;
using Connectivity.Explorer.BatchPlot.Properties;

namespace Connectivity.Explorer.BatchPlot
{
    /// <summary>
    /// Reads and writes only the CustomWatermark* settings, so values read after Save return what
    /// was just saved.
    /// </summary>
    public class CustomWatermarkSettingsDialogExtender : IWatermarkSettingsDialogExtender
    {
        public string Title => Resources.CustomWatermarkSettingsDialogCaption;
        public WatermarkLocation Location => PlotOptionSettings.CustomWatermarkLocation;
        public WatermarkOrientation Orientation => PlotOptionSettings.CustomWatermarkOrientation;
        public string FontName => PlotOptionSettings.CustomWatermarkFontName;
        public Color Color => PlotOptionSettings.CustomWatermarkColor;
        public WatermarkSize Size => PlotOptionSettings.CustomWatermarkSize;

        /// <summary>
        /// Each value goes through its own setting setter, location first and size last; nothing is
        /// checked or changed here.
        /// </summary>
        public void Save(WatermarkLocation location, WatermarkOrientation orientation, string fontName, Color color, WatermarkSize size)
        {
            PlotOptionSettings.CustomWatermarkLocation = location;
            PlotOptionSettings.CustomWatermarkOrientation = orientation;
            PlotOptionSettings.CustomWatermarkFontName = fontName;
            PlotOptionSettings.CustomWatermarkColor = color;
            PlotOptionSettings.CustomWatermarkSize = size;
        }
    }

    /// <summary>
    /// Has the same shape as the custom extender, but is bound to the PropertyBasedWatermark*
    /// settings.
    /// </summary>
    public class PropertyBasedWatermarkSettingsDialogExtender : IWatermarkSettingsDialogExtender
    {
        public string Title => Resources.PropertyBasedWatermarkSettingsDialogCaption;
        public WatermarkLocation Location => PlotOptionSettings.PropertyBasedWatermarkLocation;
        public WatermarkOrientation Orientation => PlotOptionSettings.PropertyBasedWatermarkOrientation;
        public string FontName => PlotOptionSettings.PropertyBasedWatermarkFontName;
        public Color Color => PlotOptionSettings.PropertyBasedWatermarkColor;
        public WatermarkSize Size => PlotOptionSettings.PropertyBasedWatermarkSize;

        /// <summary>
        /// Mirrors the custom Save, writing the five property-based settings in the same order.
        /// </summary>
        public void Save(WatermarkLocation location, WatermarkOrientation orientation, string fontName, Color color, WatermarkSize size)
        {
            PlotOptionSettings.PropertyBasedWatermarkLocation = location;
            PlotOptionSettings.PropertyBasedWatermarkOrientation = orientation;
            PlotOptionSettings.PropertyBasedWatermarkFontName = fontName;
            PlotOptionSettings.PropertyBasedWatermarkColor = color;
            PlotOptionSettings.PropertyBasedWatermarkSize = size;
        }
    }
}
