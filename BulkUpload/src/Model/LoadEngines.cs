using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using Autodesk.Connectivity.WebServices;

namespace BulkUpload.Model
{
    /// <summary>
    /// The chain of load engines (Inventor, the drawing engine when it is available, the default
    /// engine last). Each file is offered to every engine; the engines that accepted a file scan,
    /// redirect and validate it.
    /// </summary>
    public class LoadEngines
    {
        private static readonly LoadEngines s_instance = new LoadEngines();
        private readonly List<LoadEngine> m_engines = new List<LoadEngine>();
        private ManualResetEvent m_pauseLock;
        private bool m_cancelSignal;

        public static LoadEngines Instance
        {
            get { return s_instance; }
        }

        public event EventHandler<LoadEnginesProgressChangedEventArgs> ProgressChanged;

        /// <summary>
        /// Handed on to every engine, so a paused command blocks them all.
        /// </summary>
        public ManualResetEvent PauseLock
        {
            set
            {
                m_pauseLock = value;
                foreach (LoadEngine engine in m_engines)
                    engine.PauseLock = value;
            }
        }

        public bool CancelSignal
        {
            get { return m_cancelSignal; }
            set
            {
                m_cancelSignal = value;
                foreach (LoadEngine engine in m_engines)
                    engine.CancelSignal = value;
            }
        }

        public void ClearEngines()
        {
            foreach (LoadEngine engine in m_engines)
                engine.Release();
            m_engines.Clear();
        }

        public void AddEngine(LoadEngine engine)
        {
            engine.PauseLock = m_pauseLock;
            engine.CancelSignal = m_cancelSignal;
            m_engines.Add(engine);
        }

        private static DataCenter DataCenter
        {
            get { return BApp.BApplication.Instance.DataCenter; }
        }

        private IEnumerable<LoadEngine> EnginesOf(SourceFile file)
        {
            List<Type> types = DataCenter.GetLoadEngineTypes(file);
            foreach (LoadEngine engine in m_engines.ToArray())
            {
                if (types.Contains(engine.GetType()))
                    yield return engine;
            }
        }

        /// <summary>
        /// Offers the file to the engines in order; each engine that takes it records itself
        /// against the file.
        /// </summary>
        public void Accept(SourceFile file)
        {
            foreach (LoadEngine engine in m_engines)
                engine.AcceptFile(file);
        }

        public void Scan(List<SourceFile> files)
        {
            foreach (LoadEngine engine in m_engines)
                engine.PreScan();
            foreach (SourceFile file in files.ToArray())
            {
                if (m_cancelSignal)
                    break;
                if (m_pauseLock != null)
                    m_pauseLock.WaitOne();
                FileScan(file);
            }
            foreach (LoadEngine engine in m_engines)
                engine.PostScan();
        }

        /// <summary>
        /// Scans one file with its engines, once: a file already processed is skipped.
        /// </summary>
        public void FileScan(SourceFile file)
        {
            if (file.IsScanned)
                return;
            foreach (LoadEngine engine in EnginesOf(file))
            {
                if (m_cancelSignal)
                    return;
                engine.Scan(file);
            }
            file.IsScanned = true;
            ReportProgress(file);
        }

        /// <summary>
        /// Marks a file as taken into the scan before its engine reads its references, so a
        /// reference that leads back to it is not scanned again.
        /// </summary>
        /// <summary>
        /// Puts the engines back to a state a new step can run in after the copy or redirect was
        /// stopped: the stop signal is cleared.
        /// </summary>
        public static void RecoverFileState()
        {
            Instance.CancelSignal = false;
        }

        public static void InitCADFileToScan(SourceFile file)
        {
            file.IsScanned = true;
        }

        /// <summary>
        /// Redirects the references of the copied files; true when an engine failed.
        /// </summary>
        public bool Redirect(ICollection<SourceFile> files)
        {
            bool failed = false;
            foreach (LoadEngine engine in m_engines)
                engine.PreRedirect();
            foreach (SourceFile file in files)
            {
                if (m_cancelSignal)
                    return true;
                foreach (LoadEngine engine in EnginesOf(file))
                {
                    try
                    {
                        engine.Redirect(file);
                    }
                    catch (Exception ex)
                    {
                        BApp.BApplication.Instance.LogFile.Log("Redirect " + file.FullPath, ex);
                        failed = true;
                    }
                }
            }
            foreach (LoadEngine engine in m_engines)
                engine.PostRedirect();
            return failed;
        }

        public List<ValidationIssue> Validate(ICollection<SourceFile> files)
        {
            List<ValidationIssue> issues = new List<ValidationIssue>();
            foreach (LoadEngine engine in m_engines)
                engine.PreValidate();
            foreach (SourceFile file in files)
            {
                if (m_cancelSignal)
                    break;
                foreach (LoadEngine engine in EnginesOf(file))
                    engine.Validate(file, ref issues);
            }
            foreach (LoadEngine engine in m_engines)
                engine.PostValidate();
            return issues;
        }

        /// <summary>
        /// The first bill of materials an engine of the file gives; null when none has one.
        /// </summary>
        public BOM GetBOM(SourceFile file)
        {
            foreach (LoadEngine engine in EnginesOf(file))
            {
                BOM bom = engine.GetBOM(file);
                if (bom != null)
                    return bom;
            }
            return null;
        }

        public void ReportProgress(SourceFile file)
        {
            EventHandler<LoadEnginesProgressChangedEventArgs> handler = ProgressChanged;
            if (handler != null)
                handler(this, new LoadEnginesProgressChangedEventArgs(file, 0, null));
        }
    }
}
