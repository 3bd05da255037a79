/*
 * Turns a ShowRestrictionsSettings into one text block and shows it in a standard message box. The
 * box has Yes/No buttons when continuation is allowed and OK otherwise.
 */
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Settings;

namespace Autodesk.DataManagement.Client.Framework.Forms
{
    public static partial class Library
    {
        /// <summary> Shows the description and each restriction ("entity: reason") in a message box with the settings' title and icon. </summary>
        public static DialogResult ShowRestrictions(ShowRestrictionsSettings settings)
        {
            StringBuilder text = new StringBuilder();
            if (!string.IsNullOrEmpty(settings.Description))
                text.AppendLine(settings.Description);
            if (!string.IsNullOrEmpty(settings.DetailedDescription))
                text.AppendLine(settings.DetailedDescription);
            // A blank line separates the descriptions from the list only when both are present.
            if (text.Length > 0 && settings.Restrictions.Count > 0)
                text.AppendLine();
            if (!string.IsNullOrEmpty(settings.GridLabel))
                text.AppendLine(settings.GridLabel);
            // One line per restriction, e.g. entity "A.ipt" with reason "Locked" gives "A.ipt:
            // Locked".
            foreach (var restriction in settings.Restrictions)
                text.AppendLine(restriction.EntityName + ": " + restriction.RestrictionText);
            // Error, and any value that is not Warning or Stop, gives the error icon.
            MessageBoxIcon icon = settings.Icon == ShowRestrictionsSettings.IconType.Warning ? MessageBoxIcon.Warning
                : settings.Icon == ShowRestrictionsSettings.IconType.Stop ? MessageBoxIcon.Stop
                : MessageBoxIcon.Error;
            // The continuation question follows a blank line, and the user's Yes or No is returned
            // to the caller.
            if (settings.ContinuationMessage != null)
                return MessageBox.Show(Form.ActiveForm, text.AppendLine().Append(settings.ContinuationMessage).ToString(), settings.Title, MessageBoxButtons.YesNo, icon);
            return MessageBox.Show(Form.ActiveForm, text.ToString(), settings.Title, MessageBoxButtons.OK, icon);
        }
    }
}
