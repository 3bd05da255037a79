/*
 * Hosts the references-tree view and passes file loading, cancellation, unloading and API changes
 * on to its view model. Each SetFileAsync makes a new cancellation token with a fresh GUID id and
 * keeps it, so CancelOperation targets the most recent load. Before any SetFileAsync the token is
 * null and CancelOperation does nothing.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Controls;
using JALVIREX.Client.SDK;
using JALVIREX.Service.Contracts;
using JALVIREX.Testing.TestPlugins.Core;
using JALVIREX.Testing.TestPlugins.Core.Currency;
using JALVIREX.Testing.TestPlugins.ReferencesTree.ViewModels;
using JALVIREX.Testing.TestPlugins.ReferencesTree.Views;

namespace JALVIREX.Testing.TestPlugins.ReferencesTree
{
    /// <summary>
    /// The references-tree plug-in of the harness: the whole reference tree of a file (all levels),
    /// which the user can cancel while it loads.
    /// </summary>
    public class ReferencesTreePlugin : IFileOperationProviderTestPlugin
    {
        private readonly FileReferencesView m_view;
        private readonly FileReferencesViewModel m_viewModel;
        private OperationCancellationToken m_cancellationToken;

        public ReferencesTreePlugin(IPluginHost host, IJalvirexApi jalvirexApi)
        {
            m_viewModel = new FileReferencesViewModel(host, jalvirexApi);
            m_view = new FileReferencesView();
            // The view binds to this view model, which holds all loaded data; the plug-in itself
            // keeps only the file name and the token.
            m_view.DataContext = m_viewModel;
        }

        public string CurrentSetFileName { get; private set; }

        public bool UseWcfService { get; set; }

        public UserControl Control => m_view;

        public bool SupportCancel => true;

        public async Task<SetFileResult> SetFileAsync(string fileName)
        {
            CurrentSetFileName = fileName;
            // The new token replaces the previous one, so an earlier load can no longer be
            // cancelled through this plug-in.
            m_cancellationToken = new OperationCancellationToken { Id = Guid.NewGuid().ToString() };
            return await m_viewModel.SetFileAsync(fileName, m_cancellationToken);
        }

        public void Unload()
        {
            CurrentSetFileName = string.Empty;
            m_viewModel.ClearCurrentFileData();
        }

        /// <summary>Cancels the running load (if any).</summary>
        public void CancelOperation()
        {
            if (m_cancellationToken != null)
            {
                m_viewModel.CancelOperation(m_cancellationToken);
            }
        }

        public void UpdateJalvirexApi(IJalvirexApi jalvirexApi)
        {
            m_viewModel.UpdateJalvirexApi(jalvirexApi);
        }
    }
}
