/*
 * Represents one loaded file operation provider add-in together with the file services it exposes.
 * Initialize binds it to an add-in process and provider instance, records the process in the
 * CoreOperationManager's shared maps under ProviderKey, watches that process for exit and rebuilds
 * the map from service interface type to FileService. Unload shuts the process down in the
 * background and reruns Initialize with no provider, so the services keep their Ids but lose their
 * interfaces, then announces them through UpdatePropertyToServiceMap.
 */
using JALVIREX.AddInFramework.FileOperationProviders.HostViews;
using JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.HostViews.References;
using JALVIREX.Core.Configuration;
using System;
using System.AddIn.Hosting;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace JALVIREX.Core.Internal
{
    internal sealed class FileOperationProvider
    {
        private FileOperationProviderConfiguration _fileOperationProviderCfg;
        private CoreOperationManager _coreOpsMgr;
        private long _statusInt;
        /// <summary>
        /// The typeof results are cached once in the static constructor. The service types key the
        /// service map, and the configuration types supply the GUIDs used to look up each service's
        /// configuration.
        /// </summary>
        private static Type _IFileReferenceServiceType;
        private static Type _IFileReferenceServiceCfgType;
        private static Type _IFilePropertyServiceType;
        private static Type _IFilePropertyServiceCfgType;

        static FileOperationProvider()
        {
            _IFileReferenceServiceType = typeof(IFileReferenceService);
            _IFileReferenceServiceCfgType = typeof(IFileReferenceServiceConfiguration);
            _IFilePropertyServiceType = typeof(IFilePropertyService);
            _IFilePropertyServiceCfgType = typeof(IFilePropertyServiceConfiguration);
        }

        /// <summary>
        /// Keyed by service interface type (IFileReferenceService or IFilePropertyService).
        /// Initialize replaces the whole dictionary rather than editing it.
        /// </summary>
        private Dictionary<Type, FileService> _iServiceType_to_iService = new Dictionary<Type, FileService>();

        public FileOperationProvider(
                FileOperationProviderConfiguration operationProviderCfg,
                IFileOperationProvider operationProvider,
                AddInProcess process,
                CoreOperationManager coreOpsMgr)
        {
            // A generic load-failure exception is set up front, and UnloadAndDisableRepair
            // replaces it with the actual exception.
            LoadFailureException = new Exception(Resource.FileOperationProviderEx_LoadFailed);

            // Each instance gets its own Id, whereas ProviderId comes from the configuration and
            // is the same for every instance of that provider.
            Id = Guid.NewGuid();
            _fileOperationProviderCfg = operationProviderCfg;
            _coreOpsMgr = coreOpsMgr;

            Initialize(process, operationProvider);
        }

        public Guid Id
        {
            get;
            private set;
        }

        public String IdString
        {
            get
            {
                return Id.ToString();
            }
        }

        public String ClassId
        {
            get
            {
                return ProviderId.ToString();
            }
        }

        public String DisplayName
        {
            get
            {
                return _fileOperationProviderCfg.DisplayName;
            }
        }

        public Guid ProviderId
        {
            get
            {
                return _fileOperationProviderCfg.Id;
            }
        }

        public IFileOperationProvider Provider
        {
            get;
            set;
        }

        public FileOperationProviderConfiguration ProviderCfg
        {
            get
            {
                return _fileOperationProviderCfg;
            }
        }

        public Exception LoadFailureException
        {
            get;
            private set;
        }

        internal static event Action<List<FileService>> UpdatePropertyToServiceMap;

        public StatusType Status
        {
            get
            {
                // The status is stored as a long so that reads and writes go through Interlocked
                // and stay atomic.
                return (StatusType)Interlocked.Read(ref _statusInt);
            }
            set
            {
                Interlocked.Exchange(ref _statusInt, (Int64)value);
                _statusInt = (Int64)value;
            }
        }

        public DateTime LastUse
        {
            get
            {
                // Taken under the manager's CheckForInactiveLock, like UpdateLastUse. If the key
                // has no entry yet, the current UTC time is stored and returned.
                lock (CoreOperationManager.CheckForInactiveLock)
                {
                    return _coreOpsMgr.FileOperationProvider_to_LastServiceAccess.GetOrAdd(ProviderKey, DateTime.UtcNow);
                }
            }
        }

        public void UpdateLastUse()
        {
            lock (CoreOperationManager.CheckForInactiveLock)
            {
                _coreOpsMgr.FileOperationProvider_to_LastServiceAccess.AddOrUpdate(
                    ProviderKey, DateTime.UtcNow, (key, oldValue) => DateTime.UtcNow);
            }
        }

        public string ProviderKey
        {
            get
            {
                // With one process per service, each instance keys its own entries by its Id.
                // Otherwise all instances of the same provider share entries keyed by the
                // configuration Id.
                return ((ProviderProcesses)(ProviderCfg.Processes.Value)) == ProviderProcesses.OnePerService ? IdString : ClassId;
            }
        }

        public AddInProcess CurrentAddInProcess
        {
            get
            {
                return _coreOpsMgr.FileOperationProvider_to_CurrentAddInProcess.GetOrAdd(ProviderKey, new AddInProcess());
            }
        }

        public AddInProcess LastAddInProcess
        {
            get;
            set;
        }

        public enum AdjustCount
        {
            Increment,
            Decrement
        }

        /// <summary>
        /// Marks the provider as used, then records the process under ProviderKey and replaces any
        /// older entry before the services are rebuilt.
        /// </summary>
        public void Initialize(AddInProcess process, IFileOperationProvider operationProvider)
        {
            UpdateLastUse();

            LastAddInProcess = process;
            Provider = operationProvider;

            _coreOpsMgr.FileOperationProvider_to_CurrentAddInProcess.AddOrUpdate(ProviderKey, LastAddInProcess, (key, oldValue) => LastAddInProcess);

            // Only a process with a positive id is watched for exit.
            if (LastAddInProcess.ProcessId > 0)
            {
                // If the process can't be found or watched, the exception is ignored and the
                // provider runs without exit monitoring.
                try
                {
                    var exited = System.Diagnostics.Process.GetProcessById(LastAddInProcess.ProcessId);
                    exited.EnableRaisingEvents = true;

                    exited.Exited += (s, e) =>
                    {
                        int ownerId = ((System.Diagnostics.Process)s).Id;
                        // Unloads only if the exited process is still the current one. Unload
                        // swaps LastAddInProcess out before shutting the old process down, so that
                        // process's later exit does not trigger a second Unload.
                        if (LastAddInProcess.ProcessId == ownerId)
                        {
                            Unload();
                        }
                    };
                }
                catch
                {
                }
            }

            // The previous map is kept so that InitializeService can reuse each service's Id,
            // which keeps service identity stable across reloads.
            var tmpOldCache = _iServiceType_to_iService;
            _iServiceType_to_iService = new Dictionary<Type, FileService>();

            if (_fileOperationProviderCfg.FileReferenceServiceCfg != null)
            {
                InitializeService(_IFileReferenceServiceType, tmpOldCache, _fileOperationProviderCfg.Id, _IFileReferenceServiceCfgType.GUID);
            }

            if (_fileOperationProviderCfg.FilePropertyServiceCfg != null)
            {
                InitializeService(_IFilePropertyServiceType, tmpOldCache, _fileOperationProviderCfg.Id, _IFilePropertyServiceCfgType.GUID);
            }
        }

        private void InitializeService(Type serviceType, Dictionary<Type, FileService> tmpOldCopy, Guid fopCfgId, Guid fopServiceCfgId)
        {
            // iSrvId stays null for a service absent from the previous map, which makes
            // FileService create a fresh Guid.
            Guid? iSrvId = null;
            FileService iSrv;
            if (tmpOldCopy.TryGetValue(serviceType, out iSrv))
            {
                iSrvId = iSrv.Id;
            }

            // The lookup key pairs the provider configuration Id with the GUID of the service
            // configuration interface. FileReferenceService uses the same pairing for its own
            // OperationProviderServiceId.
            var operationProviderServiceId = new FileOperationProviderServiceId(fopCfgId, fopServiceCfgId);
            FileServiceConfiguration operationProviderCfg = _coreOpsMgr.GetFileServiceConfiguration(operationProviderServiceId);

            // The concrete service class is chosen by comparing type GUIDs; any other type adds
            // nothing to the map.
            if (serviceType.GUID.Equals(_IFileReferenceServiceType.GUID))
            {
                // With no provider loaded, as after Unload, the service is built with a null
                // interface.
                var fRef = new FileReferenceService(iSrvId, (Provider != null) ? Provider.FileReferenceService : null, ProviderId, operationProviderCfg);
                _iServiceType_to_iService.Add(_IFileReferenceServiceType, fRef);
            }
            else if (serviceType.GUID.Equals(_IFilePropertyServiceType.GUID))
            {
                var fProp = new FilePropertyService(iSrvId, (Provider != null) ? Provider.FilePropertyService : null, ProviderId, operationProviderCfg);
                _iServiceType_to_iService.Add(_IFilePropertyServiceType, fProp);
            }
        }

        public void Unload()
        {
            try
            {
                // LastAddInProcess is replaced before shutdown starts, so the old process's Exited
                // handler sees a different id and does nothing. Shutdown runs on a background task
                // with its errors ignored, so Unload does not wait for it.
                var tmpCopy = LastAddInProcess;
                LastAddInProcess = new AddInProcess();
                Task.Run(() =>
                {
                    try
                    {
                        if (tmpCopy.ProcessId > 0)
                        {
                            tmpCopy.Shutdown();
                        }
                    }
                    catch
                    {
                    }
                });

                Status = StatusType.NotLoaded;

                // Reinitializing with no provider rebuilds the services with null interfaces while
                // keeping their Ids, and records the empty process as current under ProviderKey.
                Initialize(new AddInProcess(), null);

                if (FileOperationProvider.UpdatePropertyToServiceMap != null)
                {
                    FileOperationProvider.UpdatePropertyToServiceMap(GetFileServices());
                }
            }
            catch
            {
            }
        }

        public void UnloadAndDisableRepair(Exception ex)
        {
            // Unload sets Status to NotLoaded, so LoadFailure must be assigned afterwards to take
            // effect.
            Unload();

            LoadFailureException = ex;

            Status = StatusType.LoadFailure;
        }

        public T GetFileServiceInterface<T>() where T : class
        {
            Type iFaceTypeForRequetedService = typeof(T);

            T rtnIFace = null;
            FileService hasSrv = null;

            // Returns null when the type has no entry or the stored interface is missing or not a
            // T. T must be one of the map's key interfaces to match.
            if (_iServiceType_to_iService.TryGetValue(iFaceTypeForRequetedService, out hasSrv))
            {
                rtnIFace = (hasSrv == null) ? null : hasSrv.ServiceInterface as T;
            }

            return rtnIFace;
        }

        public FileService GetFileService<T>() where T : class
        {
            Type iFaceTypeForRequetedService = typeof(T);

            FileService fileService = null;
            _iServiceType_to_iService.TryGetValue(iFaceTypeForRequetedService, out fileService);

            return fileService;
        }

        /// <summary>
        /// Returns a snapshot; a later Initialize replaces the map and does not change this list.
        /// </summary>
        public List<FileService> GetFileServices()
        {
            return _iServiceType_to_iService.Values.ToList();
        }

        public int QueuedServiceExecutionCount
        {
            get
            {
                return _queuedServiceExecutionCount;
            }
        }

        private int _queuedServiceExecutionCount;

        public int AdjustQueuedProviderServiceExecutionCount(AdjustCount adjustment)
        {
            if (adjustment == AdjustCount.Decrement)
            {
                // A decrement at zero is skipped so the count does not go negative. The active
                // counter below follows the same rule, and the returned value is read after the
                // change.
                if (_queuedServiceExecutionCount > 0)
                {
                    Interlocked.Decrement(ref _queuedServiceExecutionCount);
                }
            }
            else
            {
                Interlocked.Increment(ref _queuedServiceExecutionCount);
            }
            return _queuedServiceExecutionCount;
        }

        public int ActiveServiceExecutionCount
        {
            get
            {
                return _activeServiceExecutionCount;
            }
        }
        private int _activeServiceExecutionCount;

        public int AdjustActiveProviderServiceExecutionCount(AdjustCount adjustment)
        {
            if (adjustment == AdjustCount.Decrement)
            {
                if (_activeServiceExecutionCount > 0)
                {
                    Interlocked.Decrement(ref _activeServiceExecutionCount);
                }
            }
            else
            {
                Interlocked.Increment(ref _activeServiceExecutionCount);
            }
            return _activeServiceExecutionCount;
        }
    }
}
