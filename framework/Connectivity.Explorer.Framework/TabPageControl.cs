namespace Connectivity.Explorer.Framework
{
    /// <summary> A tab page of the main window's detail pane: its label and its help topic. </summary>
    public class TabPageControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary> The text of the tab. </summary>
        public virtual string Label
        {
            get { return Text; }
        }

        /// <summary> The help topic of the tab. </summary>
        public virtual string HelpContext
        {
            get { return null; }
        }

        /// <summary> Gives the page the view model it shows. </summary>
        public virtual void InitializeControl(object viewModel)
        {
        }
    }
}
