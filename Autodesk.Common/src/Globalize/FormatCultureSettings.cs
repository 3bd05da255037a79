using System;
using System.Globalization;

namespace Autodesk.Common.Globalize
{
    /// <summary>
    /// Class representing mutable settings for the format of data.
    /// </summary>
    public class FormatCultureSettings : ICloneable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FormatCultureSettings"/> class.
        /// </summary>
        public FormatCultureSettings(CultureAssignment cultureAssignmentSetting)
        {
            // A new instance has no specified culture and does not respect operating-system
            // culture changes.
            this.CultureAssignmentSetting = cultureAssignmentSetting;
            this.SpecifiedCultureName = null;
            this.RespectOperatingSystemChange = false;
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
                if ( value != null ) CultureInfo.GetCultureInfo(value);
                this._specifiedCultureName = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether an instance of the class respects discrepancies dued to culture change in an operating system.
        /// </summary>
        public bool RespectOperatingSystemChange { get; set; }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// It doesn't create deeps copy since all of the members are immutable or value types.
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // The initializer runs the setter again, so the culture name is revalidated; a value
            // that was accepted once is accepted again.
            return new FormatCultureSettings(this.CultureAssignmentSetting)
            {
                SpecifiedCultureName = this.SpecifiedCultureName,
                RespectOperatingSystemChange = this.RespectOperatingSystemChange,
            };
        }

        private string _specifiedCultureName;
    }
}
