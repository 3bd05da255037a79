/*
 * Opens the URL property through the shell, and does nothing when it is null or empty.
 */
using System;
using System.Diagnostics;

namespace Connectivity.Explorer.Framework
{
    /// <summary> Opens an address in the default browser. </summary>
    public class LaunchURLCommand : ExplorerCommand
    {
        public string URL { get; set; }

        public override void OnExecute(ExplorerCommandContext context)
        {
            if (string.IsNullOrEmpty(URL))
                return;
            try
            {
                Process.Start(URL);
            }
            catch (Exception e) when (e is System.ComponentModel.Win32Exception || e is System.IO.FileNotFoundException)
            {
                // Only shell failures and missing targets are caught and traced; any other
                // exception reaches the caller.
                Trace.WriteLine("The address " + URL + " could not be opened: " + e.Message);
            }
        }
    }
}
