// Stand-in for DevExpress.XtraEditors.TextEdit's edit value: the text, with its change event.
using System;

namespace DevExpress.XtraEditors
{
    public partial class TextEdit : BaseControl
    {
        public string ToolTip { get; set; }

        public event EventHandler EditValueChanged;

        public object EditValue
        {
            get { return Text; }
            set { Text = value == null ? string.Empty : value.ToString(); }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (EditValueChanged != null)
                EditValueChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>What every editor has, for code that handles any editor.</summary>
    public partial interface BaseControl
    {
        string ToolTip { get; set; }
    }
}
