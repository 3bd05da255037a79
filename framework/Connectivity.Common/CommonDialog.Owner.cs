using System;
using System.Windows.Forms;

namespace Connectivity.Common
{
    public partial class CommonDialog
    {
        private bool m_setOwnerIfNone = true;

        /// <summary> The product whose help the dialog's help opens. </summary>
        public string HelpProductName { get; set; }

        /// <summary> Whether a dialog shown without an owner takes the application's main window as its owner (on by default). </summary>
        public bool SetOwnerIfNone
        {
            get { return m_setOwnerIfNone; }
            set { m_setOwnerIfNone = value; }
        }

        protected override void OnShown(EventArgs e)
        {
            if (SetOwnerIfNone && Owner == null && Application.OpenForms.Count > 0 && Application.OpenForms[0] != this)
                Owner = Application.OpenForms[0];
            base.OnShown(e);
        }
    }
}
