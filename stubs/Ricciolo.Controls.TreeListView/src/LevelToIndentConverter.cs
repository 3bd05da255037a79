// Stand-in for Ricciolo.Controls.TreeListView.LevelToIndentConverter of the third-party WPF tree
// list view: turns a row's Level into the left margin of its first cell (16 per level).
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Ricciolo.Controls.TreeListView
{
    public class LevelToIndentConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return new Thickness((int)value * 16, 0, 0, 0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
