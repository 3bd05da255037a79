/*
 * Form-specific container data that can hold a form's initial size constraints back until the
 * first scaling pass. The saved border style and minimum size are restored on the next pre-scale,
 * with the minimum scaled to the new absolute factor.
 */
using System;
using System.Windows.Forms;

namespace Autodesk.Windows.Forms
{
    internal sealed class FormData : ContainerExtensionData
    {
        private Form Form
        {
            get { return (Form)Component; }
        }

        protected override void OnPreContainerScale(ContainerScaleEventArgs e)
        {
            if (_workaroundInitialSize != null)
            {
                Form.FormBorderStyle = _workaroundInitialSize.Item1;
                // A saved minimum of 300x200 at absolute 1.5 becomes 450x300. Restoring before the
                // base call lets pre-scale handlers see the restored form.
                Form.MinimumSize = e.AbsoluteFactor.Scale(_workaroundInitialSize.Item2, ScaleFactorAction.Scale, ScaleFactorRounding.RoundAwayFromZero);
                _workaroundInitialSize = null;
            }

            base.OnPreContainerScale(e);
        }

        private Tuple<FormBorderStyle, System.Drawing.Size> _workaroundInitialSize;

        public void WorkaroundInitialSize()
        {
            // Without this check, a second call would save the already cleared values over the
            // originals.
            if (_workaroundInitialSize != null)
                return;

            _workaroundInitialSize = Tuple.Create(Form.FormBorderStyle, Form.MinimumSize);
            Form.MinimumSize = System.Drawing.Size.Empty;
            Form.FormBorderStyle = FormBorderStyle.None;
        }
    }
}
