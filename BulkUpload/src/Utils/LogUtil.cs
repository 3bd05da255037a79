using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using BulkUpload.Logger;

namespace BulkUpload.Utils
{
    /// <summary>
    /// The tool's trace file (one per day, see BApplication.OnInit) and the memory check the scan and
    /// copy steps run before they go on.
    /// </summary>
    public class LogUtil
    {
        /// <summary>
        /// Private bytes from which the memory check warns (1.5 GB).
        /// </summary>
        private const long MemoryWarningBytes = 1536L * 1024 * 1024;

        private readonly object m_lock = new object();

        public string FilePath { get; set; }

        /// <summary>
        /// Set once the user has chosen to go on despite the memory warning.
        /// </summary>
        public static bool IgnoreMemoryWarning { get; set; }

        public void Log(string message, LogLevel level)
        {
            if (string.IsNullOrEmpty(FilePath))
                return;
            lock (m_lock)
            {
                try
                {
                    File.AppendAllText(FilePath, string.Format("{0:yyyy-MM-dd HH:mm:ss} [{1}] {2}{3}", DateTime.Now, level, message, Environment.NewLine));
                }
                catch (IOException)
                {
                    // A trace line that can't be written is dropped; tracing never stops a step.
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }

        public void Log(Exception exception)
        {
            Log(exception.ToString(), LogLevel.Error);
        }

        public void Log(string message, Exception exception)
        {
            Log(message + ": " + exception, LogLevel.Error);
        }

        public void LogProcessMemory()
        {
            Log("Process private memory: " + PrivateMemory() / 1024 + " KB", LogLevel.Level2);
        }

        /// <summary>
        /// Warns when the process uses more memory than the warning limit. OK goes on (and the
        /// caller stops asking), Cancel stops the step; None when there is nothing to warn about.
        /// </summary>
        public static DialogResult LogMemory()
        {
            long used = PrivateMemory();
            BApp.BApplication.Instance.LogFile.Log("Memory check: " + used / 1024 + " KB", LogLevel.Level2);
            if (used < MemoryWarningBytes)
                return DialogResult.None;
            return MessageBox.Show(GeneralUtils.ResourceUtil.GetString("IDS_OUTOFMEMORY_EXCEPTION_TEXT"),
                GeneralUtils.ResourceUtil.GetString("IDS_OUTOFMEMORY_EXCEPTION_CAPTION"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
        }

        private static long PrivateMemory()
        {
            using (Process process = Process.GetCurrentProcess())
                return process.PrivateMemorySize64;
        }
    }
}
