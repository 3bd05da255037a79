/*
 * Form-level entry points: default auto scaling, plus the initial-size hold that FormData releases
 * on the first scaling pass.
 */
using System.Windows.Forms;

namespace Autodesk.Windows.Forms
{
    public static class FormExtensions
    {
        /// <summary>
        /// The cast to ContainerControl in the body picks the container overload; without it,
        /// overload resolution would call this method again.
        /// </summary>
        public static void EnableDefaultAutoScale(this Form form, AutoScaleMode mode = AutoScaleMode.Dpi, bool workaroundInitialSize = true)
        {
            if (form == null)
                throw new System.ArgumentNullException(nameof(form));

            ((ContainerControl)form).EnableDefaultAutoScale(mode);

            if (workaroundInitialSize)
                form.WorkaroundInitialSize();
        }

        public static void WorkaroundInitialSize(this Form form)
        {
            if (form == null)
                throw new System.ArgumentNullException(nameof(form));

            ContainerExtensions.Collection.GetCreateData(form).WorkaroundInitialSize();
        }
    }
}
