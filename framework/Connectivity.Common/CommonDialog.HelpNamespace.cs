namespace Connectivity.Common
{
    public partial class CommonDialog
    {
        /// <summary> The help file the dialog's help opens. </summary>
        public string HelpNamespace
        {
            get { return m_helpProviderDialog.HelpNamespace; }
            set { m_helpProviderDialog.HelpNamespace = value; }
        }
    }
}
