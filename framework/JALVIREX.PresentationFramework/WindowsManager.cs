using System;
using System.Windows;

namespace JALVIREX.PresentationFramework
{
    /// <summary>Knows the application's main window and its theme name.</summary>
    public sealed class WindowsManager
    {
        private static readonly Lazy<WindowsManager> _lazy = new Lazy<WindowsManager>(() => new WindowsManager());

        private WindowsManager()
        {
        }

        public static WindowsManager Instance => _lazy.Value;

        public Window AppMainWindow { get; private set; }

        public string AppDefaultThemeName { get; set; }

        public void Initialize(Window mainWindow)
        {
            AppMainWindow = mainWindow;
        }
    }
}
