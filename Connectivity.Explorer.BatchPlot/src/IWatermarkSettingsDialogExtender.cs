/*
 * Declares watermark settings that can be read through properties and written through Save, which
 * takes every setting except Title.
 */
using static Connectivity.Common.BatchPlot.Watermark;

namespace Connectivity.Explorer.BatchPlot
{
    public interface IWatermarkSettingsDialogExtender
    {
        string Title { get; }
        WatermarkLocation Location { get; }
        WatermarkOrientation Orientation { get; }
        string FontName { get; }
        System.Drawing.Color Color { get; }
        WatermarkSize Size { get; }

        /// <summary>
        /// Title has no parameter here, so through this contract it can only be read.
        /// </summary>
        void Save(
            WatermarkLocation location,
            WatermarkOrientation orientation,
            string fontName,
            System.Drawing.Color color,
            WatermarkSize size
            );
    }
}
