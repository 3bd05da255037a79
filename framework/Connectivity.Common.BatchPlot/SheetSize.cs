using System.Globalization;

namespace Connectivity.Common.BatchPlot
{
    /// <summary> A sheet's width and height as shown to the user, e.g. "8.50 x 11.00 Inches" or "210.0 x 297.0 MM". </summary>
    public class SheetSize
    {
        private readonly double m_width;
        private readonly double m_height;
        private readonly NumberFormatInfo m_format;

        public SheetSize(double width, double height, bool isInch, NumberFormatInfo format)
        {
            m_width = width;
            m_height = height;
            IsInch = isInch;
            m_format = format ?? NumberFormatInfo.CurrentInfo;
        }

        public bool IsInch { get; set; }

        public override string ToString()
        {
            string pattern = IsInch ? "{0:F2} x {1:F2} Inches" : "{0:F1} x {1:F1} MM";
            return string.Format(m_format, pattern, m_width, m_height);
        }
    }
}
