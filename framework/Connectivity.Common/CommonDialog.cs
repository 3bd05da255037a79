using System;
using System.Windows.Forms;

namespace Connectivity.Common
{
    /// <summary>
    /// Base of the client's dialogs: a help topic (HelpKeyword, shown by F1 or the help button
    /// through HelpRequested) and an optional remembered location.
    /// </summary>
    public partial class CommonDialog : Form
    {
        private static readonly System.Collections.Generic.Dictionary<string, System.Drawing.Point> s_locations =
            new System.Collections.Generic.Dictionary<string, System.Drawing.Point>();

        /// <summary> Holds the dialog's help settings; designers mark which controls show help. </summary>
        protected HelpProvider m_helpProviderDialog = new HelpProvider();

        public CommonDialog()
        {
            ShowInTaskbar = false;
            Load += XtraCommonDialog_Load;
            Closing += XtraCommonDialog_Closing;
        }

        /// <summary> Runs when the dialog loads; dialogs override it to fill their controls. </summary>
        protected virtual void XtraCommonDialog_Load(object sender, EventArgs e)
        {
        }

        /// <summary> Runs when the dialog is closing; dialogs override it to save or to cancel the close. </summary>
        protected virtual void XtraCommonDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary> Opens the help file (m_helpProviderDialog.HelpNamespace) at the dialog's topic; without one, nothing opens. </summary>
        public virtual void ShowHelp()
        {
            if (!string.IsNullOrEmpty(m_helpProviderDialog.HelpNamespace))
                Help.ShowHelp(this, m_helpProviderDialog.HelpNamespace, HelpNavigator.KeywordIndex, HelpKeyword);
        }

        /// <summary> The help topic of the dialog. </summary>
        public string HelpKeyword { get; set; }

        /// <summary> When set, the dialog opens where it was last closed in this session. </summary>
        public bool PersistLocation { get; set; }

        /// <summary> The name the location is remembered under; the dialog's type name when not set. </summary>
        public string PersistKey { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            System.Drawing.Point location;
            if (PersistLocation && s_locations.TryGetValue(PersistKey ?? GetType().FullName, out location))
            {
                StartPosition = FormStartPosition.Manual;
                Location = location;
            }
            base.OnLoad(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (PersistLocation)
                s_locations[PersistKey ?? GetType().FullName] = Location;
            base.OnFormClosed(e);
        }

        /// <summary> Marks a dialog that has no cancel button. </summary>
        [AttributeUsage(AttributeTargets.Class)]
        public class NoCancelButtonAttribute : Attribute
        {
        }
    }
}
