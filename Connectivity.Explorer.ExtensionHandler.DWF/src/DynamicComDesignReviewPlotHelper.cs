/*
 * Forwards each viewer plot operation to a separate helper executable in the x32 folder beside
 * this assembly. The calls go over a WCF channel whose endpoint name ends in the helper's process
 * id. Only SetDwfWrapperControlsExpressViewerControlSourcePath may start the helper. Every other
 * call looks up the remembered process and does nothing when it is gone, returning null or zero
 * bounds. The channel is cached with the process id it targets and is rebuilt when that id changes
 * or the channel leaves the Created or Opened state.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;

using IO = System.IO;

namespace Connectivity.Explorer.ExtensionHandler.DWF
{
    public class DynamicComDesignReviewPlotHelper : IDesignReviewPlotHelper, IDisposable
    {
        /// <summary>
        /// Id of the helper process last started or found; it is cleared when a lookup without
        /// create fails.
        /// </summary>
        private int? processId = null;
        private readonly string m_previewerLocation;
        private ChannelFactory<IDesignReviewPlotService> m_channelFactory;
        private IDesignReviewPlotService m_channel;
        /// <summary>
        /// Process id the cached channel was built for, compared with the requested id before the
        /// channel is reused.
        /// </summary>
        private int? m_channelProcessId;

        public DynamicComDesignReviewPlotHelper()
        {
            //Should be x32 bit previewer.
            m_previewerLocation = IO.Path.Combine(IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "x32\\DWFPreviewHandler.exe");

        }

        #region IDesignReviewPlotHelper
        public void SetDwfWrapperControlsExpressViewerControlSourcePath(string sourcePath)
        {
            GetDwfService(true)?.SetDwfWrapperControlsExpressViewerControlSourcePath(sourcePath);
        }

        public void WaitForPageLoaded()
        {
            GetDwfService()?.WaitForPageLoaded();
        }

        public void SetCurrentSection(string sectionTitle)
        {
            GetDwfService()?.SetCurrentSection(sectionTitle);
        }

        public void SetCurrentPage(string pageTitle)
        {
            GetDwfService()?.SetCurrentPage(pageTitle);
        }

        public string GetCurrentSectionTypeName()
        {
            return GetDwfService()?.GetCurrentSectionTypeName();
        }

        public void GetViewRect(out double left, out double bottom, out double right, out double top)
        {
            // Zeroed first so callers get an empty rectangle when no helper is running or no
            // channel can be built.
            left = 0;
            bottom = 0;
            right = 0;
            top = 0;
            GetDwfService()?.GetViewRect(out left, out bottom, out right, out top);
        }

        public void SetViewRect(double left, double bottom, double right, double top)
        {
            GetDwfService()?.SetViewRect(left, bottom, right, top);
        }

        public void ApplyColorSetting_RestoreColors()
        {
            GetDwfService()?.ApplyColorSetting_RestoreColors();
        }

        public void ApplyColorSetting_BlackAndWhite()
        {
            GetDwfService()?.ApplyColorSetting_BlackAndWhite();
        }

        public void ApplyColorSetting_ClearScale()
        {
            GetDwfService()?.ApplyColorSetting_ClearScale();
        }

        public void SetPaperColorToWhite()
        {
            GetDwfService()?.SetPaperColorToWhite();
        }

        public void Print(string fullFilename, double left, double right, double bottom, double top, double width, double height, bool is3dFile, string printPaperName, string device, int orientation, short numCopies, bool blackAndWhite)
        {
            GetDwfService()?.Print(fullFilename, left, right, bottom, top, width, height, is3dFile, printPaperName, device, orientation, numCopies, blackAndWhite);
        }

        public void SaveToBitmap(string bitmapFullPath, int width, int height)
        {
            GetDwfService()?.SaveToBitmap(bitmapFullPath, width, height);
        }
        #endregion//IDesignReviewPlotHelper

        #region IDisposable
        public void Dispose()
        {
            // Unload is sent only if the helper is still running, because GetDwfService is called
            // without create; the channel is then released either way.
            GetDwfService()?.Unload();
            ReleaseChannel();
        }

        private void ReleaseChannel()
        {
            (m_channel as ICommunicationObject)?.Abort();
            // Abort is used rather than Close, so releasing a faulted channel neither throws nor
            // waits.
            m_channelFactory?.Abort();
            m_channel = null;
            m_channelFactory = null;
            m_channelProcessId = null;
        }

        #endregion//IDisposable
        private IDesignReviewPlotService GetDwfService(bool create = false)
        {
            if (GetProcess(create) == null)
                return null;

            return GetDwfService(processId.Value);
        }
        private IDesignReviewPlotService GetDwfService(int id)
        {
            try
            {
                var channelState = (m_channel as ICommunicationObject)?.State;
                // A cached channel is reused only for the same process and while it is still
                // Created or Opened; anything else is aborted and replaced.
                if (m_channel != null && m_channelProcessId == id &&
                    (channelState == CommunicationState.Created || channelState == CommunicationState.Opened))
                    return m_channel;
                ReleaseChannel();

                var address = $"net.pipe://localhost/JALRANIXDwfPreviewHost{id}";
                // One-second open and close timeouts and one-minute send and receive timeouts
                // apply to every call made over this channel.
                System.ServiceModel.Channels.Binding netNamedPipeBinding = new NetNamedPipeBinding
                {
                    CloseTimeout = new TimeSpan(0, 0, 1),
                    OpenTimeout = new TimeSpan(0, 0, 1),
                    ReceiveTimeout = new TimeSpan(0, 1, 0),
                    SendTimeout = new TimeSpan(0, 1, 0),
                };
                // Mono's WCF has no named pipes: there the helper listens over TCP on this machine.
                if (Type.GetType("Mono.Runtime") != null)
                {
                    // The port is 9000 plus the id modulo 1000, so id 4321 uses port 9321.
                    address = $"net.tcp://localhost:{9000 + id % 1000}/JALRANIXDwfPreviewHost{id}";
                    netNamedPipeBinding = new NetTcpBinding { CloseTimeout = new TimeSpan(0, 0, 1), OpenTimeout = new TimeSpan(0, 0, 1), ReceiveTimeout = new TimeSpan(0, 1, 0), SendTimeout = new TimeSpan(0, 1, 0) };
                }

                m_channelFactory = new ChannelFactory<IDesignReviewPlotService>(netNamedPipeBinding);
                m_channel = m_channelFactory.CreateChannel(
                    new EndpointAddress(address));
                m_channelProcessId = id;
                return m_channel;
            }
            catch
            {
                //Can happen because webservice is killed
            }
            // Any failure while building the channel is swallowed and reported as null, which
            // every caller treats as no helper.
            return null;
        }

        private Process GetProcess(bool create)
        {
            Process result = null;

            //Try to get our process
            if (processId != null)
            {
                try
                {
                    // GetProcessById throws when no process has that id, and the catch leaves
                    // result null.
                    result = Process.GetProcessById(processId.Value);
                }
                catch
                {
                    //task is not available
                }
            }

            //This can mean that the task has crashed...
            //Testing to see if we are connected to it
            if (create)
            {
                // A missing or exited helper is replaced by a new hidden instance.
                // WaitForInputIdle waits for it to reach an idle input state before its id is
                // recorded.
                if (result == null || result.HasExited)
                {
                    result = new Process();
                    var startInfo = new ProcessStartInfo(m_previewerLocation)
                    {
                        UseShellExecute = false,
                        WindowStyle = ProcessWindowStyle.Hidden,
                    };
                    result.StartInfo = startInfo;
                    result.Start();
                    result.WaitForInputIdle();
                    processId = result.Id;

                    //Ping the task process to see if we can reconnect...
                    var newTask = Task.Run(() =>
                    {
                        // Pings up to 16 times, as times counts from 15 down to 0, with 100 ms
                        // pauses in between. That is about 1.6 seconds, and the method carries on
                        // even if no ping succeeds.
                        var times = 15;
                        while (times-- >= 0)
                        {
                            if (CheckConnection())
                            {
                                return;
                            }
                            Thread.Sleep(100);
                        }
                    });
                    Task.WaitAll(newTask);
                }
            }

            // Without create, a failed lookup clears processId, so later calls return null at
            // once.
            processId = result?.Id;

            return result;
        }

        bool CheckConnection()
        {
            if (!processId.HasValue)
                return false;

            try
            {
                var currentProcess = Process.GetCurrentProcess();

                // The helper is pinged with this process's id; an exception or a null channel
                // counts as not connected.
                return GetDwfService(processId.Value)?.Ping(currentProcess.Id) ?? false;
            }
            catch
            {
            }
            
            return false;
        }
    }
}
