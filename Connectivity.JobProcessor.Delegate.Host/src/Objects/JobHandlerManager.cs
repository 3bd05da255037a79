/*
 * Builds and serves the table that maps job types to job handler instances. On first access the
 * singleton loads handlers from two sources, in this order: first the registered IJobHandler
 * extensions, whose JobType settings name the types they accept, and then the jobHandlers config
 * section. Each pairing becomes a HandlerMapping whose Enabled flag is fixed by the handler's
 * CanProcess answer. GetHandler looks types up without regard to case and returns only enabled
 * handlers; Dispose disposes the handlers reached through the table.
 */
using System;
using System.Collections.Generic;
using Autodesk.Connectivity.JobProcessor.Extensibility;
using Autodesk.Connectivity.Extensibility.Framework;
using Connectivity.JobHandlers.Services.Utils;


namespace Connectivity.JobHandlers.Services.Objects
{
    class HandlerMapping
    {
        private string mJobTypeName;
        private IJobHandler mJobHandler;
        private bool mEnabled;

        public HandlerMapping(string jobTypeName, IJobHandler jobHandler)
        {
            mJobTypeName = jobTypeName;
            mJobHandler = jobHandler;
            // CanProcess is asked only once, here, so a later change in the handler's answer does
            // not affect Enabled.
            mEnabled = mJobHandler.CanProcess(mJobTypeName);
        }

        public bool Enabled
        {
            get { return mEnabled; }
        }

        public IJobHandler Handler
        {
            get { return mJobHandler; }
        }

        public string JobType
        {
            get { return mJobTypeName; }
        }
    }

    class JobHandlerManager
    {
        //  Singleton
        private static JobHandlerManager m_handlerManager;


        //  Contains job type as key and its handler mapping as value
        private Dictionary<string, HandlerMapping> m_jobTypeToHandlerMappingMap;

        /// <summary>
        /// Holds every mapping created, in load order; each mapping is added here before it goes
        /// into the lookup table, so a mapping whose key is rejected as a duplicate still appears
        /// in this list.
        /// </summary>
        private List<HandlerMapping> m_handlerMappings;

        /// <summary>
        /// Holds the original-case names of job types whose handler returned true from CanProcess.
        /// </summary>
        private List<string> m_enabledJobTypes;

        /// <summary>
        /// Holds the distinct handler instances; there is one per handler type, because duplicates
        /// by type are rejected while loading.
        /// </summary>
        private HashSet<IJobHandler> m_handlers;

        private JobHandlerManager()
        {
            LoadHandlerTypes();
        }

        /// <summary>
        /// Gets the singleton instance of the JobHandlerManager class
        /// </summary>
        /// <returns></returns>
        public static JobHandlerManager Instance
        {
            get 
            {
                // The instance is created on first use, which runs the whole handler load; later
                // calls return the same instance.
                if (m_handlerManager == null)
                {
                    m_handlerManager = new JobHandlerManager();
                }
                return m_handlerManager;
            }
        }

        /// <summary>
        /// loads the job handler types and associates job types 
        /// </summary>
        private void LoadHandlerTypes()
        {
            // All collections are created before the config check, so when no config section
            // exists the manager is empty rather than holding null collections.
            m_jobTypeToHandlerMappingMap = new Dictionary<string, HandlerMapping>();
            m_handlerMappings = new List<HandlerMapping>();
            m_enabledJobTypes = new List<string>();
            m_handlers = new HashSet<IJobHandler>();

            JobHandlerConfigurationSectionHandler config = JobHandlerConfigurationSectionHandler.GetConfiguration();

            if (config == null)
            {
                return;
            }

            List<JobHandlerConfigurationSectionHandler.HandlerConfigInfo> handlerConfigInfoList = (config).JobHandlerConfigInfoList;

            // Keyed by handler type, so a second extension or config entry of the same type reuses
            // the first instance instead of creating another.
            Dictionary<Type, IJobHandler> handlerList = new Dictionary<Type, IJobHandler>();

            // Iterate through all the IJobHandlers registered as extensions
            List<Extension<IJobHandler>> jhList = new ExtensionLoader().LoadExtensions<IJobHandler>();
            foreach (Extension<IJobHandler> jobHandlerExtension in jhList)
            {
                try
                {
                    // Any exception from creating an extension or reading its settings is logged,
                    // and only that extension is skipped.
                    IJobHandler jh = jobHandlerExtension.NewInstance();
                    // reject duplicates
                    if (jh != null && !handlerList.ContainsKey(jh.GetType()))
                    {
                        handlerList.Add(jh.GetType(), jh);

                        if (!m_handlers.Contains(jh))
                        {
                            m_handlers.Add(jh);
                        }

                        //  There can be multiple job types per handler
                        //  Key is job type, value is job handler type that can process that job type
                        foreach (KeyValuePair<string, string> keyValuePair in jobHandlerExtension.Settings)
                        {
                            // Only settings whose key starts with JobType are mappings, so one
                            // handler can declare several, for example JobType1 and JobType2, each
                            // with a job type name as its value.
                            if (keyValuePair.Key.StartsWith("JobType"))
                            {
                                HandlerMapping handlerMapping = new HandlerMapping(keyValuePair.Value, jh);
                                m_handlerMappings.Add(handlerMapping);  
                                // Keys are lower-cased to match GetHandler; a job type already in
                                // the table makes Add throw, and the catch logs it and drops the
                                // rest of this extension's settings.
                                m_jobTypeToHandlerMappingMap.Add(keyValuePair.Value.ToLower(), handlerMapping);

                                if (handlerMapping.Enabled)
                                {
                                    m_enabledJobTypes.Add(handlerMapping.JobType);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    string errorMsg = JobHelper.ParseExceptionErrorMessage(ex);
                    LogHelper.Log(ex, errorMsg);
                    continue;    
                }
            }

            // Iterate through all the app.config-enabled IJobHandlers
            foreach (JobHandlerConfigurationSectionHandler.HandlerConfigInfo hci in handlerConfigInfoList)
            {
                try
                {
                    // Type.GetType returns null for an unknown type name, and ContainsKey(null)
                    // then throws, so that entry is logged and skipped.
                    Type t = Type.GetType(hci.HandlerType);
                    IJobHandler jh;

                    // Handle the legacy approved IServiceHandlers
                    if (handlerList.ContainsKey(t)) // reject duplicates
                    {
                        jh = handlerList[t];
                    }
                    else if (hci.HandlerType.StartsWith("Connectivity"))
                    {
                        // A config entry whose type was not already loaded as an extension is
                        // created by reflection only when its type name starts with Connectivity;
                        // any other such entry fails with a logged TypeLoadException.
                        jh = (IJobHandler)Activator.CreateInstance(t);
                        handlerList.Add(t, jh);
                    }
                    else
                    {
                        throw new TypeLoadException(t.FullName);
                    }

                    HandlerMapping handlerMapping = new HandlerMapping(hci.JobClass, jh);

                    m_handlerMappings.Add(handlerMapping);
                    if (!m_handlers.Contains(jh))
                    {
                        m_handlers.Add(jh);
                    }

                    // JobClass is already lower case, so this key matches GetHandler; a job type
                    // that an extension already registered makes Add throw, and the config entry
                    // is logged and skipped.
                    m_jobTypeToHandlerMappingMap.Add(hci.JobClass, handlerMapping);

                    if (handlerMapping.Enabled)
                    {
                        m_enabledJobTypes.Add(handlerMapping.JobType);
                    }
                }
                catch (Exception ex)
                {
                    string errorMsg = JobHelper.ParseExceptionErrorMessage(ex);
                    LogHelper.Log(ex, errorMsg);
                    continue;    
                }
            }
        }

        /// <summary>
        /// Gets a list of all the handler mappings
        /// </summary>
        public List<HandlerMapping> HandlerMappings
        {
            get { return m_handlerMappings; }
        }

        /// <summary>
        /// Gets the job handler for a given job, returns null if no handler exists for 
        /// the job.
        /// </summary>
        /// <param name="j"></param>
        /// <returns></returns>
        public IJobHandler GetHandler(IJob j)
        {
            //  Get the handler type from the dictionary
            if (j != null && m_jobTypeToHandlerMappingMap.ContainsKey(j.JobType.ToLower()))
            {
                // The lookup ignores case, so a job of type "Foo.Bar" finds the key "foo.bar"; an
                // unknown type, a disabled mapping or a null job all give null.
                HandlerMapping hm = m_jobTypeToHandlerMappingMap[j.JobType.ToLower()];

                if (hm.Enabled)
                {
                    return hm.Handler;
                }
            }
            return null;
        }

        public HashSet<IJobHandler> JobHandlers
        {
            get
            {
                return m_handlers;
            }
        }

        /// <summary>
        /// Releases resources
        /// </summary>
        public void Dispose()
        {
            // Handlers are reached through the lookup table, and each one that implements
            // IDisposable is disposed.
            if (m_jobTypeToHandlerMappingMap != null)
            {
                foreach (KeyValuePair<string, HandlerMapping> jobTypeToHandlerMapping in m_jobTypeToHandlerMappingMap)
                {
                    HandlerMapping mapping = jobTypeToHandlerMapping.Value;
                    if (mapping != null)
                    {
                        IDisposable disposableItem = mapping.Handler as IDisposable;
                        if (disposableItem != null)
                        {
                            disposableItem.Dispose();
                        }
                    }
                }  
            }
        }

        public List<string> EnabledJobTypes
        {
            get { return m_enabledJobTypes; }
        }
    }
}
