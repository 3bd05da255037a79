using System.Windows;
using System.Windows.Input;

namespace Autodesk.DataManagement.Addin.UI
{
    /// <summary>Gives a WPF dialog the add-ins' common dialog behaviour: it opens without a taskbar entry and Escape closes it.</summary>
    public class CommonDialogBehaviorsAdaptor
    {
        private readonly Window m_window;

        public CommonDialogBehaviorsAdaptor(Window window)
        {
            m_window = window;
            m_window.ShowInTaskbar = false;
            m_window.KeyDown += OnKeyDown;
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                m_window.Close();
            }
        }
    }
}
