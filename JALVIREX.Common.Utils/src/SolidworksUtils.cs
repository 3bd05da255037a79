/*
 * Runs an external COM registration helper, elevated through the runas verb, with "True" to
 * register and "False" to unregister, and waits for it to exit. The helper is looked up two
 * folders above this assembly's directory. If it is missing or any exception occurs, nothing is
 * reported. Two static flags record what has run, and UnregisterCOM does nothing unless a helper
 * run has completed in this process.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace JALVIREX.Common.Utils
{
    public class SolidworksUtils
    {
        /// <summary>
        /// Set after any helper run that starts and exits, whatever its exit code, and never reset.
        /// </summary>
        protected static bool m_solidworksComRegisterSuccessfully = false;
        protected static bool m_registerSolidworksCOM = false;

        private SolidworksUtils()
        {
        }

        public static SolidworksUtils Instance
        {
            get
            {
                return _lazy.Value;
            }
        }

        protected static void InvokeComRegistrationApp(string register)
        {
            try
            {
                // Example: assembly folder C:\P\a\b resolves to
                // C:\P\Addins\…\ComRegistrationApp.exe.
                string comRegAppPath = Path.Combine(PathExtension.GetExecutingAssemblyDirectory(), @"..\..\Addins\SolidworksProvider\ComRegistrationApp.exe");
                comRegAppPath = Path.GetFullPath(comRegAppPath);

                if (File.Exists(comRegAppPath))
                {
                    string args = register;

                    using (var process = new Process())
                    {
                        process.StartInfo.FileName = comRegAppPath;
                        process.StartInfo.WorkingDirectory = PathExtension.GetExecutingAssemblyDirectory();
                        process.StartInfo.Arguments = args;
                        // Shell execution is required for the runas verb to apply.
                        process.StartInfo.UseShellExecute = true;
                        process.StartInfo.CreateNoWindow = true;
                        process.StartInfo.RedirectStandardOutput = false;
                        process.StartInfo.RedirectStandardInput = false;
                        process.StartInfo.RedirectStandardError = false;
                        process.StartInfo.Verb = "runas";
                        process.Start();
                        process.WaitForExit();
                        process.Close();

                        m_solidworksComRegisterSuccessfully = true;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public void RegisterCOM()
        {
            InvokeComRegistrationApp("True");
            // Set even when the helper was missing or failed to start.
            m_registerSolidworksCOM = true;
        }

        public void UnregisterCOM()
        {
            if (m_solidworksComRegisterSuccessfully)
            {
                InvokeComRegistrationApp("False");
                m_registerSolidworksCOM = false;
            }
        }

        private static readonly Lazy<SolidworksUtils> _lazy = new Lazy<SolidworksUtils>(() =>
        {
            return new SolidworksUtils();
        });

    }
}
