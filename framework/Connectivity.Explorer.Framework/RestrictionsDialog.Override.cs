namespace Connectivity.Explorer.Framework
{
    public partial class RestrictionsDialog
    {
        /// <summary>
        /// Sets the texts; with an override text the user may go ahead despite the restrictions
        /// (Yes), and the text and its warning are shown under the summary.
        /// </summary>
        public void SetMessagesExplicitWithOverride(string title, string summary, string detailsTitle, string details, string overrideText, string overrideWarning)
        {
            if (string.IsNullOrEmpty(overrideText))
            {
                SetMessagesExplicit(title, summary, detailsTitle, details);
                return;
            }
            string text = string.IsNullOrEmpty(overrideWarning) ? overrideText : overrideText + "\n" + overrideWarning;
            SetMessagesExplicit(title, summary, detailsTitle, string.IsNullOrEmpty(details) ? text : details + "\n" + text);
            Buttons = ButtonConfiguration.YesNo;
        }
    }
}
