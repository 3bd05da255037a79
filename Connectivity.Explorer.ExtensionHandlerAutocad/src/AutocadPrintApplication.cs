/*
 * Drives a hidden AutoCAD instance over COM to plot DWG files, adapting its documents and layouts
 * to the DwgPrintUtil interfaces and handing them to DwgPrintUtil.Print. The App property launches
 * the instance on first use, temporarily rewriting the Acadm desktop.rx list around the launch,
 * then CreateApplication records several system variables and switches them to non-interactive
 * values. InitializeSynergySpecificVariables, called through PrintHelper.Initialize, also records
 * and swaps ActiveInvProject and VIEWUPDATEAUTO when VaultProjectFilePhysicalPath is set. CleanUp
 * rolls every recorded value back and quits the instance. Launch, cleanup and the device and style
 * queries are marshalled onto the ExplorerForm thread when called from another thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Connectivity.Common;
using Connectivity.Common.BatchPlot;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Document.Shared.Utils;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using System.IO;
using System.Windows.Forms;

namespace Connectivity.Explorer.ExtensionHandlerAutocad
{
    /// <summary>
    /// Owns at most one AutoCAD COM instance at a time, held in m_acadApp; CleanUp must be called
    /// to restore its settings and quit it.
    /// </summary>
    class AutocadPrintApplication: IAutocadPrintApplication
    {
        #region Methods

        #region Class Implementations
        /// <summary>
        /// Starts with no project path, so the project-specific setup in
        /// InitializeSynergySpecificVariables stays off until a caller sets
        /// VaultProjectFilePhysicalPath.
        /// </summary>
        public AutocadPrintApplication()
        {
            VaultProjectFilePhysicalPath = string.Empty;
        }

        /// <summary>
        /// Reading App launches AutoCAD if it is not running yet, so this check has that side
        /// effect; any exception from the launch is swallowed and reported as false.
        /// </summary>
        public bool IsInstalled()
        {
            try
            {
                if (App != null)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Each call wraps this instance in a fresh PrintHelper, so DwgPrintUtil reaches AutoCAD
        /// only through that adapter and shares the instance's running application and recorded
        /// variables.
        /// </summary>
        public void Print(Connectivity.Common.BatchPlot.Page setup)
        {
            var e = new PrintHelper(this);
            DwgPrintUtil.Print(setup, e);
        }

        public List<string> GetExtraDevices()
        {
            return ExtraDevices;
        }

        public List<string> GetPlotStyles()
        {
            return PlotStyles;
        }

        /// <summary>
        /// Rollback and quit are run on the ExplorerForm thread whenever the caller is on another
        /// thread, the same thread App uses to create the application.
        /// </summary>
        public void CleanUp()
        {
            if (ExplorerApp.Application.ExplorerForm.InvokeRequired)
            {
                ExplorerApp.Application.ExplorerForm.Invoke(new MethodInvoker(() => { CleanUpApplication(); }));
            }
            else
            {
                CleanUpApplication();
            }
        }
        #endregion

        #region Inner Classes

        /// <summary>
        /// Adapter that DwgPrintUtil.Print drives; every call resolves App through the outer
        /// instance, so the first OpenDoc may launch AutoCAD.
        /// </summary>
        private class PrintHelper : DwgPrintUtil.IAcadPrintHelper
        {
            private readonly AutocadPrintApplication m_app;

            public PrintHelper(AutocadPrintApplication app)
            {
                m_app = app;
            }
            
            public void Initialize()
            {
                m_app.InitializeSynergySpecificVariables();
            }

            /// <summary>
            /// Opening through App.Documents returns the interop document, which is wrapped so
            /// DwgPrintUtil sees only its own IAcadDocument interface.
            /// </summary>
            public DwgPrintUtil.IAcadDocument OpenDoc(string fullname, object Readonly, object password)
            {
                var result = App.Documents.Open(fullname, Readonly, password);
                return new AcadDocument(result);
            }

            public void DocumentsClose()
            {
                App.Documents.Close();
            }

            private IAcadApplication App { get { return m_app.App; } }
        }

        /// <summary>
        /// Wraps one open interop document; plot settings go to its Plot object, read fresh on each
        /// access.
        /// </summary>
        private class AcadDocument : DwgPrintUtil.IAcadDocument
        {
            private readonly Autodesk.AutoCAD.Interop.AcadDocument m_doc;

            public AcadDocument(Autodesk.AutoCAD.Interop.AcadDocument doc)
            {
                m_doc = doc;
            }

            /// <summary>
            /// Builds a new AcadLayout wrapper for each layout every time this is enumerated,
            /// because the Select projection is deferred.
            /// </summary>
            public System.Collections.Generic.IEnumerable<DwgPrintUtil.IAcadLayout> Layouts
            {
                get { return m_doc.Layouts.Cast<Autodesk.AutoCAD.Interop.Common.AcadLayout>().Select(l => new AcadLayout(l)); }
            }

            /// <summary>
            /// Write-only; the copy count is applied to the document's Plot object and is not read
            /// back here.
            /// </summary>
            public int NumberOfCopies
            {
                set { Plot.NumberOfCopies = value; }
            }

            public void SetLayoutsToPlot(string[] layoutlist)
            {
                Plot.SetLayoutsToPlot(layoutlist);
            }

            public void PlotToDevice(object plotconfig)
            {
                Plot.PlotToDevice(plotconfig);
            }

            public void Close(object saveChanges, object filename)
            {
                m_doc.Close(saveChanges, filename);
            }

            private AcadPlot Plot { get { return m_doc.Plot; } }
        }

        /// <summary>
        /// Wraps one interop layout, translating rotation and scale between DwgPrintUtil and
        /// PageSetup enums and the AutoCAD enums, and passing other settings straight through.
        /// </summary>
        private class AcadLayout : DwgPrintUtil.IAcadLayout
        {
            private Autodesk.AutoCAD.Interop.Common.AcadLayout m_layout;

            public AcadLayout(Autodesk.AutoCAD.Interop.Common.AcadLayout layout)
            {
                m_layout = layout;
            }

            public string Name { get { return m_layout.Name; } }

            public string ConfigName { set { m_layout.ConfigName = value; } }

            public string CanonicalMediaName { set { m_layout.CanonicalMediaName = value; } }

            public string[] GetCanonicalMediaNames()
            {
                return (string[])m_layout.GetCanonicalMediaNames();
            }

            public string GetLocaleMediaName(string canonicalName)
            {
                return m_layout.GetLocaleMediaName(canonicalName);
            }

            /// <summary>
            /// Both directions go through the matching ConvertPlotRotation overload, so a rotation
            /// outside the four right angles throws InvalidOperationException instead of being
            /// passed on.
            /// </summary>
            public DwgPrintUtil.EAcadPlotRotation PlotRotation
            {
                get { return ConvertPlotRotation(m_layout.PlotRotation); }
                set { m_layout.PlotRotation = ConvertPlotRotation(value); }
            }

            public bool CenterPlot { set { m_layout.CenterPlot = value; } }

            public bool UseStandardScale { set { m_layout.UseStandardScale = value; } }

            public PageSetup.SetupScale StandardScale { set { m_layout.StandardScale = ConvertStandardScale(value); } }

            public string StyleSheet { set { m_layout.StyleSheet = value; } }

            public bool PlotWithPlotStyles { set { m_layout.PlotWithPlotStyles = value; } }

            public void SetPlotTypeToExtents()
            {
                m_layout.PlotType = AcPlotType.acExtents;
            }

            /// <summary>
            /// Maps each AutoCAD rotation to the DwgPrintUtil value with the same angle; any other
            /// value throws.
            /// </summary>
            private DwgPrintUtil.EAcadPlotRotation ConvertPlotRotation(AcPlotRotation rotation)
            {
                switch (rotation)
                {
                    case AcPlotRotation.ac0degrees: return DwgPrintUtil.EAcadPlotRotation.Degrees0;
                    case AcPlotRotation.ac90degrees: return DwgPrintUtil.EAcadPlotRotation.Degrees90;
                    case AcPlotRotation.ac180degrees: return DwgPrintUtil.EAcadPlotRotation.Degrees180;
                    case AcPlotRotation.ac270degrees: return DwgPrintUtil.EAcadPlotRotation.Degrees270;
                    default: throw new InvalidOperationException("unknown rotation");
                }
            }

            /// <summary>
            /// Inverse of the overload above, used by the PlotRotation setter.
            /// </summary>
            private AcPlotRotation ConvertPlotRotation(DwgPrintUtil.EAcadPlotRotation rotation)
            {
                switch (rotation)
                {
                    case DwgPrintUtil.EAcadPlotRotation.Degrees0: return AcPlotRotation.ac0degrees;
                    case DwgPrintUtil.EAcadPlotRotation.Degrees90: return AcPlotRotation.ac90degrees;
                    case DwgPrintUtil.EAcadPlotRotation.Degrees180: return AcPlotRotation.ac180degrees;
                    case DwgPrintUtil.EAcadPlotRotation.Degrees270: return AcPlotRotation.ac270degrees;
                    default: throw new InvalidOperationException("unknown rotation");
                }
            }

            /// <summary>
            /// Maps each PageSetup scale to the AutoCAD scale of the same ratio, for example
            /// SetupScale0_16 to ac1_16 and SetupScale100 to ac100_1; any value not listed falls
            /// back to acScaleToFit rather than throwing.
            /// </summary>
            private AcPlotScale ConvertStandardScale(Connectivity.Common.BatchPlot.PageSetup.SetupScale scale)
            {
                switch (scale)
                {
                    case Connectivity.Common.BatchPlot.PageSetup.SetupScale.SetupScale0_16: return AcPlotScale.ac1_16;
                    case Connectivity.Common.BatchPlot.PageSetup.SetupScale.SetupScale0_20: return AcPlotScale.ac1_20;
                    case Connectivity.Common.BatchPlot.PageSetup.SetupScale.SetupScale0_30: return AcPlotScale.ac1_30;
                    case Connectivity.Common.BatchPlot.PageSetup.SetupScale.SetupScale0_40: return AcPlotScale.ac1_40;
                    case Connectivity.Common.BatchPlot.PageSetup.SetupScale.SetupScale0_50: return AcPlotScale.ac1_50;
                    case Connectivity.Common.BatchPlot.PageSetup.SetupScale.SetupScale0_100: return AcPlotScale.ac1_100;
                    case Connectivity.Common.BatchPlot.PageSetup.SetupScale.SetupScale0_10: return AcPlotScale.ac1_10;
                    case Connectivity.Common.BatchPlot.PageSetup.SetupScale.SetupScale0_8: return AcPlotScale.ac1_8;
                    case Connectivity.Common.BatchPlot.PageSetup.SetupScale.SetupScale0_4: return AcPlotScale.ac1_4;
                    case Connectivity.Common.BatchPlot.PageSetup.SetupScale.SetupScale0_2: return AcPlotScale.ac1_2;
                    case Connectivity.Common.BatchPlot.PageSetup.SetupScale.SetupScale1: return AcPlotScale.ac1_1;
                    case Connectivity.Common.BatchPlot.PageSetup.SetupScale.SetupScale2: return AcPlotScale.ac2_1;
                    case Connectivity.Common.BatchPlot.PageSetup.SetupScale.SetupScale4: return AcPlotScale.ac4_1;
                    case Connectivity.Common.BatchPlot.PageSetup.SetupScale.SetupScale8: return AcPlotScale.ac8_1;
                    case Connectivity.Common.BatchPlot.PageSetup.SetupScale.SetupScale10: return AcPlotScale.ac10_1;
                    case Connectivity.Common.BatchPlot.PageSetup.SetupScale.SetupScale100: return AcPlotScale.ac100_1;
                    default: return AcPlotScale.acScaleToFit;
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Runs once per launch from the App getter; the new instance is hidden and its dialogs and
        /// warnings are switched off before any document is opened.
        /// </summary>
        private void CreateApplication()
        {
            m_acadAppClass = new AcadApplicationClass();
            m_acadApp = m_acadAppClass.Application;
            m_acadApp.Visible = false;

            // set preferences
            m_acadApp.Preferences.System.ShowWarningMessages = false;
            m_acadApp.Preferences.System.EnableStartupDialog = false;
            m_acadApp.Preferences.Display.LayoutShowPlotSetup = false;
            m_acadApp.Preferences.Display.LayoutCreateViewport = false;
            m_acadApp.Preferences.OpenSave.ShowProxyDialogBox = false;
            m_acadApp.Preferences.OpenSave.FullCRCValidation = true;
            m_acadApp.Preferences.Files.AltFontFile = "simplex.shx";

            // set system variables
            GetVariables();
            // GetVariables has to run first, because SetVariables overwrites the values that
            // RollbackVariables later restores from m_systemVariable.
            SetVariables();
        }

        /// <summary>
        /// Uses Dictionary.Add, so it throws on a duplicate key if called while m_systemVariable
        /// still holds entries; CleanUpApplication clears it before the next launch.
        /// </summary>
        private void GetVariables()
        {
            m_systemVariable.Add(CMDDIA, m_acadApp.ActiveDocument.GetVariable(CMDDIA));
            m_systemVariable.Add(EXPERT, m_acadApp.ActiveDocument.GetVariable(EXPERT));
            m_systemVariable.Add(FILEDIA, m_acadApp.ActiveDocument.GetVariable(FILEDIA));
            m_systemVariable.Add(SSLOCATE, m_acadApp.ActiveDocument.GetVariable(SSLOCATE));
            m_systemVariable.Add(PROXYNOTICE, m_acadApp.ActiveDocument.GetVariable(PROXYNOTICE));
            m_systemVariable.Add(BACKGROUNDPLOT, m_acadApp.ActiveDocument.GetVariable(BACKGROUNDPLOT));
        }

        /// <summary>
        /// Runs the project setup at most once until RollbackSynergySpecificVariables clears the
        /// flag, and only when a project path is set; the App check can itself launch AutoCAD.
        /// </summary>
        private void InitializeSynergySpecificVariables()
        {
            if (!m_initializedSynergySystemVariables && !string.IsNullOrEmpty(VaultProjectFilePhysicalPath) && App != null)
            {
                GetSynergySpecificVariables();
                SetSynergySpecificVariables();
                m_initializedSynergySystemVariables = true;
            }
        }

        /// <summary>
        /// Records the current ActiveInvProject and VIEWUPDATEAUTO so they can be rolled back;
        /// VIEWUPDATEAUTO is added only when not already stored, so a second initialisation after a
        /// rollback keeps the first recorded value.
        /// </summary>
        private void GetSynergySpecificVariables()
        {
            try
            {
                m_synergyActiveInvProject = m_acadApp.Preferences.Files.ActiveInvProject;

                if (!m_systemVariable.ContainsKey(VIEWUPDATEAUTO))
                {
                    m_systemVariable.Add(VIEWUPDATEAUTO, m_acadApp.ActiveDocument.GetVariable(VIEWUPDATEAUTO));
                }
            }
            catch (Exception)
            {
                // Any failure here, including a missing ActiveInvProject preference, surfaces as a
                // new exception carrying only the localized message.
                throw new Exception(Strings.InCompatibleApplicationOrUpdateProjectFailed);
            }
            
        }

        /// <summary>
        /// These values are applied to the active document at launch; the originals are already
        /// stored by GetVariables.
        /// </summary>
        private void SetVariables()
        {
            m_acadApp.ActiveDocument.SetVariable(CMDDIA, 0);
            m_acadApp.ActiveDocument.SetVariable(FILEDIA, 0);
            m_acadApp.ActiveDocument.SetVariable(SSLOCATE, 0);
            m_acadApp.ActiveDocument.SetVariable(PROXYNOTICE, 0);
            m_acadApp.ActiveDocument.SetVariable(EXPERT, 5);
            m_acadApp.ActiveDocument.SetVariable(BACKGROUNDPLOT, 0);
        }

        private void SetSynergySpecificVariables()
        {
            // The project is switched only when the path differs from the recorded one ignoring
            // case, so a path that differs only in letter case leaves the preference untouched.
            if (string.Compare(VaultProjectFilePhysicalPath, m_synergyActiveInvProject, true) != 0)
            {
                try 
                {
                    m_acadApp.Preferences.Files.ActiveInvProject = VaultProjectFilePhysicalPath;
                }
                catch (Exception)
                {
                    throw new Exception(Strings.InCompatibleApplicationOrUpdateProjectFailed);
                }
            }
            // VIEWUPDATEAUTO is set whether or not the project changed; the value is passed as a
            // short.
            m_acadApp.ActiveDocument.SetVariable(VIEWUPDATEAUTO, (short)1);
        }

        /// <summary>
        /// Reads each original with the dictionary indexer, so a missing entry throws
        /// KeyNotFoundException, which CleanUpApplication catches.
        /// </summary>
        private void RollbackVariables()
        {
            m_acadApp.ActiveDocument.SetVariable(CMDDIA, m_systemVariable[CMDDIA]);
            m_acadApp.ActiveDocument.SetVariable(FILEDIA, m_systemVariable[FILEDIA]);
            m_acadApp.ActiveDocument.SetVariable(SSLOCATE, m_systemVariable[SSLOCATE]);
            m_acadApp.ActiveDocument.SetVariable(PROXYNOTICE, m_systemVariable[PROXYNOTICE]);
            m_acadApp.ActiveDocument.SetVariable(EXPERT, m_systemVariable[EXPERT]);
            m_acadApp.ActiveDocument.SetVariable(BACKGROUNDPLOT, m_systemVariable[BACKGROUNDPLOT]);
        }

        /// <summary>
        /// Restores only what InitializeSynergySpecificVariables changed: VIEWUPDATEAUTO when the
        /// flag is set, and the project only when it was actually switched, using the same
        /// case-insensitive comparison.
        /// </summary>
        private void RollbackSynergySpecificVariables()
        {
            if (m_initializedSynergySystemVariables)
            {
                m_acadApp.ActiveDocument.SetVariable(VIEWUPDATEAUTO, m_systemVariable[VIEWUPDATEAUTO]);

                if (string.Compare(VaultProjectFilePhysicalPath, m_synergyActiveInvProject, true) != 0)
                {
                    try
                    {
                        m_acadApp.Preferences.Files.ActiveInvProject = m_synergyActiveInvProject;
                    }
                    catch (Exception)
                    {
                        // not result
                    }
                }

            }

            // Clearing the path and flag means the next print job must set
            // VaultProjectFilePhysicalPath again before project setup will run.
            VaultProjectFilePhysicalPath = string.Empty;
            m_initializedSynergySystemVariables = false;
        }

        /// <summary>
        /// Does nothing if AutoCAD was never launched; otherwise it attempts the rollbacks and
        /// always quits the instance and drops the reference, so a later App read launches a new
        /// one.
        /// </summary>
        private void CleanUpApplication()
        {
            if (m_acadApp != null)
            {
                // An empty dictionary means GetVariables never ran, so there is nothing to roll
                // back.
                if (m_systemVariable.Count > 0)
                {
                    try
                    {
                        // To remove drawing from list of 'Recently Used Documents'
                        m_acadApp.Documents.Add("acad.dwt");

                        // The rollback methods write through ActiveDocument, and the document
                        // added just above gives them one to write to.
                        RollbackVariables();
                        RollbackSynergySpecificVariables();

                        // To remove drawing from list of 'Recently Used Documents'
                        m_acadApp.Documents.Close();
                    }
                    catch
                    {
                        //not result
                    }
                    finally
                    {
                        // Cleared even when rollback fails, so a new CreateApplication can call
                        // Add without duplicate keys.
                        m_systemVariable.Clear();
                    }
                }
                // Quit runs even when rollback threw, because the catch above swallows every
                // exception.
                m_acadApp.Quit();
                m_acadApp = null;
            }
        }

        /// <summary>
        /// Fills the list stored on DwgPrintUtil only while it is null, so once filled it is shared
        /// and not refreshed for later calls or later instances.
        /// </summary>
        private void GetExtraDevicesInner()
        {
            if (DwgPrintUtil.ExtraDevices == null)
            {
                App.ActiveDocument.ActiveLayout.RefreshPlotDeviceInfo();
                DwgPrintUtil.ExtraDevices = new List<string>();
                // The device names are read after RefreshPlotDeviceInfo, so the list reflects the
                // current plotter configuration.
                string[] deviceStrList = (string[])App.ActiveDocument.ActiveLayout.GetPlotDeviceNames();
                if (deviceStrList != null)
                {
                    foreach (string systemDevices in deviceStrList)
                    {
                        // Keeps only names ending in .pc3, compared after lowercasing; for example
                        // Plotter.PC3 is kept and a bare printer name is dropped.
                        if (systemDevices.ToLower().EndsWith(".pc3"))
                        {
                            DwgPrintUtil.ExtraDevices.Add(systemDevices);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same caching as GetExtraDevicesInner, filtering plot style tables to names ending in
        /// .ctb, again after lowercasing.
        /// </summary>
        private void GetPlotStylesInner()
        {
            if (DwgPrintUtil.PlotStyles == null)
            {
                App.ActiveDocument.ActiveLayout.RefreshPlotDeviceInfo();
                DwgPrintUtil.PlotStyles = new List<string>();
                string[] plotStyleList = (string[])App.ActiveDocument.ActiveLayout.GetPlotStyleTableNames();
                if (plotStyleList != null)
                {
                    foreach (string systemStyle in plotStyleList)
                    {
                        if (systemStyle.ToLower().EndsWith(".ctb"))
                        {
                            DwgPrintUtil.PlotStyles.Add(systemStyle);
                        }
                    }
                }
            }
        }
        #endregion
        #endregion
        
        #region Properties
        /// <summary>
        /// Lazily launches AutoCAD on first read and returns the cached instance after that; on
        /// failure it throws and m_acadApp stays unset, so the next read tries again.
        /// </summary>
        private IAcadApplication App
        {
            get
            {
                if (m_acadApp != null)
                {
                    return m_acadApp;
                }
                bool activeApp = false;
                string fileContentOriginal = string.Empty;
                string filename = string.Empty;
                
                try
                {
                    // When no AutoCAD Mechanical install path is found, the desktop.rx step is
                    // skipped and the launch still goes ahead.
                    var result = AcadApplicationLocations.GetAutoCADMechanicalInstallInfo(null);
                    string exe = result?.ExePath;
                    if (!StringUtils.IsNullOrEmpty(exe))
                    {
                        // Keeps the directory including its trailing backslash; for an exe path
                        // C:\X\acad.exe the file is C:\X\Acadm\desktop.rx.
                        string AcadPath = exe.Substring(0, (exe.LastIndexOf("\\") + 1));
                        filename = AcadPath + @"Acadm\desktop.rx";

                        if (File.Exists(filename))
                        {
                            string fileContentCoverUpKeepStartUp = string.Empty;
                            using (StreamReader s = new StreamReader(filename))
                            {
                                string line;
                                while ((line = s.ReadLine()) != null)
                                {
                                    // A line matching LaunchPad.arx after trimming and ignoring
                                    // case is left out of the temporary copy, while every line,
                                    // matched or not, goes into the original copy used for
                                    // restore.
                                    if (string.Compare(line.Trim(), "LaunchPad.arx", true) == 0)
                                    {
                                        activeApp = true;
                                    }
                                    else
                                    {
                                        fileContentCoverUpKeepStartUp += line;
                                        fileContentCoverUpKeepStartUp += Environment.NewLine;
                                    }

                                    // Save all the original entries
                                    fileContentOriginal += line;
                                    fileContentOriginal += Environment.NewLine;
                                }
                            }

                            // The file is rewritten only when a matching line was found, so an
                            // unmatched file is never touched.
                            if (activeApp)
                            {
                                // Write the new file 
                                using (StreamWriter coverup = new StreamWriter(filename, false))
                                {
                                    coverup.Write(fileContentCoverUpKeepStartUp);
                                }
                            }
                        }
                    }

                    // CreateApplication runs on the ExplorerForm thread, so the COM instance is
                    // created on that thread whichever thread first reads App.
                    if (ExplorerApp.Application.ExplorerForm.InvokeRequired)
                    {
                        ExplorerApp.Application.ExplorerForm.Invoke(new MethodInvoker(() => { CreateApplication(); }));
                    }
                    else
                    {
                        CreateApplication();
                    }
                    
                }
                catch (Exception)
                {
                    // Any failure in the file handling or in CreateApplication reaches callers as
                    // a new exception carrying only Strings.ApplicationError.
                    throw new Exception(Strings.ApplicationError);
                }
                finally
                {
                    // The restore runs whether or not the launch succeeded; each line is rewritten
                    // followed by Environment.NewLine, so the restored file ends with a line
                    // break.
                    if (activeApp)
                    {
                        // Restore the whole original list of entries
                        using (StreamWriter restoreOriginal = new StreamWriter(filename, false))
                        {
                            restoreOriginal.Write(fileContentOriginal);
                        }
                    }
                }
                return (m_acadApp);
            }
        }

        /// <summary>
        /// Gathers the device list on the ExplorerForm thread, then returns the list shared on
        /// DwgPrintUtil, which can launch AutoCAD through App on first use.
        /// </summary>
        List<string> ExtraDevices
        {
            get 
            {
                if (ExplorerApp.Application.ExplorerForm.InvokeRequired)
                {
                    ExplorerApp.Application.ExplorerForm.Invoke(new MethodInvoker(() => { GetExtraDevicesInner(); }));
                }
                else
                {
                    GetExtraDevicesInner();
                }

                return DwgPrintUtil.ExtraDevices;
            }
        }

        /// <summary>
        /// Same pattern as ExtraDevices, returning the shared plot style list from DwgPrintUtil.
        /// </summary>
        List<string> PlotStyles
        {
            get 
            {
                if (ExplorerApp.Application.ExplorerForm.InvokeRequired)
                {
                    ExplorerApp.Application.ExplorerForm.Invoke(new MethodInvoker(() => { GetPlotStylesInner(); }));
                }
                else
                {
                    GetPlotStylesInner();
                }

                return DwgPrintUtil.PlotStyles;
            }
        }

        /// <summary>
        /// Property to pass Synergy Project file
        /// </summary> 
        public string VaultProjectFilePhysicalPath { get; set; }
        #endregion Properties

        #region Members
        private AcadApplicationClass m_acadAppClass;
        private IAcadApplication m_acadApp;
        private object m_missingValue = Type.Missing;
        /// <summary>
        /// Original values of the switched system variables, keyed by variable name; filled at
        /// launch and emptied by CleanUpApplication.
        /// </summary>
        private Dictionary<string, object> m_systemVariable = new Dictionary<string, object>();
        private const string CMDDIA = "CMDDIA";
        private const string EXPERT = "EXPERT";
        private const string FILEDIA = "FILEDIA";
        private const string SSLOCATE = "SSLOCATE";
        private const string PROXYNOTICE = "PROXYNOTICE";
        private const string BACKGROUNDPLOT = "BACKGROUNDPLOT";
        private const string VIEWUPDATEAUTO = "VIEWUPDATEAUTO";
        /// <summary>
        /// True only between a successful InitializeSynergySpecificVariables and the next
        /// RollbackSynergySpecificVariables.
        /// </summary>
        private bool m_initializedSynergySystemVariables = false;
        /// <summary>
        /// ActiveInvProject as found before the project path was applied, used both to decide
        /// whether to switch and to restore.
        /// </summary>
        private string m_synergyActiveInvProject = string.Empty;
        #endregion Members
    }

}
