using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autodesk.PresentationCore.ComponentModel;
using JALVIREX.Client.SDK;
using JALVIREX.PresentationFramework;
using JALVIREX.Testing.TestPlugins.Core.Currency;
using JALVIREX.Testing.TestPlugins.Core.Data;

namespace JALVIREX.Testing.TestPlugins.Core.ViewModels
{
    /// <summary>
    /// Base of a plug-in's view model: the host, the API it calls, the file it shows, the cache
    /// state of the results, and the save commands over its rows.
    /// </summary>
    public abstract class FileServicesViewModelBase : ViewModelBase
    {
        private string m_fileName;
        private ResultsCacheDependency m_resultsCacheStatus;
        private bool m_isFileOperationProviderNotAvailable;
        private int m_viewItemsCount;

        protected FileServicesViewModelBase(IPluginHost host, IJalvirexApi jalvirexApi)
        {
            PluginHost = host;
            JalvirexApi = jalvirexApi;
            SaveAllItems = new RelayCommand(async p => await OnSaveAllItems(), p => GetDataSource().Count > 0);
            SaveAllEditedItems = new RelayCommand(async p => await OnSaveAllEditedItems(), p => GetDataSource().Count > 0);
            SaveAllSelectedItems = new RelayCommand(async p => await OnSaveAllSelectedItems(), p => GetDataSource().Any(x => x.IsSelected));
        }

        public IPluginHost PluginHost { get; private set; }

        public IJalvirexApi JalvirexApi { get; private set; }

        public string FileName
        {
            get => m_fileName;
            protected set => ChangeProperty(nameof(FileName), ref m_fileName, ref value);
        }

        public ResultsCacheDependency ResultsCacheStatus
        {
            get => m_resultsCacheStatus;
            set => ChangeProperty(nameof(ResultsCacheStatus), ref m_resultsCacheStatus, ref value);
        }

        /// <summary>True when no provider answered for the file.</summary>
        public bool IsFileOperationProviderNotAvailable
        {
            get => m_isFileOperationProviderNotAvailable;
            set => ChangeProperty(nameof(IsFileOperationProviderNotAvailable), ref m_isFileOperationProviderNotAvailable, ref value);
        }

        /// <summary>The number of rows shown.</summary>
        public int ViewItemsCount
        {
            get => m_viewItemsCount;
            private set => ChangeProperty(nameof(ViewItemsCount), ref m_viewItemsCount, ref value);
        }

        public ICommand SaveAllItems { get; private set; }

        public ICommand SaveAllEditedItems { get; private set; }

        public ICommand SaveAllSelectedItems { get; private set; }

        /// <summary>True when exactly one row is selected.</summary>
        protected bool IsSingleItemSelected => GetDataSource().Count(x => x.IsSelected) == 1;

        public void UpdateJalvirexApi(IJalvirexApi jalvirexApi)
        {
            JalvirexApi = jalvirexApi;
        }

        protected void UpdateViewItemsCount()
        {
            ViewItemsCount = GetDataSource().Count;
        }

        public virtual void ClearView()
        {
            FileName = null;
            IsFileOperationProviderNotAvailable = false;
            ResultsCacheStatus = ResultsCacheDependency.NotCachedState;
            UpdateView();
        }

        protected virtual ICollection<IPluginViewData> GetDataSource()
        {
            return new List<IPluginViewData>();
        }

        protected virtual Task OnSaveAllItems()
        {
            return Task.FromResult(0);
        }

        protected virtual Task OnSaveAllEditedItems()
        {
            return Task.FromResult(0);
        }

        protected virtual Task OnSaveAllSelectedItems()
        {
            return Task.FromResult(0);
        }

        protected virtual void UpdateView()
        {
            UpdateViewItemsCount();
        }
    }
}
