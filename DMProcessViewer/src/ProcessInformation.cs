using System;
using System.ComponentModel;
using System.Diagnostics;

namespace DMProcessViewer
{
    /// <summary>
    /// One row of the process grid: a monitored process, its parent group and the data source it
    /// serves. Update refreshes the values from a newer poll entry of the same process.
    /// </summary>
    public class ProcessInformation : INotifyPropertyChanged
    {
        private TimeSpan _lastProcessorTime;
        private DateTime _lastSampleTime;

        public ProcessInformation(MainWindow.ProcessDataObject processData)
        {
            ProcessData = processData;
            Name = processData.Process.ProcessName;
            Id = processData.ProcessId;
            var parent = processData.ParentProcess ?? processData.Process;
            // The group header, for example "explorer (1234)"; a parent that has exited shows
            // only its id.
            string parentName;
            try
            {
                parentName = parent.ProcessName + " ";
            }
            catch (InvalidOperationException)
            {
                parentName = string.Empty;
            }
            ParentNameWithId = parentName + "(" + parent.Id + ")";
            _lastSampleTime = DateTime.Now;
            _lastProcessorTime = ProcessorTime(processData.Process);
            Update(processData);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public MainWindow.ProcessDataObject ProcessData { get; private set; }

        public string Identity => ProcessData.Identity;

        public string Name { get; private set; }

        public int Id { get; private set; }

        public string ParentNameWithId { get; private set; }

        public string DSType { get; private set; }

        public string DSName { get; private set; }

        public string DSInstance { get; private set; }

        public int WSforPID { get; private set; }

        /// <summary>
        /// Share of all processors used since the previous update, in percent (0 to 100).
        /// </summary>
        public double CPU { get; private set; }

        public void Update(MainWindow.ProcessDataObject processData)
        {
            DSType = processData.DataSourceType;
            DSName = processData.DataSourceName;
            DSInstance = processData.DataSourceInstanceName;
            WSforPID = processData.WorkspaceForProcId;

            TimeSpan processorTime = ProcessorTime(ProcessData.Process);
            DateTime now = DateTime.Now;
            double elapsed = (now - _lastSampleTime).TotalMilliseconds;
            if (elapsed > 0)
                CPU = Math.Round((processorTime - _lastProcessorTime).TotalMilliseconds / elapsed / Environment.ProcessorCount * 100, 1);
            _lastProcessorTime = processorTime;
            _lastSampleTime = now;

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
        }

        /// <summary>
        /// Processor time used so far; the last value when the process can no longer be read.
        /// </summary>
        private TimeSpan ProcessorTime(Process process)
        {
            try
            {
                process.Refresh();
                return process.TotalProcessorTime;
            }
            catch (Exception e) when (e is InvalidOperationException || e is System.ComponentModel.Win32Exception)
            {
                return _lastProcessorTime;
            }
        }
    }
}
