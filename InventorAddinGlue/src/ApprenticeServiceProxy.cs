/*
 * Starts or attaches to the resolve service process and keeps one WCF named-pipe channel per
 * ServiceType in a cache. The constructor launches the process. EnsureServiceAvailability restarts
 * the process if it has exited, then reconnects a channel that is missing or not open, and turns
 * any failure into false. GetService returns a cached channel cast to the requested contract, or
 * opens and caches a new one. ConnectService builds every channel the same way before it is handed
 * out.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.ServiceModel;


partial class ApprenticeServiceProxy:IDisposable
{
    private Process m_serviceProcess;
    /// <summary>
    /// Keyed by the integer value of ServiceType; an entry is overwritten whenever a new channel is
    /// opened for that key.
    /// </summary>
    private Dictionary<int, IClientChannel> m_services = new Dictionary<int, IClientChannel>();

    public ApprenticeServiceProxy()
    {
        StartServiceProcess();
    }

    private bool EnsureServiceAvailability(ServiceType serviceType)
    {
        try
        {
            // A null process is left alone here; only one that has exited triggers
            // StartServiceProcess, which then attaches to a running instance or launches a new
            // one.
            if(m_serviceProcess != null && m_serviceProcess.HasExited)
            {
                // We've possibly shutdown the process underneath ourselves. Let's try and restart
                StartServiceProcess();
            }

            try
            {
                if (!ConnectServiceIfUnavailable(serviceType))
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message.ToString());
                return false;
            }
            return true;
        }
        catch (Exception ex)
        {
            Debug.WriteLine("Failed to obtain service...");
            Debug.WriteLine(ex.ToString());
            if (ex.InnerException != null)
            {
                Debug.WriteLine(ex.InnerException.ToString());
            }
            return false;
        }
    }

    private bool ConnectServiceIfUnavailable(ServiceType serviceType)
    {
        IClientChannel serviceConnect = null;

        // Only a stored, non-null channel in the Opened state is reused; a faulted or closed
        // channel falls through and is replaced below.
        if (m_services.TryGetValue((int)serviceType, out serviceConnect))
        {
            if(serviceConnect != null)
            {
                if(serviceConnect.State == CommunicationState.Opened)
                {
                    // Service exists, and connected.
                    return true;
                }
            }
        }

        //Hmm we have either have no reference, or connection lost
        // Let's try to make one
        try
        {
                        // The channel opened here uses the IRelatedDocumentsService contract and
                        // is stored under serviceType's key; if opening throws, the cache is left
                        // as it was and the method returns false.
                        serviceConnect = ConnectService<Connectivity.Resolve.ResolveService.IRelatedDocumentsService>() as IClientChannel;
                        m_services[(int)serviceType] = serviceConnect;                
        }
        catch (Exception ex)
        {
            Debug.WriteLine(ex.Message.ToString());
            return false;
        }
        return true;
    }

    private void StartServiceProcess()
    {
        if(m_serviceProcess != null)
        {
            // Refresh discards cached process information so that HasExited reflects the current
            // state; a process that is still running needs nothing more.
            m_serviceProcess.Refresh();

            if (!m_serviceProcess.HasExited) return;
        }

        string serviceExeName = "Connectivity.Resolve.ResolveService";
        // An already running process with this name is adopted instead of starting a second one;
        // the first match is used.
        var serviceProc = Process.GetProcessesByName(serviceExeName);
        if(serviceProc != null && serviceProc.Length>0)
        {
            m_serviceProcess = serviceProc[0];
        }
        else
        {

            // Launch our service
            string path = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            var startInfo = new ProcessStartInfo(Path.Combine(path, string.Format("{0}.exe", serviceExeName)));
            // Passes the current UI culture to the launched service, e.g. /language=en-US.
            startInfo.Arguments = string.Format("/language={0}", System.Globalization.CultureInfo.CurrentUICulture.Name);

            m_serviceProcess = System.Diagnostics.Process.Start(startInfo);

            if(m_serviceProcess != null)
            {
                // Process CreateProc failure   // exited 将进程状态引用值返回至现有的主机进程. 如果相关的过程不存在则返回true
                if (m_serviceProcess.HasExited)
                {
                    Trace.WriteLine("Service process is unable to launch successfully!");
                }
                else
                {
                    // Blocks for at most 10000 ms (ten seconds) while the new process reaches an
                    // idle message loop, before channels are opened against it.
                    m_serviceProcess.WaitForInputIdle(10000);
                }

            }
        }

    }


    private T ConnectService<T>()
    {
        T client = default(T);

        NetNamedPipeBinding netPipe = new NetNamedPipeBinding();
        netPipe.Security.Mode = NetNamedPipeSecurityMode.None;

        EndpointAddress resolveEndPoint = new EndpointAddress(Connectivity.Resolve.ResolveService.ServiceHelper.GetServiceAddress<T>());
                
        client = new ChannelFactory<T>(netPipe, resolveEndPoint).CreateChannel();
        if (client != null)
        {
            var chan = client as IClientChannel;
            if(chan != null)
            {
                chan.OperationTimeout = TimeSpan.FromMinutes(10);
                // Open runs synchronously, so a service that is not listening surfaces as an
                // exception, which the callers catch and log.
                chan.Open();
            }
        }
        return client;
    }

    /// <summary>
    /// Returns the cached channel when it casts to T; if the cast fails, the entry is dropped and a
    /// fresh channel for T is opened and cached. The cached channel's state is not checked.
    /// Connection failures are logged and rethrown rather than turned into false.
    /// </summary>
    private T GetService<T>(ServiceType serviceType)
    {
        IClientChannel sender = null;

        if (m_services.TryGetValue((int)serviceType, out sender))
        {
            try
            {
                return (T)sender;
            }
            catch (Exception)
            {
                m_services.Remove((int)serviceType);
            }
        }

        // We don't know about it!
        try
        {
            sender = ConnectService<T>() as IClientChannel;
            m_services[(int)serviceType] = sender;
        }
        catch(Exception ex)
        {
            Debug.WriteLine(ex.Message.ToString());
            throw;
        }
        return (T)sender;

    }

#region dispose
/// <summary>
/// Resources are released only when disposing is true, i.e. through Dispose(), which also
/// suppresses finalization.
/// </summary>
protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
{
	if(disposing)
	{
		this.ReleaseResources();
	}
}
public void Dispose()
{
	this.Dispose(true);
	GC.SuppressFinalize(this);
}

#endregion
}
