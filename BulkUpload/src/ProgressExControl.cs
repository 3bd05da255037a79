/*
 * A progress bar that is reset to zero with the item count as its maximum, then advanced by one on
 * each Step and repainted at once.
 */
using DevExpress.XtraEditors;

namespace BulkUpload
{
	public class ProgressExControl : ProgressBarControl, IProgress
	{
		public ProgressExControl()
		{

		}

		public void Initialize(int nCount)
		{
			if (this != null)
			{
				this.Position = 0;
				this.Properties.Step = 1;
				this.Properties.Minimum = 0;
				this.Properties.Maximum = nCount;
			}
		}

		public void Step()
		{
			if (this != null)
			{
				this.PerformStep();
				this.Update();
			}
		}
	}
}
