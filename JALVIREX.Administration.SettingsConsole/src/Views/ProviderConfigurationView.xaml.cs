/*
 * Code-behind for the provider configuration grid. It lets DevExpress grids size without limit and
 * strips the grouping, column chooser, best-fit and filter editor entries from column header
 * menus. It also cancels tooltips on text boxes and DevExpress text editors unless their text is
 * wider than the control, measured with the control's own font settings.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace JALVIREX.Administration.SettingsConsole.Views
{
    /// <summary>
    /// Interaction logic for ProviderConfigurationView.xaml
    /// </summary>
    public partial class ProviderConfigurationView : UserControl
    {
        public ProviderConfigurationView()
        {
            InitializeComponent();
            // The property is set through the type name, so it is static and affects every
            // DevExpress grid in the process, not only this view.
            DataControlBase.AllowInfiniteGridSize = true;
        }

        #region GRID EVENTS

        private void TableView_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            // Only column header menus are trimmed; other grid menus keep all their items.
            if (e.MenuType != GridMenuType.Column)
                return;

            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemGroupColumn" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemGroupBox" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemColumnChooser" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "BestFit" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "BestFitColumns" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "FilterEditor" });
        }

        private bool IsTextTrimmed(Control control, string text)
        {
            //get typeface
            if (control == null)
                return false;

            Typeface typeface = new Typeface(control.FontFamily, control.FontStyle, control.FontWeight, control.FontStretch);

            //create a formatted text based on the font of the control
            FormattedText formattedText = new FormattedText(text, System.Threading.Thread.CurrentThread.CurrentCulture, control.FlowDirection, typeface, control.FontSize, control.Foreground);

            // Measured text width is compared with ActualWidth, e.g. text measuring 140 px in a
            // 120 px box counts as trimmed; padding and borders are not subtracted.
            return formattedText.Width > control.ActualWidth;
        }

        private void OnToolTipOpening(object sender, System.Windows.Controls.ToolTipEventArgs e)
        {
            var tb = sender as TextBox;
            // Setting Handled cancels the tooltip, so it opens only when the text does not fit.
            e.Handled = !IsTextTrimmed(tb, tb.Text);
        }

        private void OnTextEditToolTipOpening(object sender, System.Windows.Controls.ToolTipEventArgs e)
        {
            var tb = sender as TextEditBase;
            // Same rule for DevExpress editors, which derive from Control, so IsTextTrimmed
            // accepts them.
            e.Handled = !IsTextTrimmed(tb, tb.Text);
        }

        #endregion
    }
}
