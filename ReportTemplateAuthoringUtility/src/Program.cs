/*
 * Enables visual styles, then runs the main form until it closes.
 */
namespace ReportTemplateAuthoringUtility
{
	using System;
	using System.Windows.Forms;

	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new MainForm());
		}
	}
}
