/*
 * Windows Forms helpers: one recursively gives every button, group box and label in a control tree
 * the system-drawn flat style; the other masks the invalid-operation floating-point exception
 * through the C runtime.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Connectivity.AutoCAD.Forms
{
	class Util
	{
		const int _MCW_EM = 0x0008001F;
		const int _EM_INVALID = 0x00000010;

		[DllImport("msvcrt.dll")]
		private static extern int _controlfp(int IN_New, int IN_Mask);

		public static void SetFlatStyleSystem(Control parent)
		{
			foreach (Control c in parent.Controls)
			{
				ButtonBase ctl = c as ButtonBase;
				GroupBox gb = c as GroupBox;
				Label lb = c as Label;

				if (ctl != null)
				{
					ctl.FlatStyle = FlatStyle.System;
				}
				else if(gb != null)
				{
					gb.FlatStyle = FlatStyle.System;
				}
				else if(lb != null)
				{
					lb.FlatStyle = FlatStyle.System;
				}
				// Recursion also covers controls that matched above.
				SetFlatStyleSystem(c);
			}
		}

		public static void FixFPU()
		{
			_controlfp(_MCW_EM, _EM_INVALID);
		}

	}
}
