/*
 * Logs a warning for each process that RestartManager reports as holding a given file, or a plain
 * message when the file does not exist.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.Log;
using JALVIREX.Common.Utils;

namespace JALVIREX.Addins.FileServices.AutoCAD.Util
{    
    internal class LockingProcessFinder
    {
        /// <summary>
        /// Logs a message and returns false for a missing file, so the caller skips the process
        /// lookup entirely.
        /// </summary>
        private static bool FileExists (string filePath)
        {
            if (!File.Exists(filePath))
            {
                Logging.LogMessage("Trying to check non-existent file " + filePath + " in PostFileOpConditionChecker");
                return false;
            }
            return true;
        }

        public static void LogProcessesUsingFile (string filePath)
        {
            if (FileExists(filePath))
            {
                try
                {
                    // Any exception from the lookup or from reading process details, such as
                    // MainModule, ends the loop. It is logged once with the file path, so
                    // processes after the failing one are not reported.
                    foreach (var process in RestartManager.GetProcessesUsingFile(filePath))
                    {
                        var properties = new Dictionary<string, object>();
                        properties.Add("File", filePath);
                        properties.Add("ProcessName", process.ProcessName);
                        properties.Add("ProcessPath", process.MainModule.FileName);
                        properties.Add("ProcessId", process.Id);

                        Logging.LogWarning(string.Format("The file {0} is currently in-use by {1} (PID {2})", filePath, process.ProcessName, process.Id),
                            properties);
                    }
                }
                catch (Exception exception)
                {
                    var properties = new Dictionary<string, object>();
                    properties.Add("Message", "Error logging process using " + filePath + " after UpdateReferences");
                    properties.Add("File", filePath);
                    Logging.LogException(exception, properties);
                }
            }
        }
    }
}
