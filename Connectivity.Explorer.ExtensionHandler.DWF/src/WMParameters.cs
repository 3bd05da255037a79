using System.Runtime.InteropServices;

namespace Connectivity.Explorer.ExtensionHandler.DWF
{
    /// <summary> Where and how large a watermark or stamp is drawn on a sheet. </summary>
    public static class DWFWatermark
    {
        public enum Location { CenterOfPage, OrientationClockWise, OrientationCounterclockWise }

        public enum Size { Size1, Size2, Size3 }
    }

    /// <summary>
    /// The watermark or stamp handed to the native watermark step (DoWatermarkOrStamp) inside
    /// DWFSettingsFile: text, colour, font, position and size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct WMParameters
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string m_waterMarkText;
        public byte m_colorAlpha;
        public byte m_colorRed;
        public byte m_colorGreen;
        public byte m_colorBlue;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string m_fontName;
        public DWFWatermark.Location m_position;
        public DWFWatermark.Size m_size;
    }
}
