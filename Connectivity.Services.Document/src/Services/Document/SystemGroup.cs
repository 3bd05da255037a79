using System.ComponentModel;

namespace Connectivity.Services.Document
{
    /// <summary>
    /// A group of file providers; the system-defined group holds the providers the system knows.
    /// </summary>
    public class SystemGroup
    {
        public SystemGroup()
        {
            Providers = new BindingList<ICommonProvider>();
        }

        public BindingList<ICommonProvider> Providers { get; set; }
    }
}
