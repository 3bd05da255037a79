// Stand-in for DevExpress's editor validation arguments (DevExpress.XtraEditors.Controls): the value
// being committed, whether it is valid, and the message shown when not.
using System;

namespace DevExpress.XtraEditors.Controls
{
    public partial class BaseContainerValidateEditorEventArgs : EventArgs
    {
        public BaseContainerValidateEditorEventArgs(object value)
        {
            Value = value;
        }

        public object Value { get; set; }
        public bool Valid { get; set; } = true;
        public string ErrorText { get; set; }
    }
}
