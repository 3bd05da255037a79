/*
 * Connects Inventor's change-definition and change-processor mechanism to managed command classes,
 * and adds small helpers for registry options, content and theme state, and application details.
 * An EdmChangeRequest creates an EdmChangeProcessor and gives it its parent request, plus the
 * parent definition on the definition-driven path. It then binds the processor to an Inventor
 * ChangeProcessor, whose execute, read, write and terminate callbacks are registered with a native
 * transcript wrapper and forwarded to the request's virtual methods. On terminate the processor
 * has its request tear down, which detaches the processor, and replay-mode requests also notify
 * the definition. ConnectionOptionsUtil, the lazily created ContentHelper singleton and
 * EdmFrameworkUtil read shared state, chiefly the Inventor application held in EdmFrameworkUtil's
 * static field.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using Autodesk.DataManagement.Client.Framework.Vault.Settings;

namespace Connectivity.InventorAddin.EdmAddin
{
    #region EdmChangeDefinition

    /// <summary>Class to handle the add-in registration </summary>
    internal abstract partial class EdmChangeDefinition
    {
        #region Member variables

        /// <summary>
        /// Assigned only through the write-only InventorApplication property.
        /// </summary>
        protected Inventor.Application m_inventorApp = null;
        /// <summary>
        /// ExecuteChangeRequest and Detach both dereference this, so it must be set before either
        /// is called.
        /// </summary>
        protected Inventor.ChangeDefinition m_changeDef = null;
        /// <summary>
        /// Detach removes this handler from OnReplay; event removal matches the delegate instance,
        /// which is why the handler is kept in a field.
        /// </summary>
        private Inventor.ChangeDefinitionSink_OnReplayEventHandler ReplayHandler = null;

        #endregion Member variables

        #region Properties

        /// <summary> Returns Inventor Application object </summary>
        public Inventor.Application InventorApplication { set { m_inventorApp = value; } }

        #endregion Properties

        #region Protected methods

        /// <summary> Subclass to add the behavior </summary>
        /// <param name="changeProcessor"> a unique ChangeProcessor instance for the recording session </param>
        protected abstract void OnReplay(Inventor.NameValueMap Context, out Inventor.ChangeProcessor changeProcessor);

        #endregion Protected methods

        #region Public methods

        /// <summary>
        /// Asks this definition for a fresh Inventor processor and passes it, with this definition,
        /// to the request, which wraps it. The new processor also goes back to the caller through
        /// the out parameter, the same shape OnReplay returns.
        /// </summary>
        public void ExecuteChangeRequest(EdmChangeRequest changeRequest, out Inventor.ChangeProcessor changeProcessor)
        {
            changeProcessor = m_changeDef.CreateChangeProcessor();
            changeRequest.Execute(this, changeProcessor);
        }

        /// <summary> method to detach the remaining events. </summary>
        public void Detach()
        {
            m_changeDef.OnReplay -= ReplayHandler;
        }

        /// <summary>
        /// Called by EdmChangeProcessor.OnTerminate only when the request is marked as transcript
        /// replay and a parent definition was set; the base version does nothing.
        /// </summary>
        public virtual void TerminateReplay()
        {
        }

        #endregion Public methods
    }

    #endregion EdmChangeDefinition

    #region EdmChangeRequest

    /// <summary> Class to handle the recording and replay for one command </summary>
    /// <remarks>Subclass this to add the command behavior once it's selected by the user</remarks>
    internal class EdmChangeRequest
    {
        #region Member variables

        /// <summary>
        /// Read by EdmChangeProcessor.OnTerminate to decide whether the parent definition's
        /// TerminateReplay runs.
        /// </summary>
        protected bool m_bTranscriptReplay = false;
        /// <summary>
        /// The wrapper created by the latest Execute call; Terminate detaches it and sets this back
        /// to null.
        /// </summary>
        protected EdmChangeProcessor m_changeProcessor = null;

        #endregion Member variables

        #region Properties

        /// <summary>Query or update the transcript replay state of this change request </summary>
        public bool IsTranscriptReplay { get { return m_bTranscriptReplay; } set { m_bTranscriptReplay = value; } }

        #endregion Properties

        #region Public methods

        /// <summary>
        /// Definition-driven path: the wrapper gets both parents, so on terminate the request is
        /// torn down and, in replay mode, the definition is told as well.
        /// </summary>
        public void Execute(EdmChangeDefinition changeDefinition, Inventor.ChangeProcessor changeProcessorObj)
        {
            m_changeProcessor = new EdmChangeProcessor();
            //Note, the order is important - if the document activation resets the transaction
            //manager then we want the change definition to hook up back. Note, the other
            //order will cause the transaction protection to be lost.
            m_changeProcessor.SetParentRequest(this);
            m_changeProcessor.SetParentDefinition(changeDefinition);
            m_changeProcessor.Connect(changeProcessorObj);
        }

        /// <summary>
        /// Transcript path: no parent definition is set, so TerminateReplay never runs from here.
        /// Connect looks up the named definition, runs it natively and detaches in its finally
        /// block, so the wrapper has dropped its references by the time this returns.
        /// </summary>
        public void Execute(Inventor.Application appl, string changeDefiniton, Inventor._Document doc)
        {
            m_changeProcessor = new EdmChangeProcessor();
            m_changeProcessor.SetParentRequest(this);
            m_changeProcessor.Connect(appl, changeDefiniton, doc);
        }

        /// <summary>
        /// Safe to call repeatedly: a second call finds no wrapper and simply returns true. No path
        /// returns false.
        /// </summary>
        public bool Terminate()
        {
            if (m_changeProcessor != null)
            {
                m_changeProcessor.Detach();
                m_changeProcessor = null;
            }
            return true;
        }

        /// <summary> Subclass this to add the processToBeReplayed code for a given command </summary>
        public virtual void OnExecute(Inventor._Document doc, Inventor.NameValueMap Context)
        {
        }

        /// <summary> Subclass this to add the deserialization code for a given command </summary>
        public virtual void OnRead(Inventor._Document doc, System.IntPtr inStr, Inventor.NameValueMap Context)
        {
        }

        /// <summary> Subclass this to add the serialization code for a given command </summary>
        public virtual System.IntPtr OnWrite(Inventor._Document doc, Inventor.NameValueMap Context)
        {
            // The base version writes nothing and returns a zero pointer, the same value
            // EdmChangeProcessor.OnWrite returns when transcripting is off.
            return System.IntPtr.Zero;
        }

        #endregion Public methods
    }

    #endregion EdmChangeRequest

    #region EdmChangeProcessor

    /// <summary>
    /// Wraps one Inventor change processor and routes its native callbacks to the owning
    /// EdmChangeRequest, holding the delegates that the native wrapper calls.
    /// </summary>
    internal class EdmChangeProcessor
    {
        #region Protected variables

        protected Inventor.Application m_inventorApp = null;
        protected Inventor.ChangeProcessor m_changeProcessor = null; //The change Processor for this change processor
        protected EdmChangeDefinition m_parentChangeDef = null;	//The change definition that is recording and reply
        protected EdmChangeRequest m_parentChangeRequest = null;
        /// <summary>
        /// These four delegate fields are filled together in SetBaseProcessor and are what
        /// TranscriptCallBacks receives; Detach leaves them set.
        /// </summary>
        private ChangeProcessorOnExecute m_onExecute = null;
        private ChangeProcessorOnReadFromScript m_onRead = null;
        private ChangeProcessorOnWriteToScript m_onWrite = null;
        private ChangeProcessorOnTerminate m_onTerminate = null;

        #endregion Protected variables

        #region Delegate definitions

        // The following declare the delegates for the C API
        public delegate void ChangeProcessorOnExecute(
            Inventor._Document Document,
            Inventor.NameValueMap Context);

        public delegate void ChangeProcessorOnReadFromScript(
            Inventor._Document Document,
            System.IntPtr Inputs,
            Inventor.NameValueMap Context);

        public delegate void ChangeProcessorOnTerminate();

        public delegate System.IntPtr ChangeProcessorOnWriteToScript(
            Inventor._Document Document,
            Inventor.NameValueMap context);

        #endregion Delegate definitions

        #region Transcript Wrapper

        /// <summary>
        /// Native library that both imports below resolve against on first call.
        /// </summary>
        private const string EdmTranscriptWrapper = "EdmTranscriptWrapper.dll";

        /// <summary>
        /// Runs a processor natively; used only by the transcript Connect, after its callbacks have
        /// been registered.
        /// </summary>
        [DllImport(EdmTranscriptWrapper, EntryPoint = "TranscriptExecute")]
        private static extern void TranscriptExecute(Inventor.ChangeProcessorObject t);

        /// <summary>
        /// The four callbacks map in order: f1 execute, f2 read from script, f3 write to script, f4
        /// terminate.
        /// </summary>
        [DllImport(EdmTranscriptWrapper, EntryPoint = "TranscriptCallBacks")]
        private static extern void TranscriptCallBacks(Inventor.ChangeProcessorObject t, ChangeProcessorOnExecute f1,
                                                         ChangeProcessorOnReadFromScript f2, ChangeProcessorOnWriteToScript f3, ChangeProcessorOnTerminate f4
                                                        );

        #endregion Transcript Wrapper

        #region Properties

        public Inventor.Application InventorApplication { set { m_inventorApp = value; } }

        #endregion Properties

        #region Public methods

        public void Connect(Inventor.ChangeProcessor changeProcessorObj)
        {
            SetBaseProcessor(changeProcessorObj);
        }

        /// <summary>
        /// The definitions collection is found by the add-in GUID key and then the definition by
        /// name. Either lookup failing throws, and the finally block still detaches.
        /// </summary>
        public void Connect(Inventor.Application application, string changeDefinition, Inventor._Document doc)
        {
            try
            {
                Inventor.ChangeManager changeManager = application.ChangeManager;
                Inventor.ChangeDefinitions changeDefinitions = changeManager[EdmAddInServer.kAddinGUID_RegFormat];
                Inventor.ChangeDefinition changeDef = changeDefinitions[changeDefinition];//User/Command ID
                Inventor.ChangeProcessor changeproc = changeDef.CreateChangeProcessor();
                changeproc.Transact = false;
                SetBaseProcessor(changeproc);

                // Runs after SetBaseProcessor so callbacks are registered first. They fire while
                // the parent request is still set, because Detach runs only afterwards in finally.
                TranscriptExecute(changeproc);
            }
            finally
            {
                Detach();
            }
        }

        public void SetParentRequest(EdmChangeRequest req) { m_parentChangeRequest = req; }

        public void SetParentDefinition(EdmChangeDefinition def) { m_parentChangeDef = def; }

        /// <summary>
        /// Replaces any bound processor, then registers this instance's handlers with the native
        /// wrapper. Rebinding an already bound wrapper calls Detach, which also clears the parent
        /// request and definition, so parents set earlier are lost. Wrappers made by Execute start
        /// unbound, so their parents survive.
        /// </summary>
        public void SetBaseProcessor(Inventor.ChangeProcessor baseProcessor)
        {
            if (m_changeProcessor != null) Detach();
            m_changeProcessor = baseProcessor;
            m_changeProcessor.Transact = false;

            // Method group conversions create delegates bound to this instance, so callbacks reach
            // this wrapper's parent request.
            m_onExecute = OnExecute;
            m_onRead = OnRead;
            m_onWrite = OnWrite;
            m_onTerminate = OnTerminate;

            // The delegates handed to native code are held in fields, so their lifetime is tied
            // to this processor.
            TranscriptCallBacks(m_changeProcessor, m_onExecute, m_onRead, m_onWrite, m_onTerminate);
        }

        /// <summary>
        /// Only clears managed references; the parents go first, and the Inventor processor is
        /// dropped only if one was bound.
        /// </summary>
        public void Detach()
        {
            m_parentChangeRequest = null;
            m_parentChangeDef = null;

            if (m_changeProcessor == null)
                return;

            m_changeProcessor = null; // release interface 
        }

        #endregion Public methods

        #region Event implementation

        /// <summary>
        /// Forwarded only when transcripting is supported. An AutomationFailureException is shown
        /// in a message box and swallowed rather than returned to the native caller. Any other
        /// exception propagates.
        /// </summary>
        protected void OnExecute(Inventor._Document doc, Inventor.NameValueMap context)
        {
            if (EdmAddInServer.kSupportTranscripting)
            {
                try
                {
                    m_parentChangeRequest.OnExecute(doc, context);
                }
                catch (Autodesk.DataManagement.Client.Framework.Internal.Automation.AutomationFailureException exc)
                {
                    System.Windows.Forms.MessageBox.Show(exc.Message, "Vault Addin Automation Failure");

                }
            }
        }

        /// <summary>
        /// Passes the raw script input pointer through unchanged when transcripting is supported.
        /// </summary>
        protected void OnRead(Inventor._Document doc, System.IntPtr inStr, Inventor.NameValueMap context)
        {
            if (EdmAddInServer.kSupportTranscripting)
                m_parentChangeRequest.OnRead(doc, inStr, context);
        }

        /// <summary>
        /// Both parents are copied to locals first, because parentRequest.Terminate calls Detach on
        /// this wrapper, which nulls both fields. Reading the fields after that call would give
        /// null.
        /// </summary>
        protected void OnTerminate()
        {
            EdmChangeRequest parentRequest = m_parentChangeRequest;
            EdmChangeDefinition parentDefinition = m_parentChangeDef;
            parentRequest.Terminate();

            // Transcript-path requests have no parent definition, so only definition-driven
            // requests in replay mode reach TerminateReplay.
            if (parentRequest.IsTranscriptReplay && parentDefinition != null)
                parentDefinition.TerminateReplay();
        }

        /// <summary>
        /// Returns the request's serialized pointer when transcripting is supported, otherwise a
        /// zero pointer.
        /// </summary>
        protected System.IntPtr OnWrite(Inventor._Document doc, Inventor.NameValueMap context)
        {
            if (EdmAddInServer.kSupportTranscripting)
                return m_parentChangeRequest.OnWrite(doc, context);
            return System.IntPtr.Zero;
        }

        #endregion Event implementation
    }
    #endregion EdmChangeProcessor


    /// <summary>
    /// Reads and writes the separate-login preference under a registry key named after the running
    /// Inventor version.
    /// </summary>
    public class ConnectionOptionsUtil
    {
        /// <summary>
        /// The placeholders take major and minor version; for example, 28 and 0 give
        /// "RegistryVersion28.0".
        /// </summary>
        private const string ConnectionOptionsRegKeyFormat = "Software\\Autodesk\\Inventor\\RegistryVersion{0}.{1}\\System\\Preferences\\Vault\\";
        private const string SeparateLoginRegkey = "SeparateLogIn";

        private static string m_connectionsRegKey = null;
        /// <summary>
        /// Built once and cached. The first read needs EdmFrameworkUtil.SetInventorApp to have run,
        /// because the version getters dereference the stored application.
        /// </summary>
        private static string ConnectionOptionsRegKey
        {
            get
            {
                if (m_connectionsRegKey == null)
                    m_connectionsRegKey = string.Format(ConnectionOptionsRegKeyFormat, EdmFrameworkUtil.GetInventorMajorVersion(), EdmFrameworkUtil.GetInvetnorMinorVersion());
                return m_connectionsRegKey;
            }
        }

        /// <summary>
        /// Checks the current-user hive first, then local machine. A stored integer of 1 gives true
        /// and any other integer false. If neither hive has the value, the result is false.
        /// </summary>
        public static bool IsSeparateLogin()
        {
            var reg = Microsoft.Win32.Registry.CurrentUser;
            Microsoft.Win32.RegistryKey regKey = reg.OpenSubKey(ConnectionOptionsRegKey);
            if (regKey != null)
            {
                object value = regKey.GetValue(SeparateLoginRegkey);
                if (value != null)
                    return ((int)value) == 1;
            }
            reg = Microsoft.Win32.Registry.LocalMachine;
            regKey = reg.OpenSubKey(ConnectionOptionsRegKey);
            if (regKey != null)
            {
                object value = regKey.GetValue(SeparateLoginRegkey);
                if (value != null)
                    return ((int)value) == 1;
            }
            return false;
        }

        /// <summary>
        /// Writes only to the current-user hive, creating the key when absent. Because that hive is
        /// read first, the value written here takes precedence over a machine-wide one. Errors are
        /// reported through ShowError rather than thrown.
        /// </summary>
        public static void SetSeparateLogin(bool bSeparateLogin)
        {
            var reg = Microsoft.Win32.Registry.CurrentUser;
            Microsoft.Win32.RegistryKey regKey = reg.OpenSubKey(ConnectionOptionsRegKey, true);
            try
            {
                if (regKey == null)
                {
                    regKey = reg.CreateSubKey(ConnectionOptionsRegKey);
                }
                regKey.SetValue(SeparateLoginRegkey, bSeparateLogin ? 1 : 0, Microsoft.Win32.RegistryValueKind.DWord);
            }
            catch (Exception ex)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex);
            }

            regKey.Close();
        }
    }

    internal partial class ContentHelper
    {
        /// <summary>
        /// Created on first access to Instance and reused afterwards.
        /// </summary>
        private static ContentHelper m_instance = null;
        private Inventor.Application m_inventorApplication = null;
        private Inventor.ApplicationEvents m_applicationEvents = null;

        // IsShowContent
        private bool m_isShowContent = true;

        public static ContentHelper Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new ContentHelper();
                }
                return m_instance;
            }
        }

        /// <summary>
        /// The setter raises OnIsShowContentChanged only when the value really changes; assigning
        /// the current value fires nothing.
        /// </summary>
        public bool IsShowContent
        {
            get { return m_isShowContent; }
            protected set
            {
                if (m_isShowContent != value)
                {
                    m_isShowContent = value;
                    if (this.OnIsShowContentChanged != null)
                        OnIsShowContentChanged(this);
                }
            }
        }

        public delegate void OnIsShowContentChangedEventHandler(object sender);

        /// <summary>
        /// Fired when the content area is show or hide
        /// </summary>
        public event OnIsShowContentChangedEventHandler OnIsShowContentChanged;

        // changes when "ContentCenter" appearance in application options changes.
        private void ApplicationEvents_OnApplicationOptionChange(Inventor.EventTimingEnum BeforeOrAfter, Inventor.NameValueMap Context,
            out Inventor.HandlingCodeEnum HandlingCode)
        {
            // Only the after-change notification is handled; the before phase returns not handled
            // with no other effect.
            HandlingCode = Inventor.HandlingCodeEnum.kEventNotHandled;
            if (BeforeOrAfter == Inventor.EventTimingEnum.kAfter)
            {
                UpdateIsShowContent();
                EdmFrameworkUtil.InitFont();
                HandlingCode = Inventor.HandlingCodeEnum.kEventHandled;

                // The ribbon and Vault forms are re-themed only when Inventor's active theme maps
                // to a theme different from the stored Vault option.
                Autodesk.DataManagement.Addin.Vault.Configuration.UITheme themeType = GetThemeByName(m_inventorApplication.ThemeManager.ActiveTheme.Name);
                if (themeType != Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection.VaultOptions.Theme)
                {
                    Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection.VaultOptions.Theme = themeType;
                    UIHelper.Instance.ChangeRibbonToCurrentTheme();
                    ApplyTheme(themeType); // switch Vault form UI style
                }
            }
        }

        /// <summary>
        /// Dark and light map to their form themes; any other value applies the system theme.
        /// </summary>
        private static void ApplyTheme(Autodesk.DataManagement.Addin.Vault.Configuration.UITheme currentTheme)
        {
            // set theme based on app
            switch (currentTheme)
            {
                case Autodesk.DataManagement.Addin.Vault.Configuration.UITheme.DarkTheme:
                    Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.WinFormsTheme.Instance.ApplyThemeAddin(Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.Theme.DarkTheme);
                    break;
                case Autodesk.DataManagement.Addin.Vault.Configuration.UITheme.LightTheme:
                    Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.WinFormsTheme.Instance.ApplyThemeAddin(Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.Theme.LightTheme);
                    break;
                default:
                    Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.WinFormsTheme.Instance.ApplyThemeAddin(Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.Theme.SystemTheme);
                    break;
            }
        }

        /// <summary>
        /// Only "DarkTheme" gives the dark theme; "LightTheme" and any unrecognised name give
        /// light. So themes from this method never reach ApplyTheme's system default.
        /// </summary>
        public Autodesk.DataManagement.Addin.Vault.Configuration.UITheme GetThemeByName(string themeName)
        {
            // set theme based on app
            switch (themeName)
            {
                case "DarkTheme":
                    return Autodesk.DataManagement.Addin.Vault.Configuration.UITheme.DarkTheme;
                case "LightTheme":
                    return Autodesk.DataManagement.Addin.Vault.Configuration.UITheme.LightTheme;
                default:
                    return Autodesk.DataManagement.Addin.Vault.Configuration.UITheme.LightTheme;
            }
        }

        /// <summary>
        /// Content counts as shown only for the open-access content center option; the returned
        /// configuration path is ignored.
        /// </summary>
        private void UpdateIsShowContent()
        {
            Inventor.ContentCenterAccessOptionEnum option;
            string configFilePath;
            m_inventorApplication.ContentCenterOptions.GetAccessOption(out option, out configFilePath);
            IsShowContent = (option == Inventor.ContentCenterAccessOptionEnum.kOpenAccessContentCenterOption);
        }
    }

    // utilities needed by Vault framework
    internal static class EdmFrameworkUtil
    {
        // Inventor application - static field
        private static Inventor.Application m_inventorApplication = null;

        /// <summary>
        /// Must run before the version, name and registry helpers, which dereference the stored
        /// application without a null check.
        /// </summary>
        public static void SetInventorApp(Inventor.Application inventorApp)
        {
            m_inventorApplication = inventorApp;
        }

        public static int GetInventorMajorVersion()
        {
            return m_inventorApplication.SoftwareVersion.Major;
        }

        public static int GetInvetnorMinorVersion()
        {
            return m_inventorApplication.SoftwareVersion.Minor;
        }

        /// <summary>
        /// Does nothing when no application is set. Otherwise it builds the shared font from
        /// Inventor's text appearance name and size.
        /// </summary>
        public static void InitFont()
        {
            if (m_inventorApplication != null)
            {
                System.Drawing.Font appFont = new System.Drawing.Font(m_inventorApplication.GeneralOptions.TextAppearance,
                    (float)m_inventorApplication.GeneralOptions.TextSize);
                Autodesk.DataManagement.Addin.Vault.Entry.AppFont = appFont;
            }
        }

        internal static Autodesk.DataManagement.Client.Framework.Forms.Services.IApplicationPreferencesService AppPreferences
        {
            get { return Autodesk.DataManagement.Addin.Framework.Entry.Preferences; }
        }

        internal static string AppName { get { return GetAppName(GetInventorMajorVersion()); } }

        /// <summary>
        /// The year-style number is major version plus 1996; for example, majorVer 10 gives
        /// "Inventor 2006 Vault Addin".
        /// </summary>
        internal static string GetAppName(int majorVer) { return $"Inventor {majorVer + 1996} Vault Addin"; }

        /// <summary>
        /// With an application, returns Inventor's main frame handle. Without one, returns the
        /// current process's main window handle, which is zero if that process has no main window.
        /// </summary>
        internal static IntPtr GetMainWindowHandle()
        {
            if (m_inventorApplication != null)
            {
                return new IntPtr(m_inventorApplication.MainFrameHWND);
            }
            else // for transcript
            {
                Process p = System.Diagnostics.Process.GetCurrentProcess();
                return p.MainWindowHandle;
            }
        }
    }
}
