// Stand-in for DevExpress.XtraEditors.SimpleButton: a Windows Forms button.
using System;
using System.Reflection;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public partial class SimpleButton : Button
    {
        /// <summary> Mono's own field behind Form.DialogResult (its setter closes a modal form at once). </summary>
        private static readonly FieldInfo s_formResult = typeof(Form).GetField("dialog_result", BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>
        /// As the editor does: the form holds the button's result while Click runs, and a modal
        /// form closes after the handlers, unless one of them set the result back to None. Mono's
        /// button closes a modal form as soon as it gives it the result, before Click.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            Form form = FindForm();
            DialogResult result = DialogResult;
            if (result == DialogResult.None || form == null || !form.Modal || s_formResult == null)
            {
                base.OnClick(e);
                return;
            }
            s_formResult.SetValue(form, result);
            DialogResult = DialogResult.None;
            try
            {
                base.OnClick(e);
            }
            finally
            {
                DialogResult = result;
            }
            if (form.DialogResult == result)
            {
                s_formResult.SetValue(form, DialogResult.None);
                form.DialogResult = result;
            }
        }
    }
}
