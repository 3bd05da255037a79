// Stand-in for the third-party WPF tree list view (Ricciolo.Controls.TreeListView): its styles
// are in Themes/Generic.xaml (where WPF looks for them) of this assembly.
using System.Windows;

[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
