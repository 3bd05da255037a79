using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JALVIREX.Client.SDK;
using JALVIREX.PresentationFramework;
using JALVIREX.PresentationFramework.Services;
using JALVIREX.Service.Contracts;
using JALVIREX.Testing.TestHarness.Models;

namespace JALVIREX.Testing.TestHarness.ViewModels
{
    /// <summary>
    /// The provider properties sent with each operation (read from and saved to the service), and
    /// the result properties the last operation gave back.
    /// </summary>
    public class FileOperationPropertiesViewModel : ViewModelBase
    {
        private readonly IJalvirexApi m_jalvirexApi;
        private ObservableCollection<ProviderPropertyModel> m_properties = new ObservableCollection<ProviderPropertyModel>();
        private ObservableCollection<ProviderPropertyResult> m_outputProperties = new ObservableCollection<ProviderPropertyResult>();

        public FileOperationPropertiesViewModel(IJalvirexApi jalvirexApi)
        {
            m_jalvirexApi = jalvirexApi;
        }

        public ObservableCollection<ProviderPropertyModel> Properties
        {
            get => m_properties;
            private set => ChangeProperty(nameof(Properties), ref m_properties, ref value);
        }

        public ObservableCollection<ProviderPropertyResult> OutputProperties
        {
            get => m_outputProperties;
            private set => ChangeProperty(nameof(OutputProperties), ref m_outputProperties, ref value);
        }

        /// <summary>Reads the provider properties from the service.</summary>
        public void LoadProperties()
        {
            Properties = new ObservableCollection<ProviderPropertyModel>(m_jalvirexApi.ConfigurationApi.GetAllProviderProperties().Select(p => new ProviderPropertyModel(p)));
        }

        /// <summary>The property values by name, as the operations send them.</summary>
        public IDictionary<string, string> GetPropertyValues()
        {
            var values = new Dictionary<string, string>();
            foreach (var property in Properties)
            {
                values[property.Name] = property.Value;
            }
            return values;
        }

        public void SetOutputProperties(IDictionary<string, ProviderPropertyResult> resultProperties)
        {
            OutputProperties = new ObservableCollection<ProviderPropertyResult>(resultProperties?.Values ?? Enumerable.Empty<ProviderPropertyResult>());
        }

        /// <summary>Saves a new value of the property to the service; the shown value follows when the service takes it.</summary>
        public bool SaveProviderProperty(ProviderPropertyModel model, string value)
        {
            if (!m_jalvirexApi.ConfigurationApi.UpdateProviderPropertyValue(model.Id, value))
            {
                return false;
            }
            model.Value = value;
            return true;
        }

        /// <summary>Edits the property in the add/edit dialog and saves the value given there.</summary>
        public void ShowEditProviderPropertyDialog(ProviderPropertyModel model)
        {
            var viewModel = new AddEditPropertyViewModel(model, true);
            var accepted = false;
            viewModel.ViewClose += (s, e) => accepted = true;
            var settings = DialogSettings.DefaultModal;
            settings.Title = "Edit Provider Property";
            DialogService.ShowDialog(ViewFactory.GetView("JALVIREX.Testing.TestHarness.Views.AddEditPropertyView"), viewModel, settings);
            if (accepted && !SaveProviderProperty(model, viewModel.Value))
            {
                MessageBoxService.ShowError("The service did not take the value of " + model.Name + ".");
            }
        }
    }
}
