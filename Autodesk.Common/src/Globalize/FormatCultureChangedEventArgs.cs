using System;

namespace Autodesk.Common.Globalize
{
    /// <summary> Encapsulates culture changed (e.g. event bubbling) </summary>
    internal class FormatCultureChangedEventArgs : EventArgs
    {
        /// <summary>Changed format culture settings (casted to what it was changed to).</summary>
        public CultureChanged Format { get; private set; }

        /// <summary>
        /// Format carries the previous and new culture seen by the watcher; Current may be null
        /// when the OS read failed.
        /// </summary>
        public FormatCultureChangedEventArgs(CultureChanged format)
        {
            Format = format;
        }
    }
}
