using System;
using System.Globalization;
using System.Threading;

namespace Autodesk.Common.Globalize
{

    /// <summary> Singleton that is responsible for determining when the culture changes from the operating system level.
    ///     Example: When a computer attached to a Remote Desktop Session changes its culture (not attached), we should respect
    ///              that change and ask AppDomainCultureSingletonBase to change based upon the change in the OS. </summary>
    internal class WatchFormatChange
    {
        /// <summary>
        /// Raised on a timer thread, so handlers must not assume the UI thread.
        /// </summary>
        public event EventHandler<FormatCultureChangedEventArgs> CultureChanged;

        private CultureInfo _CurrentCulture;

        private static Timer _CheckFormatLocaleTimer = null;
        /// <summary>
        /// Polling interval: 2.5 s, so 2500 ms.
        /// </summary>
        private static long _timerDurationMillisecs = (long)TimeSpan.FromSeconds(2.5).TotalMilliseconds;

        private static readonly Lazy<WatchFormatChange> lazy = new Lazy<WatchFormatChange>(() => new WatchFormatChange());

        /// <summary>
        /// Provides access so that unit tests can provide an implementation of a function
        /// instead of actually calling <see cref="NativeMethods.GetUserDefaultLCID"/>.
        /// </summary>
        private Func<uint> _GetUserDefaultLCID = NativeMethods.GetUserDefaultLCID;

        /// <summary>
        /// Constructor has been marked private to force singleton usage.
        /// </summary>
        private WatchFormatChange()
        {
            _CurrentCulture = this._GetCurrentFormatCulture();

            //Create the timer but do not start it, Watch.
            _CheckFormatLocaleTimer = new Timer(TimerCallback, null, Timeout.Infinite, Timeout.Infinite);
            _CheckFormatLocaleTimer.Change(_timerDurationMillisecs, Timeout.Infinite);
        }

        private static void TimerCallback(Object state)
        {
            var currentCulture = lazy.Value._GetCurrentFormatCulture();
            // object.Equals handles nulls, so a failed read (null) after a good one also counts as
            // a change.
            if (!object.Equals(currentCulture, lazy.Value._CurrentCulture))
            {
                try
                {
                    // Handler exceptions are swallowed so one failure cannot stop the polling
                    // loop.
                    if (lazy.Value.CultureChanged != null)
                    {
                        lazy.Value.CultureChanged( null, 
                            new FormatCultureChangedEventArgs(
                                new CultureChanged(lazy.Value._CurrentCulture, currentCulture)) );
                    }
                }
                catch
                {
                }

                // Updated even if a handler threw, so the same change is not reported again.
                lazy.Value._CurrentCulture = currentCulture;
            }

            if (_CheckFormatLocaleTimer != null)
            {
                _CheckFormatLocaleTimer.Change(_timerDurationMillisecs, Timeout.Infinite);
            }
        }

        private CultureInfo _GetCurrentFormatCulture()
        {
            CultureInfo cultureInfo = null;

            //OS
            try
            {
                // Any invalid or unsupported LCID yields null instead of throwing.
                cultureInfo = new CultureInfo(Convert.ToInt32(_GetUserDefaultLCID.Invoke()));
            }
            catch
            {
            }

            return cultureInfo;
        }

        /// <summary>
        /// Provides the system native method for mocking/testing.
        /// </summary>
        /// <param name="getUserDefaultLCID"></param>
        internal void Set_GetUserDefaultLCIDFuncForTestOnly(Func<uint> getUserDefaultLCID)
        {
            if (getUserDefaultLCID == null) throw new ArgumentNullException(nameof(getUserDefaultLCID));

            _GetUserDefaultLCID = getUserDefaultLCID;
        }

        public static WatchFormatChange Instance
        {
            get { return lazy.Value; }
        }
    }
}
