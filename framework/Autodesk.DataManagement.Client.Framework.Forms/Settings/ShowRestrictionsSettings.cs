using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Currency;

namespace Autodesk.DataManagement.Client.Framework.Forms.Settings
{
    /// <summary> What a restrictions dialog shows: its title, icon, description and the restrictions listed. </summary>
    public class ShowRestrictionsSettings
    {
        public enum IconType
        {
            Error,
            Warning,
            Stop,
            ERROR = Error
        }

        public ShowRestrictionsSettings(string title, IconType icon)
        {
            Title = title;
            Icon = icon;
            Restrictions = new List<Restriction>();
        }

        public string Title { get; private set; }

        public IconType Icon { get; private set; }

        public string Description { get; private set; }

        public string DetailedDescription { get; private set; }

        public List<Restriction> Restrictions { get; private set; }

        public void AddRestriction(Restriction restriction)
        {
            Restrictions.Add(restriction);
        }

        /// <summary> The heading above the restrictions. </summary>
        public string GridLabel { get; set; }

        /// <summary> The question asked when the user may go on despite the restrictions (null: they may not). </summary>
        public string ContinuationMessage { get; private set; }

        public void AllowContinuation(string message)
        {
            ContinuationMessage = message;
        }

        public void SetDescription(string description, string detailedDescription)
        {
            Description = description;
            DetailedDescription = detailedDescription;
        }
    }
}
