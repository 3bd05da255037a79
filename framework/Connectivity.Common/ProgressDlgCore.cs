using System.ComponentModel;
using System.Windows.Forms;

namespace Connectivity.Common
{
    /// <summary> The part of a progress dialog that the work sees: its argument and its DoWork handlers. </summary>
    public class ProgressDlgCore : Form
    {
        public event DoWorkEventHandler DoWork;

        /// <summary> What the work is started with (DoWorkEventArgs.Argument). </summary>
        public object Argument { get; set; }

        protected void OnDoWork(DoWorkEventArgs e)
        {
            if (DoWork != null)
                DoWork(this, e);
        }
    }

    /// <summary> Whether the user asked the work to stop. </summary>
    public interface IBaseProgressStatus
    {
        bool CancellationPending { get; }
    }

    public partial class CommonProgressDlg : IBaseProgressStatus
    {
        /// <summary> A progress dialog with its title and three lines of text set up front. </summary>
        public CommonProgressDlg(string title, string text1, string text2, string text3)
            : this(title, text1, text2, text3, false)
        {
        }
    }
}
