/*
 * Static helpers about the running process and this assembly: the folder holding this framework
 * assembly, paths inside that folder, the process's main window handle and the assembly version.
 */
using System;
using System.IO;
using System.Reflection;
using Autodesk.DataManagement.Addin.Framework.Utilities;
using System.Diagnostics;
using Autodesk.DataManagement.Addin.Framework.Currency;

namespace Autodesk.DataManagement.Addin.Framework.Utilities
{
    public static class Application
    {
        private static Process _currentProc = null;

        public static string StartupPath  
        {
            // This is the location of the executing assembly, which is this framework assembly, so
            // files are resolved beside it and not necessarily beside the host executable.
            get { return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location); }
        }

        public static string GetFullPath(string fileName)
        {
            return Path.Combine(StartupPath, fileName);
        }

        public static bool HasMainWindow
        {
            get { return MainWindow != IntPtr.Zero; }
        }

        public static IntPtr MainWindow
        {
            get
            {
                // Any failure gives IntPtr.Zero, which HasMainWindow reads as no window.
                try { return CurrentProress.MainWindowHandle; }
                catch { return IntPtr.Zero; }
            }
        }

        public static Version AssemblyVersion
        {
            get
            {
                try { return Assembly.GetExecutingAssembly().GetName().Version; }
                catch { return null; }
            }
        }

        static Process CurrentProress 
        {
            get
            {
                if (_currentProc == null)
                    _currentProc = Process.GetCurrentProcess();
                return _currentProc; 
            }
        }
    }
}
