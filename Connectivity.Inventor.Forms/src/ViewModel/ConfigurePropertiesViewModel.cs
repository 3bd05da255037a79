using System;

namespace Connectivity.Inventor.Forms.ViewModel
{
    /// <summary>The view model of the configure-properties dialog; the dialog disposes it when it unloads.</summary>
    public class ConfigurePropertiesViewModel : IDisposable
    {
        public void Dispose()
        {
        }
    }
}
