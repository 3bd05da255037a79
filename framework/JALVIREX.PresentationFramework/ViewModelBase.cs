using System;
using Autodesk.PresentationCore.ComponentModel;
using JALVIREX.PresentationFramework.Services;

namespace JALVIREX.PresentationFramework
{
    /// <summary>
    /// Base of the view models: property change notification, error display and a request to
    /// close the view that shows it.
    /// </summary>
    public abstract class ViewModelBase : NotifyPropertyChangedAbstractBase
    {
        /// <summary>Raised by <see cref="CloseView"/>; the view's window closes on it.</summary>
        public event EventHandler ViewClose;

        private bool m_isBusy;

        /// <summary>True while the view model loads (the view shows its progress indicator).</summary>
        public bool IsBusy
        {
            get => m_isBusy;
            private set => ChangeProperty(nameof(IsBusy), ref m_isBusy, ref value);
        }

        protected void ShowProgressIndicator()
        {
            IsBusy = true;
        }

        protected void HideProgressIndicator()
        {
            IsBusy = false;
        }

        protected void CloseView()
        {
            ViewClose?.Invoke(this, EventArgs.Empty);
        }

        protected void HandleException(Exception exception)
        {
            MessageBoxService.ShowError(exception);
        }

        protected void HandleException(string message)
        {
            MessageBoxService.ShowError(message);
        }
    }
}
