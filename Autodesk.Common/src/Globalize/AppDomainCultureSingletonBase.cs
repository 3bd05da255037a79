using System;
using System.Globalization;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;

namespace Autodesk.Common.Globalize
{
    /// <summary>
    /// Generic singleton base: T is the derived type, built once per AppDomain through a non-public
    /// constructor. Culture state it sets is process-wide, so every change goes through one lock.
    /// </summary>
    public abstract class AppDomainCultureSingletonBase<T> where T : class
    {
        /// <summary>
        /// Set when the method <see cref="_GatherSupportedLanguageCultures"/> is called.
        /// <para></para> Used only so application can switch the language(s) without restart.
        /// </summary>
        private static bool _foundInstalledCultures = false;

        /// <summary>
        /// Lock for setting the culture(s) -- "Global" state in .NET
        /// <para>Force single threaded set of culture.</para>
        /// </summary>
        private static object _applyCultureSettingsLock = new object();

        /// <summary>
        /// Backing to the current thread culture. 
        /// </summary>
        private FormatCultureSettings _formatCultureSettings;
        private LanguageCultureSettings _languageCultureSettings;

        /// <summary>
        /// Backing field for the list of supported language cultures.
        /// </summary>
        private static List<CultureInfo> _supportedLanguageCultures = new List<CultureInfo>();

        /// <summary>
        /// When first applying thread culture, we want to always apply it.  Otherwise will get an exception.
        /// </summary>
        private bool _firstFormatApply = true;
        private bool _firstLanguageApply = true;
        /// <summary>
        /// This is an instance of the calling assemblies. This usage was added to support C++ add-ins which
        /// needed to use the calling .DLL to get the proper assembly path.
        /// </summary>
        private Assembly _callingAssembly { get; set; }

        /// <summary>
        /// Protected constructor. Sets up value change watcher and format watcher and saves calling assemblies.
        /// </summary>
        protected AppDomainCultureSingletonBase()
        {
            // Format culture starts from the operating system and follows later OS changes until
            // settings say otherwise.
            _formatCultureSettings = new FormatCultureSettings(CultureAssignment.OperatingSystem);
            _formatCultureSettings.RespectOperatingSystemChange = true;
            _languageCultureSettings = new LanguageCultureSettings(CultureAssignment.OperatingSystem);

            // GetCallingAssembly must run here, in the constructor, so the recorded assembly is
            // the one that triggered creation; its location drives the satellite resource search.
            _callingAssembly = Assembly.GetCallingAssembly();

            // Subscribing here ties this instance to the watcher for its lifetime; _Dispose
            // removes the handler.
            WatchFormatChange.Instance.CultureChanged += WatchFormatChange_CultureChanged;
        }

        /// <summary>
        /// Utility method to create an instance of the type.
        /// </summary>
        /// <returns></returns>
        private static T CreateInstanceOfT()
        {
            // nonPublic is required because derived singletons hide their constructors.
            return Activator.CreateInstance(typeof(T), nonPublic: true) as T;
        }

        /// <summary>
        /// Handles the logic on finding the installed language cultures of the calling application.
        /// </summary>
        private void _GatherSupportedLanguageCultures()
        {
            // Runs at most once per AppDomain; later calls reuse the cached list even if
            // directories change.
            if (!_foundInstalledCultures)
            {
                CultureInfo cultureInfo = new CultureInfo( "" );
                var callingPath = this._GetExecutingAssemblyPath;
                // Each subfolder beside the calling assembly is a candidate culture folder, e.g.
                // "fr-FR".
                var subdirectoryEntries = Directory.GetDirectories(Path.GetDirectoryName(callingPath));
                foreach (var subdirectory in subdirectoryEntries)
                {
                    try
                    {
                        var directory = new DirectoryInfo(subdirectory);
                        // Folder names that are not culture names throw ArgumentException and are
                        // skipped.
                        cultureInfo = CultureInfo.GetCultureInfo( directory.Name );

                        // A culture counts only if the folder holds
                        // "<AssemblyName>.resources.dll"; an empty culture folder is ignored.
                        if (directory.GetFiles(Path.GetFileNameWithoutExtension(callingPath) + ".resources.dll").Length != 0)
                        {
                            _supportedLanguageCultures.Add(cultureInfo);
                        }
                    }
                    catch (ArgumentException)
                    {
                        //Name of directory is not a valid language (i.e. lang directory may not exist?).
                    }
                }

                _foundInstalledCultures = true;
            }
        }

        /// <summary>
        /// Gets the path of the executing assembly directory.
        /// </summary>
        private string _GetExecutingAssemblyPath
        {
            get
            {
                // CodeBase is a file URI; converting through UriBuilder and unescaping turns "%20"
                // back into spaces for file system use.
                var uriPath = new UriBuilder(new Uri(_callingAssembly.CodeBase));
                return Uri.UnescapeDataString(uriPath.Path);
            }
        }

        /// <summary>
        /// Overload used by the OS watcher: it applies a format culture already resolved, bypassing
        /// settings lookup.
        /// </summary>
        private void _SetCultures(CultureChanged formatSettings, LanguageCultureSettings langSettings)
        {
            lock (_applyCultureSettingsLock)
            {
                // Format is applied before language; the event fires once with both results, and
                // only if either one changed.
                var formatChanged = _SetFormatCulture(formatSettings);

                var languageChanged = _SetLanguageCulture(langSettings);

                //If the culture(s) actually changed raise event.
                if (null != formatChanged || null != languageChanged)
                {
                    if (CultureChanged != null)
                    {
                        // Raised while the lock is held, so handlers that call back into
                        // ApplyCultureSettings run on the same thread and re-enter the lock.
                        CultureChanged(this, new CultureChangedEventArgs(formatChanged, languageChanged));
                    }
                }
            }
        }

        private void _SetCultures(FormatCultureSettings formatSettings, LanguageCultureSettings langSettings)
        {
            lock (_applyCultureSettingsLock)
            {
                var formatChanged = _SetFormatCulture(formatSettings);

                var languageChanged = _SetLanguageCulture(langSettings);

                //If the culture(s) actually changed raise event.
                if (null != formatChanged || null != languageChanged)
                {
                    if (CultureChanged != null)
                    {
                        CultureChanged(this, new CultureChangedEventArgs(formatChanged, languageChanged));
                    }
                }
            }
        }

        /// <summary>
        /// Applies and raises an event if culture changed.
        /// </summary>
        /// <param name="cultureChanged"></param>
        /// <returns></returns>
        private CultureChanged _SetFormatCulture(CultureChanged cultureChanged)
        {
            // A null Current means the OS culture could not be read; nothing is applied, but the
            // cached name is still refreshed.
            var cultureInfo = cultureChanged.Current;
            CultureChanged result = null;

            //If the culture is specified, use it.
            if (cultureInfo != null)
            {
                result = new CultureChanged(cultureChanged.Previous, cultureInfo);

                // Cached data is cleared before replacing so number and date formats read fresh
                // values from the OS.
                CultureInfo.CurrentCulture.ClearCachedData();
                Thread.CurrentThread.CurrentCulture.ClearCachedData();

                // Default is set as well as the thread value so threads created later pick up the
                // same culture.
                CultureInfo.DefaultThreadCurrentCulture = cultureInfo;

                //- Set current thread culture.
                Thread.CurrentThread.CurrentCulture = cultureInfo;
            }

            CurrentFormatCultureName = CultureInfo.CurrentCulture.Name;

            return result;
        }

        /// <summary>
        /// Applies and raises an event if culture changed.
        /// </summary>
        /// <param name="formatSettings">User settings</param>
        /// <returns></returns>
        private CultureChanged _SetFormatCulture(FormatCultureSettings formatSettings)
        {
            //If currentCulture has a value, we have first attempted to set the culture(s) from
            //user settings or configuration file.  It should not be overwritten.
            if (formatSettings != null)
            {
                // Null keeps the previous settings, which lets callers change only one of format
                // or language.
                _formatCultureSettings = formatSettings;
            }

            CultureInfo cultureInfo = null;
            try
            {
                //specified in settings file.
                if (_formatCultureSettings.CultureAssignmentSetting == CultureAssignment.Specified && !string.IsNullOrWhiteSpace(_formatCultureSettings.SpecifiedCultureName))
                {
                    try
                    {
                        cultureInfo = CultureInfo.GetCultureInfo(_formatCultureSettings.SpecifiedCultureName);
                    }
                    catch
                    {
                    }
                }

                //OS level
                if (cultureInfo == null)
                {
                    // Fallback to the user's OS locale; any failure leaves cultureInfo null and
                    // the culture unchanged.
                    cultureInfo = new CultureInfo(Convert.ToInt32(NativeMethods.GetUserDefaultLCID()));
                }
            }
            catch
            {
            }

            //- Check if culture needs to be set.
            CultureChanged result = null;
            if (cultureInfo != null)
            {
                // The first apply always runs so the defaults for new threads are set even when
                // the culture already matches.
                if (_firstFormatApply || (CultureInfo.CurrentCulture != null && !CultureInfo.CurrentCulture.Equals(cultureInfo)))
                {
                    _firstFormatApply = false;

                    result = new CultureChanged(CultureInfo.CurrentCulture, cultureInfo);

                    CultureInfo.CurrentCulture.ClearCachedData();
                    Thread.CurrentThread.CurrentCulture.ClearCachedData();

                    CultureInfo.DefaultThreadCurrentCulture = cultureInfo;

                    //- Set current thread culture.
                    Thread.CurrentThread.CurrentCulture = cultureInfo;
                }
            }

            CurrentFormatCultureName = CultureInfo.CurrentCulture.Name;

            return result;
        }

        /// <summary>
        /// Applies and raises an event if culture changed.
        /// </summary>
        /// <param name="languageSettings">User settings</param>
        /// <returns></returns>
        private CultureChanged _SetLanguageCulture(LanguageCultureSettings languageSettings)
        {
            //If culture language has a value, we have first attempted to set the culture(s) from
            //user settings or configuration file.  It should not be overwritten.
            if (languageSettings != null)
            {
                _languageCultureSettings = languageSettings;
            }

            // Unlike format, language has no OS lookup: when no valid culture is specified, the
            // current UI culture is kept.
            CultureInfo cultureInfo = CultureInfo.CurrentUICulture;
            try
            {
                //specified in settings file.
                if (_languageCultureSettings.CultureAssignmentSetting == CultureAssignment.Specified && !string.IsNullOrWhiteSpace(_languageCultureSettings.SpecifiedCultureName))
                {
                    try
                    {
                        cultureInfo = CultureInfo.GetCultureInfo(_languageCultureSettings.SpecifiedCultureName);
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }

            //- Check if culture needs to be set.
            CultureChanged result = null;
            if (cultureInfo != null)
            {
                // Same rule as for format: the first call always applies, later ones only on a
                // real change.
                if (_firstLanguageApply || (CultureInfo.CurrentUICulture != null && !CultureInfo.CurrentUICulture.Equals(cultureInfo)))
                {
                    _firstLanguageApply = false;

                    result = new CultureChanged(CultureInfo.CurrentUICulture, cultureInfo);

                    CultureInfo.CurrentUICulture.ClearCachedData();
                    Thread.CurrentThread.CurrentUICulture.ClearCachedData();

                    CultureInfo.DefaultThreadCurrentUICulture = cultureInfo;

                    //- Set current thread culture.
                    Thread.CurrentThread.CurrentUICulture = cultureInfo;
                }
            }

            CurrentLanguageCultureName = CultureInfo.CurrentUICulture.Name;

            return result;
        }

        /// <summary>
        /// Handles user generated changes to format language culture(s).  Raises <see cref="CultureChanged"/>
        /// </summary>
        private void WatchFormatChange_CultureChanged(object sender, FormatCultureChangedEventArgs e)
        {
            // OS changes are ignored when the user chose a specific culture or turned off
            // following the OS.
            if (_formatCultureSettings.CultureAssignmentSetting != CultureAssignment.OperatingSystem ||
                _formatCultureSettings.RespectOperatingSystemChange == false)
            {
                return;
            }

            this._SetCultures(e.Format, null);
        }

        /// <summary>
        /// Do not call. Used only for testing to resets this singleton.
        /// <para></para> Affects testing <see cref="Instance"/> and <see cref="Initialize"/>
        /// </summary>
        private void _Dispose()
        {
            // Test-only reset: unhooks the watcher and replaces the lazy so the next Initialize
            // builds a fresh instance.
            if (!_lazy.IsValueCreated) { return; }

            WatchFormatChange.Instance.CultureChanged -= WatchFormatChange_CultureChanged;

            _lazy = new Lazy<T>(() => CreateInstanceOfT());
        }

        /// <summary>
        /// Global to this AppDomain. Hidden away to parallel the implementation of <see cref="AssemblyCultureSingletonBase{T}"/>
        /// </summary>
        private static Lazy<T> _lazy = new Lazy<T>(() => CreateInstanceOfT());

        /// <summary>
        /// Initializes this singleton, sets the current culture(s), and subscribes to
        /// a watcher responsible for determining culture changes in the operating system.
        /// </summary>
        public static void Initialize(FormatCultureSettings formatSettings = null, LanguageCultureSettings langSettings = null)
        {
            //All set, bail.
            if (_lazy.IsValueCreated && null == formatSettings && null == langSettings)
            {
                // A repeat call with no settings does nothing; passing settings re-applies them
                // even after initialization.
                return;
            }

            (_lazy.Value as AppDomainCultureSingletonBase<T>)._SetCultures(formatSettings, langSettings);
        }

        /// <summary>
        /// The single instance of this singleton object.
        /// </summary>
        public static T Instance
        {
            get
            {
                if (!_lazy.IsValueCreated)
                {
                    // Instance never creates the singleton; Initialize must run first.
                    throw new InvalidOperationException(
                        "Cannot Instance AssemblyCultureSingletonBase before the Initialize has been called.");
                }
                return _lazy.Value;
            }
        }



        /// <summary>
        /// Broadcast any time the format culture is set. Includes latest set values and previous.
        /// </summary>
        public static event EventHandler<CultureChangedEventArgs> CultureChanged;

        /// <summary>
        /// The thread's current format culture.
        /// </summary>
        public FormatCultureSettings FormatCultureSettings
        {
            get
            {
                // Returns a copy so callers cannot change the stored settings without going
                // through ApplyCultureSettings.
                return _formatCultureSettings.Clone() as FormatCultureSettings;
            }
        }

        /// <summary>
        /// The thread's current language culture.
        /// </summary>
        public LanguageCultureSettings LanguageCultureSettings
        {
            get
            {
                return _languageCultureSettings.Clone() as LanguageCultureSettings;
            }
        }

        /// <summary>
        /// The thread's current culture name. May be the empty string ("") (e.g. invariant or culture does not exist).
        /// </summary>

        public string CurrentFormatCultureName { get; private set; }

        public string CurrentLanguageCultureName { get; private set; }

        /// <summary>
        /// This is the list of actual directories that exist. So if a language type is found in the <see cref="GlobalizationSingleton{T}.SupportedCultures" />
        /// then this directory exists.
        /// </summary>
        public IList<CultureInfo> SupportedLanguageCultures
        {
            get
            {
                _GatherSupportedLanguageCultures();

                // Cultures are cloned so callers cannot alter the shared cached list or its
                // entries.
                return (new List<CultureInfo>(_supportedLanguageCultures.Select(x => x.Clone() as CultureInfo)));
            }
        }

        /// <summary>
        /// Returns all the available cultures on this machine framework.
        /// </summary>
        /// <value>
        /// The machine supported cultures.
        /// </value>
        public IList<CultureInfo> MachineFormatCultures
        {
            get
            {
                // Lists every culture the framework knows, not only those with installed
                // resources.
                return (new List<CultureInfo>(CultureInfo.GetCultures( CultureTypes.AllCultures ).Select(x => x.Clone() as CultureInfo)));
            }
        }

        /// <summary>
        /// Applies the culture settings to the current thread.
        /// </summary>
        public void ApplyCultureSettings(FormatCultureSettings formatSettings, LanguageCultureSettings languageSettings)
        {
            this._SetCultures(formatSettings, languageSettings);
        }


        /// <summary>
        /// Do not call. Used only for testing to resets this singleton.
        /// <para></para> Affects testing <see cref="Instance"/> and <see cref="Initialize"/>
        /// </summary>
        public static void Dispose()
        {
            if (!_lazy.IsValueCreated) { return; }

            (_lazy.Value as AppDomainCultureSingletonBase<T>)._Dispose();
        }
    }
}
