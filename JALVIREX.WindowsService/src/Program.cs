using System;
using System.ServiceProcess;
using System.Threading;

namespace JALVIREX.WindowsService
{
    /// <summary>
    /// Runs the file operations service: as a Windows service under the service control manager,
    /// or, from a console (and always under Mono, which has no service control manager here), in
    /// the foreground until Ctrl+C or Enter: the same start as OnStart (without asking a service
    /// control manager for time) and the same OnStop.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            var service = new JalvirexWindowsService();
            var console = Environment.UserInteractive || Type.GetType("Mono.Runtime") != null;
            if (!console)
            {
                ServiceBase.Run(service);
                return 0;
            }

            service.StartFromConsole(args);
            Console.WriteLine("File Operations System Service started. Press Ctrl+C to stop.");

            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            if (!Console.IsInputRedirected)
            {
                new Thread(() =>
                {
                    Console.ReadLine();
                    stop.Set();
                }) { IsBackground = true }.Start();
            }
            stop.WaitOne();

            service.StopFromConsole();
            return 0;
        }
    }

    public partial class JalvirexWindowsService
    {
        internal void StartFromConsole(string[] args)
        {
            InitializeFileOperationSystemAsync().Wait();
        }

        internal void StopFromConsole()
        {
            OnStop();
        }
    }
}
