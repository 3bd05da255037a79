/*
 * Connects to a separate resolve-service process over named pipes and forwards project-file and
 * related-document queries to it. The constructor finds or launches that process, and GetService
 * keeps one client channel per ServiceType in m_services, opening a new one through ConnectService
 * when none is cached. When a query throws CommunicationException, the public methods call
 * EnsureServiceAvailability, which restarts an exited process and reopens a channel that is not
 * Opened, and then retry the query once. A failed retry is written to debug output instead of
 * being thrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;

using Connectivity.Resolve.ResolveService;

internal partial class ApprenticeServiceProxy : IDisposable
{
    /// <summary>
    /// Handle to the resolve-service process, either an instance already running under that name or
    /// one started by StartServiceProcess.
    /// </summary>
    Process m_serviceProcess;
    /// <summary>
    /// Open client channels keyed by the integer value of ServiceType, shared by GetService and
    /// ConnectServiceIfUnavailable.
    /// </summary>
    Dictionary<int, IClientChannel> m_services = new Dictionary<int, IClientChannel>();

    public ApprenticeServiceProxy()
    {
        // The process is located or started before any channel is opened.
        StartServiceProcess();
    }

    public unsafe void SetProjectFile(GenericElement* projectFilePath)
    {
        Exception ex = null;

        try
        {
            // The first attempt uses the cached channel; only CommunicationException leads to the
            // reconnect-and-retry path, and other exceptions reach the caller.
            IRelatedDocumentsService service = GetService<IRelatedDocumentsService>(ServiceType.ResolveService);
            service.SetProjectFile(new string(NativeString.CStr(projectFilePath)));
        }
        catch (CommunicationException)
        {
            try
            {
                // The result is not checked; if reconnecting failed, the retried call throws and
                // is caught below.
                EnsureServiceAvailability(ServiceType.ResolveService);
                IRelatedDocumentsService service = GetService<IRelatedDocumentsService>(ServiceType.ResolveService);
                service.SetProjectFile(new string(NativeString.CStr(projectFilePath)));
            }
            catch (Exception e)
            {
                // A failed retry is logged and swallowed, and the method returns normally.
                ex = e;
                Debug.WriteLine(ex.Message.ToString());
            }
        }

        // GC.KeepAlive, used throughout this class, keeps the proxy reachable until this point of
        // the method.
        GC.KeepAlive(this);
    }

    public unsafe bool IsRelatedToTargetFiles(GenericElement* candidate)
    {
        string clrCandidate = null;
        Exception m_resolveServiceException = null;

        // Initializations 
        clrCandidate = new string(NativeString.CStr(candidate));

        Boolean retVal = false;

        try
        {
            IRelatedDocumentsService service = GetService<IRelatedDocumentsService>(ServiceType.ResolveService);
            // When the cached channel works, the service's answer is returned directly.
            retVal = service.IsRelatedToTargetFiles(clrCandidate);
            GC.KeepAlive(this);
            return retVal;
        }
        catch (CommunicationException)
        {
            try
            {
                EnsureServiceAvailability(ServiceType.ResolveService);
                IRelatedDocumentsService service = GetService<IRelatedDocumentsService>(ServiceType.ResolveService);
                retVal = service.IsRelatedToTargetFiles(clrCandidate);
            }
            catch (Exception e)
            {
                m_resolveServiceException = e;
                Debug.WriteLine(m_resolveServiceException.Message.ToString());
                GC.KeepAlive(this);
                // Any failure of the retry yields false, the same result as an unrelated
                // candidate.
                return false;
            }
        }

        GC.KeepAlive(this);
        return retVal;
    }

    bool EnsureServiceAvailability(ServiceType serviceType)
    {
        Exception m_resolveServiceException = null;

        try
        {
            // Only a process that has been seen to exit is restarted; a null handle is left as it
            // is.
            if ((m_serviceProcess != null) && m_serviceProcess.HasExited)
            {
                StartServiceProcess();
            }

            try
            {
                // This is false only when opening a new channel throws; an entry that is already
                // Opened counts as available.
                if (!ConnectServiceIfUnavailable(serviceType))
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                m_resolveServiceException = e;
                Debug.WriteLine(m_resolveServiceException.Message.ToString());
                return false;
            }
        }
        catch (Exception e)
        {
            // Catches failures from restarting the process, such as Process.Start throwing, and
            // logs both the exception and its inner exception.
            Exception ex = e;
            Debug.WriteLine("Failed to obtain service...");
            Debug.WriteLine(ex.ToString());
            if (ex.InnerException != null)
            {
                Debug.WriteLine(ex.InnerException.ToString());
            }

            return false;
        }

        return true;
    }

    bool ConnectServiceIfUnavailable(ServiceType serviceType)
    {
        IClientChannel service = null;
        int value = (int)serviceType;

        Exception ex = null;

        // For example, if the ResolveService entry is Opened it is reused, and if it is Faulted or
        // Closed it is replaced by a new channel.
        if (m_services.TryGetValue(value, out service)
            && service != null
            && service.State == CommunicationState.Opened)
        {
            GC.KeepAlive(this);
            return true;
        }

        try
        {
            // An IRelatedDocumentsService channel is opened whatever serviceType is, and it
            // overwrites the old entry.
            service = (IClientChannel)ConnectService<IRelatedDocumentsService>();
            m_services[value] = service;
        }
        catch (Exception e)
        {
            ex = e;
            Debug.WriteLine(ex.Message.ToString());
            return false;
        }

        GC.KeepAlive(this);
        return true;
    }

    void StartServiceProcess()
    {
        const string serviceProcessName = "Connectivity.Resolve.ResolveService";

        // Refresh discards cached process information so that HasExited reflects the current
        // state; a process that is still running is kept.
        if (m_serviceProcess != null)
        {
            m_serviceProcess.Refresh();
            if (!m_serviceProcess.HasExited)
            {
                GC.KeepAlive(this);
                return;
            }
        }

        // The first running instance found by name is reused instead of starting a second one.
        Process[] resolveProcess = Process.GetProcessesByName(serviceProcessName);

        if ((resolveProcess != null) && (resolveProcess.Length > 0))
        {
            m_serviceProcess = resolveProcess[0];
        }
        else
        {
            // The executable is looked for beside this assembly, as
            // Connectivity.Resolve.ResolveService.exe in the assembly's directory.
            string codebaseLocation = Assembly.GetExecutingAssembly().Location;
            string clientDirectory = Path.GetDirectoryName(codebaseLocation);
            string executableName = serviceProcessName + ".exe";
            string fileName = Path.Combine(clientDirectory, executableName);

            ProcessStartInfo serviceStartInfo = new ProcessStartInfo(fileName);
            // For example, with UI culture en-US the argument is "/language=en-US".
            serviceStartInfo.Arguments = "/language=" + System.Globalization.CultureInfo.CurrentUICulture.Name;

            m_serviceProcess = Process.Start(serviceStartInfo);
            if (m_serviceProcess != null)
            {
                if (!m_serviceProcess.HasExited)
                {
                    // Waits up to 10000 ms for the new process to reach an idle input state.
                    m_serviceProcess.WaitForInputIdle(10000);
                }
                else
                {
                    Trace.WriteLine("Service process is unable to launch successfully!");
                }
            }
        }

        GC.KeepAlive(this);
    }

    T ConnectService<T>()
    {
        IClientChannel client2 = null;
        NetNamedPipeBinding binding = null;
        ChannelFactory<T> factory;
        EndpointAddress remoteAddress;
        string serviceAddress = null;

        remoteAddress = null;
        factory = null;
        client2 = null;

        binding = new NetNamedPipeBinding();
        // Named-pipe binding with transport security off; ServiceHelper supplies the address for
        // contract type T.
        binding.Security.Mode = NetNamedPipeSecurityMode.None;

        serviceAddress = ServiceHelper.GetServiceAddress<T>();
        remoteAddress = new EndpointAddress(serviceAddress);
        factory = new ChannelFactory<T>(binding, remoteAddress);

        // The proxy is opened immediately, so the cache receives a channel that is already Opened.
        T local2 = factory.CreateChannel();
        if (local2 != null)
        {
            client2 = (IClientChannel)local2;
            client2.OperationTimeout = TimeSpan.FromMinutes(10); // 10 Minutes
            client2.Open();
        }

        GC.KeepAlive(this);
        return local2;
    }

    T GetService<T>(ServiceType serviceType)
    {
        IClientChannel client = null;
        int value = (int)serviceType;

        Exception ex = null;

        // A cached channel is returned whatever its State; a faulted one makes the caller's call
        // throw, which sends it down its reconnect path.
        if (m_services.TryGetValue(value, out client))
        {
            try
            {
                GC.KeepAlive(this);
                return (T)client;
            }
            catch (Exception)
            {
                // This is reached only if the cast to T fails; the entry is dropped and a new
                // channel is opened.
                m_services.Remove(value);
            }
        }

        try
        {
            client = (IClientChannel)ConnectService<T>();
            m_services[value] = client;
        }
        catch (Exception e)
        {
            ex = e;
            Debug.WriteLine(ex.Message.ToString());
            // Connection errors are logged and then rethrown to the caller.
            throw;
        }

        GC.KeepAlive(this);
        return (T)client;
    }

    protected virtual void Dispose(bool disposing)
    {
        // Resources are released only on the path that starts in Dispose().
        if (disposing)
        {
            ReleaseResources();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
}
