/*
 * Hands out a proxy to an out-of-process DGN server and recreates the service behind it when
 * needed. GetDGNServer runs the reset check before returning the proxy. The check asks for a new
 * service in three cases: none exists yet, it has no host process, or that process has exited or
 * reached the private-memory limit. The single _dgnService instance is shared by all calls and is
 * released in Dispose.
 */
using System;
using System.Diagnostics;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using DGNService;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl
{
    [ActiveClass(typeof(IDGNServiceManager))]
    public class DGNServiceManager : IDGNServiceManager, IDisposable
    {
        /// <summary>
        /// Compared against both the 32-bit and 64-bit private memory readings of the server
        /// process.
        /// </summary>
        private const int MAX_DGNPROCESS_MEMORY = 1608515584; // Upper bound of about 1.5 GB

        private DGNService.DGNService _dgnService;

        public DGNServiceManager()
        {
            
        }

        /// <summary>
        /// vaultEXEPath is used only when a new service has to be built; if the existing service is
        /// kept, the argument is ignored.
        /// </summary>
        public DGNService.IDGNServer GetDGNServer(string vaultEXEPath = null)
        {
            if (_ShouldResetDGNService())
            {
                _ResetDGNService(vaultEXEPath);
            }

            return _dgnService.DGNServerProxy;
        }

        private void _ResetDGNService(string vaultEXEPath)
        {
            if (_dgnService != null)
            {
                // The old service is disposed before it is replaced, so its server resources are
                // released before a new one starts.
                _dgnService.Dispose();
            }
            _dgnService = new DGNService.DGNService(vaultEXEPath, null, null);
        }

        private bool _ShouldResetDGNService()
        {
            if (_dgnService == null)
            {
                return true;
            }
            if (_dgnService.DGNServiceHost == null)
            {
                return true;
            }
            // The host's process id is looked up among running processes; if no match is found,
            // the server has exited and a reset is needed.
            int serverProcessId = _dgnService.DGNServiceHost.Id; // DGN service process ID
            Process dgnProcess = null;
            foreach (Process p in Process.GetProcesses())
            {
                if (p.Id == serverProcessId)
                {
                    dgnProcess = p;
                    break;
                }
            }
            if(dgnProcess == null)
            {
                return true;
            }

            // Reset the DGN service if using too much memory
            if (dgnProcess.PrivateMemorySize >= MAX_DGNPROCESS_MEMORY 
                || dgnProcess.PrivateMemorySize64 >= MAX_DGNPROCESS_MEMORY)
            {
                return true;
            }

            return false;
        }

        public void Dispose()
        {
            if (_dgnService != null)
            {
                _dgnService.Dispose();
            }
        }
    }
}
