/*
 * Copies a provider property's id, name, value and name-editability into properties a dialog binds
 * to. It offers an OK command that only closes the view, so edited Name and Value stay on this
 * view model and are not written back to the model.
 */
using Autodesk.PresentationCore.ComponentModel;
using JALVIREX.PresentationFramework;
using JALVIREX.Testing.TestHarness.Models;
using System;

namespace JALVIREX.Testing.TestHarness.ViewModels
{
    internal class AddEditPropertyViewModel : ViewModelBase
    {
        public RelayCommand OkEditProviderProperty { get; set; }

        public byte[] Id { get; private set; }
        public String Name { get; set; }
        public String Value { get; set; }
        public bool IsNameEditable { get; private set; }
        
        public AddEditPropertyViewModel(ProviderPropertyModel providerProperty, bool isEditMode)
        {
            this.OkEditProviderProperty = new RelayCommand(OnOkEditProviderProperty);
            Id = providerProperty.Id;
            Name = providerProperty.Name;
            Value = providerProperty.Value;
            IsNameEditable = providerProperty.CanEditName;
        }

        private void OnOkEditProviderProperty(object param)
        {
            try
            {
                this.CloseView();
            }
            catch (Exception e)
            {
                Logger.JalvirexRollingLog.Instance.LogError(e.ToString());
                // The exception is logged first, so the log keeps it whatever HandleException
                // does.
                HandleException(e);
            }
        }
    }
}
