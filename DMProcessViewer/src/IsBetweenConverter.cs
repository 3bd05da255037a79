/*
 * Tells a WPF binding whether a numeric value lies in an inclusive range taken from the converter
 * parameter. The names "YellowCPURange" and "RedCPURange", matched ignoring case, read the first
 * two entries of MainWindow's static lists as min and max. Any other parameter is read as a
 * "min,max" string.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace DMProcessViewer
{
    public class IsBetweenConverter : IValueConverter
    {
        /// <summary>
        /// The converter keeps no state, so this one instance can serve every binding.
        /// </summary>
        public static readonly IValueConverter Instance = new IsBetweenConverter();

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double rangeMin = -1;
            double rangeMax = -1;

            if (parameter.ToString().Equals("YellowCPURange", StringComparison.OrdinalIgnoreCase))
            {
                rangeMin = MainWindow.YellowCPURange[0];
                rangeMax = MainWindow.YellowCPURange[1];
            }
            else if (parameter.ToString().Equals("RedCPURange", StringComparison.OrdinalIgnoreCase))
            {
                rangeMin = MainWindow.RedCPURange[0];
                rangeMax = MainWindow.RedCPURange[1];
            }
            else
            {
                // For example, "20,40" gives min 20 and max 40, so a value of 40 converts to true.
                var range = parameter.ToString().Split(',');
                rangeMin = System.Convert.ToDouble(range[0]);
                rangeMax = System.Convert.ToDouble(range[1]);
            }

            double dValue = System.Convert.ToDouble(value);

            bool b = dValue >= rangeMin && dValue <= rangeMax;
            if (b)
            {
                System.Diagnostics.Trace.WriteLine("");
            }
            return b;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }
    }
}
