using System;
using System.Globalization;

namespace Autodesk.Common.Globalize
{
    /// <summary>
    /// Event arguments for culture changed events.
    /// </summary>
    public class CultureChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets data describing a change in format culture.
        /// </summary>
        public CultureChanged Format { get; private set; }

        /// <summary>
        /// Gets data describing a change in language culture.
        /// </summary>
        public CultureChanged Language { get; private set; }

        /// <summary>
        /// Neither argument is checked, so Format or Language may be null when only one kind of
        /// culture changed.
        /// </summary>
        public CultureChangedEventArgs(CultureChanged format, CultureChanged language)
        {
            this.Format = format;
            this.Language = language;
        }

    }

    /// <summary>
    /// Class describing a previous and current culture.
    /// </summary>
    public class CultureChanged
    {
        /// <summary>
        /// Gets the previous CultureInfo.
        /// </summary>
        public CultureInfo Previous { get; private set; }

        /// <summary>
        /// Gets the current CultureInfo.
        /// </summary>
        public CultureInfo Current { get; private set; }

        /// <summary>
        /// Both values are stored as given; nothing checks that previous differs from current or
        /// that either is non-null.
        /// </summary>
        public CultureChanged(CultureInfo previous, CultureInfo current)
        {
            this.Previous = previous;
            this.Current = current;
        }
    }
}
