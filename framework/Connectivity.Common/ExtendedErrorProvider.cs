using System.Windows.Forms;

namespace Connectivity.Common
{
    /// <summary> The dialogs' error provider: shows an error icon beside a control whose input is wrong. </summary>
    public class ExtendedErrorProvider : ErrorProvider
    {
        private readonly System.Collections.Generic.List<Control> m_controls = new System.Collections.Generic.List<Control>();

        /// <summary> Sets (or with null or empty clears) the error of the control, remembering the order of the controls. </summary>
        public new void SetError(Control control, string value)
        {
            base.SetError(control, value);
            if (!m_controls.Contains(control))
                m_controls.Add(control);
        }

        /// <summary> Whether an error of the control also colours it; this provider shows the icon only and colours no control. </summary>
        public void SetColorChangeOnError(Control control, bool colorChange)
        {
        }

        public new void Clear()
        {
            base.Clear();
            m_controls.Clear();
        }

        /// <summary> True when a control has an error; when asked, the first such control gets the focus and its error is shown. </summary>
        public bool CheckForErrors(bool displayFirstError)
        {
            foreach (Control control in m_controls)
            {
                string error = GetError(control);
                if (string.IsNullOrEmpty(error))
                    continue;
                if (displayFirstError)
                {
                    control.Focus();
                    MessageBox.Show(control.FindForm(), error, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return true;
            }
            return false;
        }
    }
}
