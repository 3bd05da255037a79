/*
 * Holds a default and a thumbnail data template as settable properties on a WPF template selector.
 */
using System.Windows;
using System.Windows.Controls;

namespace JALVIREX.Testing.TestPlugins.FileProperties.Data
{
    class ValueCellTemplateSelector : DataTemplateSelector
    {
        public DataTemplate DefaultCellTemplate { get; set; }
        public DataTemplate ThumbNailCellTemplate { get; set; }
    } 
}
