/*
 * Hosts a test plug-in that shows a WPF user control for composed references and passes file
 * operations on to its view model. The constructor builds the view model from the host and API,
 * creates the view and binds it as the view's DataContext. SetFileAsync records the file name and
 * then hands loading to the view model, while Unload clears both the name and the view.
 * UpdateJalvirexApi forwards a replacement API, and cancellation is not supported.
 */
using JALVIREX.Client.SDK;
using JALVIREX.Testing.TestPlugins.Composed.ViewModels;
using JALVIREX.Testing.TestPlugins.Composed.Views;
using JALVIREX.Testing.TestPlugins.Core;
using JALVIREX.Testing.TestPlugins.Core.Currency;
using System;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace JALVIREX.Testing.TestPlugins.Composed
{
    public class ComposedReferencePlugin : IFileOperationProviderTestPlugin
    {
        public string CurrentSetFileName { get; private set; }
        public bool UseWcfService { get; set; }

        public UserControl Control { get { return m_ComposedReferencesView; } }

        public ComposedReferencePlugin(IPluginHost host, IJalvirexApi jalvirexApi)
        {
            m_ComposedReferencesViewModel = new ComposedReferencesViewModel(host, jalvirexApi);
            m_ComposedReferencesView = new ComposedReferencesView();
            // One view and view model pair lives as long as the plug-in; UpdateJalvirexApi swaps the
            // API without rebuilding them.
            m_ComposedReferencesView.DataContext = m_ComposedReferencesViewModel;
        }

        public async Task<SetFileResult> SetFileAsync(string fileName)
        {
            // The name is stored before the await, so it is kept even if loading throws or has not
            // finished yet.
            CurrentSetFileName = fileName;
            return await m_ComposedReferencesViewModel.SetFileAsync(fileName);
        }

        public void Unload()
        {
            // Reset to an empty string, not null, after the view is unloaded.
            CurrentSetFileName = String.Empty;
            m_ComposedReferencesViewModel.ClearView();
        }

        public bool SupportCancel { get { return false; } }

        /// <summary>
        /// SupportCancel is false, so callers should not reach this; any call throws.
        /// </summary>
        public void CancelOperation()
        {
            throw new InvalidOperationException("Cancellation operation not supported by plug-in");
        }

        public void UpdateJalvirexApi(IJalvirexApi jalvirexApi)
        {
            m_ComposedReferencesViewModel.UpdateJalvirexApi(jalvirexApi);
        }

        #region Private Members

        private ComposedReferencesView m_ComposedReferencesView;
        private ComposedReferencesViewModel m_ComposedReferencesViewModel;
        #endregion
    }
}
