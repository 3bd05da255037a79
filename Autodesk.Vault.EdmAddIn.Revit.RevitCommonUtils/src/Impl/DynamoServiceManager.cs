/*
 * Hands out a proxy to a DynamoService that is built lazily from the Revit 2024 install path and
 * rebuilt whenever it looks unusable. GetDynamoServer first asks _ShouldResetDynamoService whether
 * the cached service should be replaced: it may be missing, have no host process, have a host
 * whose process id no longer appears among running processes, or have grown past the memory limit.
 * If so, _ResetDynamoService disposes the old service and creates a new one. The cached
 * _dynamoService is the only shared state, and Dispose releases it.
 */
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using DynamoService;
using RevitAddInUtility;
using System;
using System.Diagnostics;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl
{
    [ActiveClass(typeof(IDynamoServiceManager))]
    public class DynamoServiceManager : IDynamoServiceManager, IDisposable
    {
        /// <summary>
        /// 0x5FE is 1534 and 0x100000 is 1 MiB, so the limit is 1534 MiB of private memory, checked
        /// against both the 32-bit and 64-bit readings.
        /// </summary>
        private const int MAX_DYNAMOPROCESS_MEMORY = 0x5FE * 0x100000;//1.5 GB

        private IRevitApplication _revitApplication;
        
        private DynamoService.DynamoService _dynamoService = null;

        public DynamoServiceManager(IRevitApplication revitApplication)
        { 
            _revitApplication = revitApplication;           
        }

        public IDynamoServer GetDynamoServer()
        {
            if (_ShouldResetDynamoService())
            {
                _ResetDynamoService();
            }
            return _dynamoService.DynamoServerProxy;
        }

        private void _ResetDynamoService()
        {
            // The install path is looked up and checked before the old service is disposed, so
            // when Revit 2024 is not found the exception leaves the existing service in place.
            string revitInstallPath = this._revitApplication.GetInstallPath(RevitVersion.Revit2024);
            if (string.IsNullOrEmpty(revitInstallPath))
            {
                throw new RevitCommonUtilsException(string.Format(Resource.E_RevitIsNotInstalled, RevitVersion.Revit2024));
            }            

            if (_dynamoService != null)
            {
                _dynamoService.Dispose();
            }

            _dynamoService = new DynamoService.DynamoService(revitInstallPath);
        }

        private bool _ShouldResetDynamoService()
        {
            // It should reset the service if the service is null
            if (_dynamoService == null)
                return true;

            // It should reset the service if the DynamoServiceHost is null
            if (_dynamoService.DynamoServiceHost == null)
                return true;

            // It should reset the service if the corresponding ProcessId of _dynamoService does not exist anymore
            int processId = _dynamoService.DynamoServiceHost.Id;
            Process process = null;
            // Scans every running process for the host's id; when none matches, the host has
            // exited and the service is rebuilt.
            foreach (var p in Process.GetProcesses())
            {
                if (p.Id == processId)
                {
                    process = p;
                    break;
                }
            }

            if (process == null)
                return true;

            // It should reset the service if the process's private memory is > 1.5 Gb;
            if (process.PrivateMemorySize >= MAX_DYNAMOPROCESS_MEMORY || process.PrivateMemorySize64 >= MAX_DYNAMOPROCESS_MEMORY)
                return true;

            return false;
        }

        public void Dispose()
        {
            if (_dynamoService != null)
            {
                _dynamoService.Dispose();
            }
        }
    }
}
