using System.Collections;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document
{
    /// <summary> Builds the restrictions dialog of a command's refused objects. </summary>
    public static class RestrictionUtil
    {
        /// <summary>
        /// A restrictions dialog (OK only) listing the restrictions: its title, the summary for one
        /// restriction or for several, and the extra information and list texts when given.
        /// </summary>
        public static RestrictionsDialog BuildRestrictionsForm(IList restrictions, string title, string singularText, string pluralText,
            string informationText, string listText)
        {
            RestrictionsDialog dialog = new RestrictionsDialog(restrictions);
            string summary = restrictions != null && restrictions.Count > 1 && !string.IsNullOrEmpty(pluralText) ? pluralText : singularText;
            dialog.SetMessagesExplicit(title, summary, listText, informationText);
            dialog.Buttons = RestrictionsDialog.ButtonConfiguration.OK;
            dialog.Type = RestrictionsDialog.DialogType.Restriction;
            return dialog;
        }

        /// <summary>
        /// A restrictions dialog for a command on part of the selection: with a question (some
        /// selected objects are not restricted) it asks Yes or No, showing the extended text of
        /// how many of the selected objects are restricted; without one it only informs (OK).
        /// </summary>
        public static RestrictionsDialog BuildRestrictionsFormExt(IList restrictions, string title, string singularText, string pluralText,
            string questionText, string listText, string extendedPluralText, string extendedQuestionText, int selectedCount, int restrictedCount)
        {
            RestrictionsDialog dialog = new RestrictionsDialog(restrictions);
            string summary = restrictedCount > 1 ? pluralText : singularText;
            if (questionText == null)
            {
                dialog.SetMessagesExplicit(title, summary, listText, null);
                dialog.Buttons = RestrictionsDialog.ButtonConfiguration.OK;
                dialog.Type = RestrictionsDialog.DialogType.Restriction;
            }
            else
            {
                string details = restrictedCount > 1 && restrictedCount < selectedCount ? extendedPluralText + "\n" + extendedQuestionText : questionText;
                dialog.SetMessagesExplicit(title, summary, listText, details);
                dialog.Buttons = RestrictionsDialog.ButtonConfiguration.YesNo;
                dialog.Type = RestrictionsDialog.DialogType.Question;
            }
            return dialog;
        }
    }
}
