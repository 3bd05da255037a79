/*
 * Prompt with two radio choices; StopAllJobs is true only when stopping all jobs is chosen.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace Connectivity.Explorer.BatchPlot
{
	public partial class StopPlotJobsPrompt : UserControl
	{
		public StopPlotJobsPrompt()
		{
			InitializeComponent();
		}

		[Browsable(false)]
		public bool StopAllJobs
		{
			get { return m_stopAllJobsRadioButton.Checked; }
		}
	}
}
