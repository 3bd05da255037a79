using System.Threading.Tasks;
using System.Windows.Controls;
using JALVIREX.Client.SDK;
using JALVIREX.Testing.TestPlugins.Core.Currency;

namespace JALVIREX.Testing.TestPlugins.Core
{
    /// <summary>
    /// A test plug-in of the harness: shows its control, runs its operation on the file set by the
    /// host, and works on the API (service or direct) the host gives it. A plug-in class has a
    /// constructor (IPluginHost, IJalvirexApi).
    /// </summary>
    public interface IFileOperationProviderTestPlugin
    {
        string CurrentSetFileName { get; }

        bool UseWcfService { get; set; }

        UserControl Control { get; }

        bool SupportCancel { get; }

        Task<SetFileResult> SetFileAsync(string fileName);

        void Unload();

        void CancelOperation();

        void UpdateJalvirexApi(IJalvirexApi jalvirexApi);
    }
}
