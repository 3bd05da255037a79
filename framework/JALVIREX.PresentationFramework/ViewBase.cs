using System;
using System.Windows;
using System.Windows.Controls;

namespace JALVIREX.PresentationFramework
{
    /// <summary>
    /// Base of the views: takes its view model and closes the window it is shown in when the view
    /// model asks to.
    /// </summary>
    public class ViewBase : UserControl, IView
    {
        private Window m_parentWindow;

        public void SetDataContext(object dataContext)
        {
            if (DataContext is ViewModelBase previous)
            {
                previous.ViewClose -= OnViewClose;
            }
            DataContext = dataContext;
            if (dataContext is ViewModelBase viewModel)
            {
                viewModel.ViewClose += OnViewClose;
            }
        }

        /// <summary>The window this view belongs to (else the window that holds it).</summary>
        public void SetParentWindow(Window parentWindow)
        {
            m_parentWindow = parentWindow;
        }

        private void OnViewClose(object sender, EventArgs e)
        {
            var window = m_parentWindow ?? Window.GetWindow(this);
            window?.Close();
        }
    }
}
