// Stand-in for the third-party WPF control suite's theme manager (DevExpress.Xpf.Core): remembers the theme name of an element.
using System.Windows;

namespace DevExpress.Xpf.Core
{
    public static class ThemeManager
    {
        public static readonly DependencyProperty ThemeNameProperty =
            DependencyProperty.RegisterAttached("ThemeName", typeof(string), typeof(ThemeManager), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public static void SetThemeName(DependencyObject element, string value) => element.SetValue(ThemeNameProperty, value);

        public static string GetThemeName(DependencyObject element) => (string)element.GetValue(ThemeNameProperty);
    }
}
