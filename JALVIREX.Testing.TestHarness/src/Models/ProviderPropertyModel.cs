using Autodesk.PresentationCore.ComponentModel;
using JALVIREX.Service.Contracts;

namespace JALVIREX.Testing.TestHarness.Models
{
    /// <summary>
    /// One provider property as the harness shows and edits it: its id and name as the service
    /// knows them, and the value sent with each operation.
    /// </summary>
    public class ProviderPropertyModel : NotifyPropertyChangedAbstractBase
    {
        private string m_value;

        public ProviderPropertyModel(ProviderPropertyConfig config)
        {
            Id = config.Id;
            Name = config.Name;
            Description = config.Description;
            ReadOnly = config.ReadOnly;
            m_value = config.Value;
        }

        public byte[] Id { get; private set; }

        public string Name { get; private set; }

        public string Description { get; private set; }

        public bool ReadOnly { get; private set; }

        /// <summary>The names are the service's: a property's name cannot be edited.</summary>
        public bool CanEditName => false;

        public string Value
        {
            get => m_value;
            set => ChangeProperty(nameof(Value), ref m_value, ref value);
        }
    }
}
