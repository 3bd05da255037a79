namespace Connectivity.Common
{
    public partial class CommonProgressDlg
    {
        /// <summary> A progress dialog with one line of text. </summary>
        public CommonProgressDlg(string title, string text1, bool marquee)
            : this(title, text1, null, null, marquee)
        {
        }
    }
}
