/*
 * Opens the check-in settings dialog implemented in the native vaac_addin.arx module and returns
 * the native result as a Windows Forms DialogResult.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Connectivity.AutoCAD.Forms
{
	public class VaultCheckInSettingsDialog 
	{
		[DllImport ("vaac_addin.arx", CharSet=CharSet.Unicode)]
		private static extern IntPtr CAcadCheckInSettings_ShowDialog();

		#region Constructor

       public VaultCheckInSettingsDialog()
		{
		}

		#endregion

		#region public methods

        public DialogResult ShowDialog() {
            IntPtr dialogResult = CAcadCheckInSettings_ShowDialog();
            // The native pointer-sized return value is widened to long and cast directly to the
            // DialogResult enum.
            return (DialogResult)dialogResult.ToInt64();
        }
		#endregion
	}
}
