using System.Windows;

namespace JALVIREX.PresentationFramework.Services
{
    /// <summary>Shows a view with its view model in a modal window.</summary>
    public static class DialogService
    {
        public static bool? ShowDialog(IView view, ViewModelBase viewModel, DialogSettings settings)
        {
            settings = settings ?? DialogSettings.DefaultModal;
            var window = new Window
            {
                Content = view,
                Title = settings.Title ?? string.Empty,
                SizeToContent = settings.SizeToContent,
                ResizeMode = settings.ResizeMode,
                WindowStartupLocation = settings.WindowStartupLocation,
                ShowInTaskbar = settings.ShowInTaskbar,
                Owner = settings.Owner ?? WindowsManager.Instance.AppMainWindow,
            };
            if (settings.Icon != null)
            {
                window.Icon = settings.Icon;
            }
            if (!double.IsNaN(settings.Width))
            {
                window.Width = settings.Width;
            }
            if (view is ViewBase viewBase)
            {
                viewBase.SetParentWindow(window);
            }
            view.SetDataContext(viewModel);
            return window.ShowDialog();
        }
    }
}
