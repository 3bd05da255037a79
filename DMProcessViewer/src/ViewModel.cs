using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Threading;

namespace DMProcessViewer
{
    /// <summary>
    /// Holds the rows of the process grid. A batch from the polling thread is applied on the UI
    /// thread: New and Update entries add or refresh the row of their process, Delete entries
    /// remove it. IdleProcessing is raised once a batch is applied.
    /// </summary>
    public class ViewModel : IDisposable
    {
        private readonly Dispatcher _dispatcher;
        private readonly CollectionViewSource _cvs;
        private bool _disposed;

        public ViewModel(Dispatcher dispatcher, CollectionViewSource cvs)
        {
            _dispatcher = dispatcher;
            _cvs = cvs;
            ProcessCollection = new ObservableCollection<ProcessInformation>();
        }

        public event EventHandler IdleProcessing;

        public ObservableCollection<ProcessInformation> ProcessCollection { get; private set; }

        /// <summary>
        /// Called on the polling thread; returns at once and applies the batch on the UI thread.
        /// </summary>
        public void UpdateProcessInformationCollection(List<MainWindow.ProcessDataObject> list)
        {
            _dispatcher.BeginInvoke(new Action(() =>
            {
                if (_disposed)
                    return;
                Apply(list);
                // Values of existing rows changed, so sorting and grouping are made again.
                if (_cvs.View != null)
                    _cvs.View.Refresh();
                IdleProcessing?.Invoke(this, EventArgs.Empty);
            }));
        }

        private void Apply(List<MainWindow.ProcessDataObject> list)
        {
            foreach (var data in list)
            {
                var row = ProcessCollection.FirstOrDefault(pi => pi.Identity == data.Identity);
                if (data.Action == ActionType.Delete)
                {
                    if (row != null)
                        ProcessCollection.Remove(row);
                }
                else if (row != null)
                {
                    row.Update(data);
                }
                else if (data.Process != null)
                {
                    ProcessCollection.Add(new ProcessInformation(data));
                }
            }
        }

        public void Dispose()
        {
            _disposed = true;
        }
    }
}
