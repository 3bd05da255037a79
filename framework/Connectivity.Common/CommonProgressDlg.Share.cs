namespace Connectivity.Common
{
    public partial class CommonProgressDlg
    {
        /// <summary> A progress dialog with its title and three lines of text set up front. </summary>
        public CommonProgressDlg(string title, string text1, string text2, string text3, bool marquee)
            : this(title, text1)
        {
            Text2 = text2;
            Text3 = text3;
            ShowProgress(0);
        }
    }
}
