/*
 * Reports which host process the code runs in by comparing the current process name, and supplies
 * the user, machine and a fresh GUID used as request headers.
 */
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl
{
	[ActiveClass(typeof(ISystemEnv))]
	public class SystemEnv : ISystemEnv
	{
		#region --- Properties ---

        public SystemEnv()
        {
            
        }
				
		/// <summary>
		/// Virtual so a subclass can substitute the name that the three Is... checks compare
		/// against.
		/// </summary>
		protected virtual string _GetRunningProcessName()
		{
			return Process.GetCurrentProcess().ProcessName;
		}
		
		public bool IsInRevit()
		{
			// Return true, if the running process is "Revit.exe"
			return (string.Compare(_GetRunningProcessName(), "Revit.exe", true) == 0);
		}

        public bool IsInVaultExplorer()
        {
            // Return true, if the running process contains "vltexplorer"
            return (_GetRunningProcessName().IndexOf("vltexplorer", StringComparison.OrdinalIgnoreCase) >= 0);
        }

        public bool IsInJobProcessor()
		{
			// Return true, if the running process is "JobProcessor.exe"
			string processName = _GetRunningProcessName();
			// Both forms, with and without ".exe", are accepted, ignoring case.
			return (string.Compare(processName, "JobProcessor", true) == 0) || (string.Compare(processName, "JobProcessor.exe", true) == 0);
		}

		public string GetUserName()
		{
			return Environment.UserName;
		}
		
		public string GetUserMachineName()
		{
			return Environment.MachineName;
		}

		public string GetGUID()
		{
			return Guid.NewGuid().ToString();
		}
		#endregion
	}
}
