using System;
using System.Globalization;

namespace Autodesk.Common.Globalize
{
    /// <summary>
    /// Class representing mutable settings for the language.
    /// </summary>
    public class LanguageCultureSettings : ICloneable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LanguageCultureSettings"/> class.
        /// </summary>
        public LanguageCultureSettings(CultureAssignment cultureAssignmentSetting)
        {
            // A new instance has no specified culture, so the current culture applies until one is
            // set.
            this.CultureAssignmentSetting = cultureAssignmentSetting;
            this.SpecifiedCultureName = null;
        }

        /// <summary>
        /// Gets the way a culture is assigned ("Specify" or "FollowLanguageSettings" or "OperatingSystemChoice").
        /// </summary>
        public CultureAssignment CultureAssignmentSetting { get; private set; }

        /// <summary>
        /// Gets or sets the name of a CultureInfo class used for formatting, or <c>NULL</c> if the current culture should be used to format.
        /// </summary>
        public string SpecifiedCultureName
        {
            get
            {
                return this._specifiedCultureName;
            }

            set
            {
                // This will throw an exception on error (i.e. culture is not valid),
                // otherwise it does nothing but that's ok.
                if (value != null) CultureInfo.GetCultureInfo(value);
                this._specifiedCultureName = value;
            }
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// It doesn't create deeps copy since all of the members are immutable or value types.
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // The copy goes through the validating setter. A null name skips validation, as in the
            // constructor.
            return new LanguageCultureSettings(this.CultureAssignmentSetting)
            {
                SpecifiedCultureName = this.SpecifiedCultureName
            };
        }

        private string _specifiedCultureName;
    }
}
