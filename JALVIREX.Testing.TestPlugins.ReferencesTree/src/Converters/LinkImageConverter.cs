/*
 * Picks the link icon for a tree row from a status value in a one-way WPF converter. The value's
 * string form is parsed as a StatusEnum. The two repeated statuses map to ImageManager's cyclic or
 * share images. Any other status, null or unparseable input gets a gray arrow loaded from a pack
 * URI.
 */
using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.Windows;
using JALVIREX.Testing.TestPlugins.Core.Data;
using JALVIREX.PresentationFramework.Utils;

namespace JALVIREX.Testing.TestPlugins.ReferencesTree.Converters
{
    public class LinkImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            StatusEnum status = StatusEnum.Ok;
            // TryParse accepts either the enum name or a numeric string. When it fails, the switch
            // is skipped and the default arrow is returned.
            if (value != null && Enum.TryParse(value.ToString(), out status))
            {
                switch (status)
                {
                    case StatusEnum.RepeatedFound:
                        return ImageManager.Cyclic;
                    case StatusEnum.RepeatedNotFound:
                        return ImageManager.Share;
                }
            }
            // A new BitmapImage is built on every call that reaches the default case.
            return new BitmapImage(new Uri("pack://application:,,,/JALVIREX.PresentationFramework;component/Images/ArrowGray.png", UriKind.RelativeOrAbsolute));
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only source-to-target conversion is supported, so converting back throws.
            throw new NotImplementedException();
        }
    }
}
