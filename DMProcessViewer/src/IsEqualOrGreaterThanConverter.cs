/*
 * A WPF value converter that yields true when the bound number is at least the converter
 * parameter. It supports one-way bindings only.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace DMProcessViewer
{
    public class IsEqualOrGreaterThanConverter : IValueConverter
    {
      public static readonly IValueConverter Instance = new IsEqualOrGreaterThanConverter();

      public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
      {
         double dValue = System.Convert.ToDouble(value);
         double dParam = System.Convert.ToDouble(parameter);

         return dValue >= dParam;
      }

      public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
      {
         // One-way binding only.
         throw new System.NotSupportedException();
      }
    }
}
