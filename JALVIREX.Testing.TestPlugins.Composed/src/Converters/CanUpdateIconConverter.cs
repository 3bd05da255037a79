using JALVIREX.PresentationFramework.Utils;
using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace JALVIREX.Testing.TestPlugins.Composed.Converters
{
  /// <summary>
  /// This class is a converter of the can update icon
  /// </summary>
  [ValueConversion(typeof(bool), typeof(BitmapImage))]
  public class CanUpdateIconConverter : IValueConverter
  {
    #region Methods
    /// <summary>
    ///  Convert from bool to icon
    /// </summary>
    /// <param name="value">The value produced by the binding source.</param>
    /// <param name="targetType">The type of the binding target property.</param>
    /// <param name="parameter">The converter parameter to use.</param>
    /// <param name="culture">The culture to use in the converter.</param>
    /// <returns>
    /// A converted value. If the method returns null, the valid null value is used.
    /// </returns>
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      bool canUpdate = false;

      // The value is matched through its string form, so both a boxed bool and the text "True" or
      // "False" are accepted. The parse ignores case.
      if(value != null && bool.TryParse(value.ToString(), out canUpdate) == true)
      {
        if (canUpdate)
        {
          return ImageManager.EditIcon;
        }
        else
        {
          return ImageManager.NoEditIcon;
        }
      }
      else
      {
        // A null value or one that does not parse gives no icon rather than a default one.
        return null;
      }
    }

    /// <summary>
    /// Convert back
    /// </summary>
    /// <param name="value">The value that is produced by the binding target.</param>
    /// <param name="targetType">The type to convert to.</param>
    /// <param name="parameter">The converter parameter to use.</param>
    /// <param name="culture">The culture to use in the converter.</param>
    /// <returns>
    /// A converted value. If the method returns null, the valid null value is used.
    /// </returns>
    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // The converter is one way only. Converting back from an icon to a bool is never expected by
      // the binding.
      throw new NotImplementedException();
    }
    #endregion
  }
}
