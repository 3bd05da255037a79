using System;
using Autodesk.PresentationCore.ComponentModel;
using JALVIREX.PresentationFramework.Services;

namespace JALVIREX.PresentationFramework.ComponentModel
{
    /// <summary>
    /// Base of bindable model objects: property change notification and error display.
    /// </summary>
    public abstract class ModelBase : NotifyPropertyChangedAbstractBase
    {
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
