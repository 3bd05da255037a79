/*
 * Receives messages from a MessageReceptionService and spreads them over message data models, one
 * per tab, each filtering through its MessagesDataModelContext. A lazily created singleton holds
 * the service, maps from process, from process name and machine, and from defined tab to their
 * models, and a set of all models. An incoming message may first create an automatic tab for a new
 * process and defined-tab models for its process name; it is then offered to every model.
 * Listeners learn of new and removed models through two events. Tab settings are read once by
 * LoadPredefinedTabs and LoadAutoTabCfgs and only affect messages that arrive after those calls.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows;
using DataManagement.Common.Messaging.Utils;
using System.Configuration;
using System.ComponentModel;
using System.Threading;

namespace DataManagement.Common.Messaging.Viewer
{
    internal class MessagesDataModelMgr
    {
        public delegate void MessagesDataModelAddedEventHandler(MessagesDataModel dataModel);
        public delegate void MessagesDataModelDeletedEventHandler(MessagesDataModel dataModel);

        public event MessagesDataModelAddedEventHandler MessagesDataModelAdded;
        public event MessagesDataModelDeletedEventHandler MessagesDataModelDeleted;

        /// <summary>
        /// Automatic and file tabs keyed by the exact process they were created for.
        /// </summary>
        ConcurrentDictionary<ProcessInfo, MessagesDataModel> ProcessInfoToDataModelDictionary { get; set; }
        /// <summary>
        /// The same models keyed by name, machine and file name. This lets one tab serve every
        /// process with that name and machine when SameTabForProcessNameAndMachine is on.
        /// </summary>
        ConcurrentDictionary<ProcessNameAndMachine, MessagesDataModel> ProcessNameAndMachToDataModelDictionary { get; set; }
        /// <summary>
        /// Process name, ignoring case, mapped to the template contexts of every defined tab that
        /// lists it. One template is shared under each of its tab's process names.
        /// </summary>
        ConcurrentDictionary<string, List<MessagesDataModelContext>> DefinedTabProcNameToMessagesDataModelContext = new ConcurrentDictionary<string, List<MessagesDataModelContext>>(StringComparer.InvariantCultureIgnoreCase);
        /// <summary>
        /// Category filters for automatic tabs, keyed by process name ignoring case.
        /// </summary>
        ConcurrentDictionary<string, List<string>> AutoTabProcNameToCatsFilters = new ConcurrentDictionary<string, List<string>>(StringComparer.InvariantCultureIgnoreCase);

        /// <summary>
        /// Used as a concurrent set of every live model; the bool value carries no meaning.
        /// </summary>
        ConcurrentDictionary<MessagesDataModel, bool> AllDataModels = new ConcurrentDictionary<MessagesDataModel, bool>();
        /// <summary>
        /// Defined-tab models keyed by tab name, process guid and machine.
        /// </summary>
        ConcurrentDictionary<DefinedTabDataModelContext, MessagesDataModel> DefinedTabToDataModelDictionary = new ConcurrentDictionary<DefinedTabDataModelContext,MessagesDataModel>();
        private static MessagesDataModelMgr m_instance;

        private MessagesDataModelMgr() 
        {
            this.ProcessInfoToDataModelDictionary = new ConcurrentDictionary<ProcessInfo, MessagesDataModel>();
            this.ProcessNameAndMachToDataModelDictionary = new ConcurrentDictionary<ProcessNameAndMachine, MessagesDataModel>();
        }

        MessageReceptionService m_messagingService;
        private static bool AutoTabsForNewProcesses { get; set; }
        private static bool SameTabForProcessNameAndMachine { get; set; }

        public static bool IsInitialized()
        {
            return m_instance != null;
        }
        bool m_LoadPredefinedTabsLoaded = false;
        bool m_LoadAutoTabCfgsLoaded = false;
        public string MessageReceptionServiceUri_Local { get;  internal set; }
        public string MessageReceptionServiceUri_Remote { get;  internal set; }

        /// <summary>
        /// Creates the singleton on first call from the App's port, local-only flag and
        /// communication key. If the service reports an error, the field is cleared and the
        /// exception rethrown, so a later call tries again.
        /// </summary>
        public static MessagesDataModelMgr Instance()
        {
            if (m_instance == null)
            {
                m_instance = new MessagesDataModelMgr();
                int port = ((App)Application.Current).Port;
                bool localOnly = ((App)Application.Current).LocalOnly;
                string commKey = ((App)Application.Current).CommunicationKey;

                Exception ex = null;
                m_instance.m_messagingService = MessageReceptionService.CreateService(localOnly, port, commKey, out ex);
                if (ex != null)
                {
                    m_instance = null;
                    throw ex;
                }
                m_instance.MessageReceptionServiceUri_Local = m_instance.m_messagingService.Uri_Local;
                m_instance.MessageReceptionServiceUri_Remote = m_instance.m_messagingService.Uri_Remote;
                
                // The handlers are static and reach the manager through Instance().
                m_instance.m_messagingService.OnMessage += new MessageReceptionService.MessageEventHandler(m_messagingService_OnMessage); // make sure singleton
                MessagesDataModel.StaticFileLoadEnd += MessagesDataModel_StaticFileLoadEnd;
                AutoTabsForNewProcesses = ((App)Application.Current).AutoTabsForNewProcesses;
                SameTabForProcessNameAndMachine = ((App)Application.Current).SameTabForProcessNameAndMachine;
            }
            return m_instance;
        }

        /// <summary>
        /// Raises the end-of-load event on every file-backed model whose source file name matches,
        /// ignoring case.
        /// </summary>
        static void MessagesDataModel_StaticFileLoadEnd(string fileName)
        {
            foreach (MessagesDataModel dataModel in Instance().AllDataModels.Keys)
            {
                if (dataModel.IsMsgsFile
                    && string.Compare(dataModel.Context.ProcessInfo.ViewContext.FromFileName, fileName, true) == 0)
                {
                    dataModel.FireEndFileLoadEvent();
                }
            }
        }

        public void QueueMessage(MessageBase messBase)
        {
            m_messagingService.QueueMessage(messBase);
        }

        /// <summary>
        /// Disposes the model, removes it from each map it was registered in, and then raises
        /// MessagesDataModelDeleted.
        /// </summary>
        internal void RemoveDataModel(MessagesDataModel dataModel)
        {
            if (dataModel == null)
            {
                return;
            }
            dataModel.Dispose();
            // Only automatic and file tabs are stored in the two process maps; defined tabs live
            // in their own map.
            if (dataModel.Context.ProcessInfo != null && dataModel.Context.DefinedTabDataModelContext == null)
            {
                MessagesDataModel dataModelObj = null;
                this.ProcessInfoToDataModelDictionary.TryRemove(dataModel.Context.ProcessInfo, out dataModelObj);

                // The key is rebuilt from ProcessInfo rather than the context's Name, so it still
                // matches after a file tab was renamed to its view configuration name. Equality by
                // Id lets the new instance find the stored entry.
                ProcessNameAndMachine nameMach = new ProcessNameAndMachine(dataModel.Context.ProcessInfo.Name,
                    dataModel.Context.ProcessInfo.Machine, dataModel.Context.ProcessInfo.ViewContext.FromFileName);
                this.ProcessNameAndMachToDataModelDictionary.TryRemove(nameMach, out dataModelObj);
            }

            if (dataModel.Context.DefinedTabDataModelContext != null)
            {
                MessagesDataModel dataModelObj = null;
                this.DefinedTabToDataModelDictionary.TryRemove(dataModel.Context.DefinedTabDataModelContext, out dataModelObj);
            }

            bool toss = false;
            AllDataModels.TryRemove(dataModel, out toss);
            if (this.MessagesDataModelDeleted != null)
            {
                this.MessagesDataModelDeleted(dataModel);
            }
        }

        /// <summary>
        /// True while any model is saving or a file load worker is active.
        /// </summary>
        public bool FileOperationsExecuting()
        {
            bool isExecuting = false;
            foreach (MessagesDataModel dataModel in Instance().AllDataModels.Keys)
            {
                if (dataModel.IsSavingMsgsFile)
                {
                    isExecuting = true;
                    break;
                }
            }
            if (!isExecuting && this.IsLoadingMsgsFile)
            {
                isExecuting = true;
            }
            return isExecuting;
        }

        /// <summary>
        /// Runs at most once. It reads settings DefinedTab1, DefinedTab2 and so on, stopping at the
        /// first missing or blank index, so numbering gaps end the scan.
        /// </summary>
        public void LoadPredefinedTabs()
        {
            if (m_LoadPredefinedTabsLoaded)
            {
                return;
            }
            m_LoadPredefinedTabsLoaded = true;
            int procCfgIdx = 0;

            while (true)
            {
                procCfgIdx++;
                string tabName = string.Empty;
                Dictionary<string, List<string>> definedTabProcessNamesAndCats = new Dictionary<string, List<string>>();
                string tabCfg = ConfigurationManager.AppSettings.Get("DefinedTab" + procCfgIdx);
                if (tabCfg.IsNullOrWhiteSpace())
                {
                    break;
                }
                // Format: two semicolon parts, each key=value, where the first value is the tab
                // name and the second a comma list of Name[cat:cat] entries. Example:
                // Tab=Errors;Procs=Svc[-Debug:-Trace],Worker gives tab Errors with Svc mapped to
                // -Debug, -Trace and Worker mapped to an empty list. Text before each equals sign
                // is not checked.
                string[] tabCfgInf = tabCfg.Split(';');
                // Any other shape leaves tabName empty, so nothing is registered for this index.
                if (tabCfgInf != null && tabCfgInf.Length == 2)
                {
                    string[] tabNameCfg = tabCfgInf[0].Split(new char[] { '=' });
                    if (tabNameCfg != null && tabNameCfg.Length == 2)
                    {
                        tabName = tabNameCfg[1];
                        string[] procCfgInf = tabCfgInf[1].Split(new char[] { '=' });
                        if (procCfgInf != null && procCfgInf.Length == 2)
                        {
                            string[] procNameAndCatsInf = procCfgInf[1].Split(new char[] { ',' });
                            if (procNameAndCatsInf != null && procNameAndCatsInf.Length > 0)
                            {
                                foreach (string procEntInf in procNameAndCatsInf)
                                {
                                    // Without a bracket the whole entry is the process name and
                                    // its category list stays empty.
                                    int iOB = procEntInf.IndexOf('[');
                                    string procName = (iOB < 0) ? procEntInf : procEntInf.Substring(0, iOB);
                                    List<string> incCats = new List<string>();
                                    List<string> exCats = new List<string>();
                                    int iCB = procEntInf.IndexOf(']');
                                    if (iOB >= 0 && iCB >= 0)
                                    {
                                        string[] cats = procEntInf.Substring(iOB + 1, iCB - iOB - 1).Split(':');
                                        if (cats != null && cats.Length > 0)
                                        {
                                            foreach (string catInf in cats)
                                            {
                                                string cat = catInf.Trim();
                                                if (!cat.IsNullOrWhiteSpace())
                                                {
                                                    if (cat.StartsWith("-"))
                                                    {
                                                        exCats.Add(cat);
                                                    }
                                                    else 
                                                    {
                                                        incCats.Add(cat);
                                                    }
                                                }
                                            }
                                            
                                        }
                                    }
                                    // If any exclusion is present, the inclusions are dropped.
                                    // Example: Svc[Info:-Debug] keeps only -Debug.
                                    if (exCats.Count > 0)
                                    {
                                        // Dictionary.Add throws ArgumentException when the same
                                        // process name appears twice in one tab.
                                        definedTabProcessNamesAndCats.Add(procName, exCats);
                                    }
                                    else 
                                    {
                                        definedTabProcessNamesAndCats.Add(procName, incCats);
                                    }
                                }
                            }
                        }
                    }
                }
                if (!tabName.IsNullOrWhiteSpace())
                {
                    DefinedTabDataModelContext definedTabCtxt = new DefinedTabDataModelContext(tabName, Guid.Empty, string.Empty);
                    // Template context with no process, used only to supply the tab name and the
                    // filter map when live models are built.
                    MessagesDataModelContext msgCtxt = new MessagesDataModelContext(null, false, definedTabProcessNamesAndCats, definedTabCtxt);
                    foreach (string procName in definedTabProcessNamesAndCats.Keys)
                    {
                        List<MessagesDataModelContext> ctxts = null;
                        // The list is shared, so a process named in several tabs collects one
                        // template per tab.
                        if (!this.DefinedTabProcNameToMessagesDataModelContext.TryGetValue(procName, out ctxts))
                        {
                            ctxts = new List<MessagesDataModelContext>();
                            DefinedTabProcNameToMessagesDataModelContext.AddOrUpdate(procName, ctxts, 
                                (key, val) => { return ctxts; });
                        }
                        ctxts.Add(msgCtxt);
                    }
                }
            }
        }

        /// <summary>
        /// Runs at most once. It reads AutoTabCfg1, AutoTabCfg2 and so on until the first missing
        /// or blank index. Each value is key=Name[cat:cat], with the same rule that exclusions
        /// replace inclusions.
        /// </summary>
        public void LoadAutoTabCfgs()
        {
            if (m_LoadAutoTabCfgsLoaded)
            {
                return;
            }
            m_LoadAutoTabCfgsLoaded = true;
            int procCfgIdx = 0;

            while (true)
            {
                procCfgIdx++;
                string autoTabProcName = string.Empty;
                string autoTabStr = string.Empty;
                List<string> autoTabCats = new List<string>();
                string autoTabCfg = ConfigurationManager.AppSettings.Get("AutoTabCfg" + procCfgIdx);
                if (autoTabCfg.IsNullOrWhiteSpace())
                {
                    break;
                }
                
                // A value with more or fewer than one equals sign is skipped, leaving the name
                // empty.
                string[] procCfgInf = autoTabCfg.Split(new char[] { '=' });
                if (procCfgInf != null && procCfgInf.Length == 2)
                {
                    autoTabStr = procCfgInf[1];
                    int iOB = autoTabStr.IndexOf('[');
                    autoTabProcName = (iOB < 0) ? autoTabStr : autoTabStr.Substring(0, iOB);
                    List<string> incCats = new List<string>();
                    List<string> exCats = new List<string>();

                    int iCB = autoTabStr.IndexOf(']');
                    if (iOB >= 0 && iCB >= 0)
                    {
                        string[] cats = autoTabStr.Substring(iOB + 1, iCB - iOB - 1).Split(':');
                        if (cats != null && cats.Length > 0)
                        {
                            foreach (string catInf in cats)
                            {
                                string cat = catInf.Trim();
                                if (!cat.IsNullOrWhiteSpace())
                                {
                                    if (cat.StartsWith("-"))
                                    {
                                        exCats.Add(cat);
                                    }
                                    else
                                    {
                                        incCats.Add(cat);
                                    }
                                }
                            }
                        }
                    }
                    if (exCats.Count > 0)
                    {
                        autoTabCats.AddRange(exCats);
                    }
                    else
                    {
                        autoTabCats.AddRange(incCats);
                    }
                }
                                    
                if (!autoTabProcName.IsNullOrWhiteSpace())
                {
                    // The first setting for a process name wins, ignoring case; later ones are
                    // ignored.
                    if (!this.AutoTabProcNameToCatsFilters.ContainsKey(autoTabProcName))
                    {
                        AutoTabProcNameToCatsFilters.AddOrUpdate(autoTabProcName, autoTabCats,
                            (key, val) => { return autoTabCats; });
                    }
                }
            }
        }
        /// <summary>
        /// Handles each received message on whatever thread the service raises it. Messages with no
        /// process are ignored.
        /// </summary>
        static void m_messagingService_OnMessage(object sender, MessageReceptionService.MessageEventArgs e)
        {
            MessageBase messBase = e.MessageObj;
            if (messBase == null || messBase.Process == null)
            {
                return;
            }
            bool fromFile = messBase.Process.ViewContext.IsFromFile;

            // regular tabs
            if (!Instance().ProcessInfoToDataModelDictionary.ContainsKey(messBase.Process))
            {
                // this is a new process
                if (fromFile || AutoTabsForNewProcesses)
                {
                    ProcessNameAndMachine procNameMach = new ProcessNameAndMachine(messBase.Process.Name, messBase.Process.Machine, messBase.Process.ViewContext.FromFileName);
                    bool createDataModel = true;
                    // For live messages with shared tabs, a process whose name and machine already
                    // have a tab gets no new one. Its messages reach that tab through
                    // name-and-machine matching in AcceptMessage.
                    if (!fromFile && SameTabForProcessNameAndMachine && Instance().ProcessNameAndMachToDataModelDictionary.ContainsKey(procNameMach))
                    {
                        createDataModel = false;
                    }
                    if (createDataModel)
                    {
                        // Live tabs get a filter map only when an auto-tab setting exists for this
                        // process name; file tabs are never filtered.
                        Dictionary<string, List<string>> procNamesAndCatsFilters = null;
                        if (!fromFile)
                        {
                            List<string> cats = null;
                            if (Instance().AutoTabProcNameToCatsFilters.TryGetValue(messBase.Process.Name, out cats))
                            {
                                procNamesAndCatsFilters = new Dictionary<string, List<string>>();
                                procNamesAndCatsFilters.Add(messBase.Process.Name, cats);
                            }
                        }
                        MessagesDataModelContext context = new MessagesDataModelContext(messBase.Process, SameTabForProcessNameAndMachine, procNamesAndCatsFilters, null);
                        // A file carrying a named view configuration shows that name instead of
                        // the process name.
                        if (fromFile && context.ProcessInfo.ViewContext.HasViewCfg && !context.ProcessInfo.ViewContext.ViewCfg.CfgName.IsNullOrWhiteSpace())
                        {
                            context.Name = context.ProcessInfo.ViewContext.ViewCfg.CfgName;
                        }
                        MessagesDataModel dataModel = new MessagesDataModel(context);

                        Instance().ProcessInfoToDataModelDictionary.AddOrUpdate(messBase.Process, dataModel,
                            (key, val) => { return dataModel; });
                        Instance().ProcessNameAndMachToDataModelDictionary.AddOrUpdate(procNameMach, dataModel,
                            (key, val) => { return dataModel; });

                        Instance().AllDataModels.AddOrUpdate(dataModel, true,
                            (key, val) => { return true; });
                        // File tabs are announced at once and told that loading began. Live tabs
                        // are announced only when their first message is accepted below.
                        if (fromFile)
                        {
                            dataModel.ViewCreated = true;
                            if (Instance().MessagesDataModelAdded != null)
                            {
                                Instance().MessagesDataModelAdded(dataModel);
                            }
                            dataModel.FireBeginFileLoadEvent();
                        }
                    }
                }
            }

            // define tabs
            List<MessagesDataModelContext> ctxts = null;
            // Defined tabs are built only for live messages whose process name appears in some
            // DefinedTab setting.
            if (!fromFile && Instance().DefinedTabProcNameToMessagesDataModelContext.TryGetValue(messBase.Process.Name, out ctxts))
            {
                foreach (MessagesDataModelContext ctxt in ctxts)
                {
                    // With shared tabs the guid part of the key is fixed, so all processes on one
                    // machine map to a single model per tab name. Otherwise each process instance
                    // gets its own model.
                    Guid uniqueId = SameTabForProcessNameAndMachine ? Guid.Empty : messBase.Process.UniqueId;
                    DefinedTabDataModelContext definedTabCtxt = new DefinedTabDataModelContext(ctxt.TabName, uniqueId, messBase.Process.Machine);
                    if (!Instance().DefinedTabToDataModelDictionary.ContainsKey(definedTabCtxt))
                    {
                        MessagesDataModel dataModel = new MessagesDataModel(new MessagesDataModelContext(messBase.Process, SameTabForProcessNameAndMachine, ctxt.DefinedTabProcessCfg, definedTabCtxt));
                        Instance().DefinedTabToDataModelDictionary.AddOrUpdate(definedTabCtxt, dataModel,
                            (key, val) => { return dataModel; });
                        Instance().AllDataModels.AddOrUpdate(dataModel, true,
                                (key, val) => { return true; });
                    }
                }
            }
            // Every model, including any just created, is offered the message. A model not yet
            // shown is announced the first time its AddMessage returns true.
            foreach (MessagesDataModel dataModel in Instance().AllDataModels.Keys)
            {
                if (dataModel.AddMessage(messBase))
                {
                    if (!dataModel.ViewCreated)
                    {
                        dataModel.ViewCreated = true;
                        if (Instance().MessagesDataModelAdded != null)
                        {
                            Instance().MessagesDataModelAdded(dataModel);
                        }
                    }
                }
            }
        }
        
        #region LOAD MESSAGES FILES

        MessagesDataModelMgr.DataModelLoadBackgroundWorker m_currLoadBkWorker = null;

        private DataModelLoadBackgroundWorker CurrentLoadBkWorker
        {
            get { return m_currLoadBkWorker; }
            set { m_currLoadBkWorker = value; }
        }
        /// <summary>
        /// Only one file load runs at a time; a call while one is active does nothing.
        /// </summary>
        public void LoadMsgsFile(string file, Func<MessageLogReader, MessageBase, bool> perMessageCallback)
        {
            if (this.CurrentLoadBkWorker != null)
            {
                return;
            }
            this.CurrentLoadBkWorker = new DataModelLoadBackgroundWorker(file, perMessageCallback);
            this.CurrentLoadBkWorker.DoWork += new DoWorkEventHandler(CurrentLoadBkWorker_DoWork);
            this.CurrentLoadBkWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(CurrentLoadBkWorker_RunWorkerCompleted);
            this.CurrentLoadBkWorker.RunWorkerAsync();
            this.CurrentLoadBkWorker.WorkerSupportsCancellation = true;
        }

        public void CancelLoadMsgsFile()
        {
            if (this.CurrentLoadBkWorker != null)
            {
                this.CurrentLoadBkWorker.CancelAsync();
            }
        }

        /// <summary>
        /// Stays true from LoadMsgsFile until the completion handler clears the worker.
        /// </summary>
        public bool IsLoadingMsgsFile { get { return this.CurrentLoadBkWorker != null; } }

        /// <summary>
        /// Clearing the worker first lets a new load start even when an error is shown. The count
        /// checked here is the reader's final count, written at the end of DoWork.
        /// </summary>
        void CurrentLoadBkWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.CurrentLoadBkWorker = null;
            DataModelLoadBackgroundWorker bgWorker = sender as DataModelLoadBackgroundWorker;
            if (bgWorker.Exception != null)
            {
                MessageBox.Show(bgWorker.Exception.Message);
                return;
            }
            if (bgWorker.ProcessedMessagesCnt < 1)
            {
                MessageBox.Show("The msgs file being loaded does not contain any messages.");
                return;
            }
        }

        /// <summary>
        /// Runs on the worker thread. Read errors are stored on the worker rather than thrown, so
        /// the completion handler reports them through its Exception property.
        /// </summary>
        void CurrentLoadBkWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            DataModelLoadBackgroundWorker bgWorker = sender as DataModelLoadBackgroundWorker;
            
            Thread.Sleep(500);

            try
            {
                MessageLogReader reader = new MessageLogReader(bgWorker.FromFile);
                // Stored so that InternalProcessReadMessage can find the worker, its callback and
                // its cancellation flag.
                reader.Context = bgWorker;
                reader.ReadMessages(InternalProcessReadMessage);
                bgWorker.ProcessedMessagesCnt = reader.ProcessedMessagesCnt;
            }
            catch (Exception ex)
            {
                bgWorker.Exception = ex;
            }
            if (bgWorker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Carries the file name, the per-message callback, a running count and any read error
        /// between the UI thread and the worker thread.
        /// </summary>
        internal class DataModelLoadBackgroundWorker : BackgroundWorker
        {
            public DataModelLoadBackgroundWorker(string fromFile, Func<MessageLogReader, MessageBase, bool> perMessageCallback)
            {
                this.FromFile = fromFile;
                this.Callback = perMessageCallback;
                this.ProcessedMessagesCnt = 0;
            }

            public string FromFile { get; private set; }
            public Func<MessageLogReader, MessageBase, bool> Callback { get; private set; }
            public int ProcessedMessagesCnt { get; set; }
            public Exception Exception { get; set; }
        }


        /// <summary>
        /// Passes each read message to the caller's callback and returns its answer to the reader.
        /// If the callback answers true, the counter rises; when it passes 10, a pending
        /// cancellation turns the answer to false and the counter resets.
        /// </summary>
        bool InternalProcessReadMessage(MessageLogReader reader, MessageBase messBase)
        {
            DataModelLoadBackgroundWorker bgWorker = reader.Context as DataModelLoadBackgroundWorker;
            bool continueLoad = bgWorker.Callback(reader, messBase);
            if (continueLoad)
            {
                bgWorker.ProcessedMessagesCnt++;
                
                // Example: the counter reaches 11 on the eleventh accepted message, cancellation
                // is checked and the counter returns to 0. So a cancel is noticed within at most
                // 11 messages.
                if (bgWorker.ProcessedMessagesCnt > 10)
                {
                    if (bgWorker.CancellationPending)
                    {
                        continueLoad = false;
                    }
                    bgWorker.ProcessedMessagesCnt = 0;
                }
            }
            return continueLoad;
        }

        #endregion
        /// <summary>
        /// Detaches only the OnMessage handler; a new delegate for the same static method removes
        /// the existing subscription. m_instance stays set, so Instance() still returns the same
        /// object.
        /// </summary>
        public static void Uninitialize()
        {
            if (m_instance != null && m_instance.m_messagingService != null)
            {
                m_instance.m_messagingService.OnMessage -= new MessageReceptionService.MessageEventHandler(m_messagingService_OnMessage); // make sure singleton
            }
        }
    }
}
