/*
 * Runs a hidden AutoCAD instance through the ACADPrev COM interop for batch plotting. The App
 * property creates the instance on first use through InvokeCreateApplication, which briefly
 * removes a LaunchPad.arx line from the Mechanical desktop.rx file, builds the application on the
 * Explorer form's GUI thread, then writes the file back. CreateApplication turns off interactive
 * preferences, saves six system variables into m_systemVariable and then overrides them;
 * CleanUpApplication puts the saved values back on a fresh drawing and quits. Print passes a
 * PrintHelper to DwgPrintUtil, which reaches drawings and layouts only through the nested
 * AcadDocument and AcadLayout wrappers. Device and plot-style lists are cached in DwgPrintUtil and
 * filled only while null.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using Connectivity.Request.Document.Shared.Utils;
using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Connectivity.Common.BatchPlot;

namespace Connectivity.Explorer.ExtensionHandlerAutocad
{
    /// <summary>
    /// Every COM call to AutoCAD that can run from a worker thread is marshalled onto
    /// ExplorerApp.Application.ExplorerForm's thread with Invoke, so creation, list queries and
    /// cleanup all happen on the GUI thread.
    /// </summary>
    internal class AutocadVersionMinusOnePrintApplication : IAutocadPrintApplication
    {
        #region Fields

        /// <summary>
        /// Holds the COM class object created in CreateApplication; m_acadApp is taken from its
        /// Application property.
        /// </summary>
        private ACADPrev.AcadApplicationClass m_acadAppClass;
        /// <summary>
        /// Null until the first App access succeeds, and set back to null by CleanUpApplication, so
        /// the next App access starts a new AutoCAD instance.
        /// </summary>
        private ACADPrev.IAcadApplication m_acadApp;

        protected object m_missingValue = Type.Missing;

        /// <summary>
        /// Used to save/restore potentiall modified system vars
        /// </summary>
        protected const string CMDDIA = "CMDDIA";
        protected const string EXPERT = "EXPERT";
        protected const string FILEDIA = "FILEDIA";
        protected const string SSLOCATE = "SSLOCATE";
        protected const string PROXYNOTICE = "PROXYNOTICE";
        protected const string BACKGROUNDPLOT = "BACKGROUNDPLOT";
        /// <summary>
        /// Saved values of the six variables, keyed by name; filled by GetVariables and cleared by
        /// CleanUpApplication. It must be empty before CreateApplication runs, because
        /// Dictionary.Add throws on a duplicate key.
        /// </summary>
        protected Dictionary<string, object> m_systemVariable = new Dictionary<string, object>();

        #endregion

        #region Constructors

        public AutocadVersionMinusOnePrintApplication()
        {
        }
        #endregion

        #region IPrintApplication Members
        /// <summary>
        /// Reading App starts AutoCAD if it is not running yet, so this check has the side effect
        /// of creating the instance; any exception, including the wrapped ApplicationError, is
        /// reported as false.
        /// </summary>
        public virtual bool IsInstalled()
        {
            try
            {
                if (App != null)
                    return true;
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// DwgPrintUtil does the plotting work and calls back into this instance through the
        /// PrintHelper, which opens drawings through App.
        /// </summary>
        public virtual void Print(Page setup)
        {
            PrintHelper printer = new PrintHelper(this);
            DwgPrintUtil.Print(setup, printer);
        }

        public string VaultProjectFilePhysicalPath { get; set; }

        /// <summary>
        /// Both list getters go through the protected properties, which fill the DwgPrintUtil cache
        /// on the GUI thread before returning it.
        /// </summary>
        public System.Collections.Generic.List<string> GetExtraDevices()
        {
            return ExtraDevices;
        }

        public System.Collections.Generic.List<string> GetPlotStyles()
        {
            return PlotStyles;
        }

        public void CleanUp()
        {
            // Invoke blocks until CleanUpApplication has finished on the GUI thread, so after
            // CleanUp returns the instance has been quit.
            if (ExplorerApp.Application.ExplorerForm.InvokeRequired)
            {
                ExplorerApp.Application.ExplorerForm.Invoke(new System.Windows.Forms.MethodInvoker(() => 
                    {
                        CleanUpApplication();
                        return;
                    }));
            }
            else
            {
                CleanUpApplication();
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Lazy accessor: if creation throws, the exception from InvokeCreateApplication propagates
        /// and m_acadApp stays null.
        /// </summary>
        private ACADPrev.IAcadApplication App
        {
            get
            {
                if (m_acadApp != null)
                    return m_acadApp;

                InvokeCreateApplication();

                return m_acadApp;
            }
        }

        /// <summary>
        // create the AutoCAD application onto the main GUI thread as the constructor of 
        // the acad wrappers expect it to run on the GUI thread.
        /// </summary>
        protected void InvokeCreateApplication()
        {
            // Set only when desktop.rx contained a LaunchPad.arx line; the finally block uses it
            // to decide whether to write the original text back.
            bool bWriteFile = false;
            string contents = string.Empty;
            string path = string.Empty;
            try
            {
                InstallInfo info = AcadApplicationLocations.GetAutoCADMechanicalInstallInfo(null);
                if (info != null && !StringUtils.IsNullOrEmpty(info.ExePath))
                {
                    // Keeps everything up to and including the last backslash, e.g. an ExePath of
                    // C:\X\acad.exe gives C:\X\. With no backslash, LastIndexOf gives -1, the
                    // length becomes 0 and installDir is empty.
                    string installDir = info.ExePath.Substring(
                        0, info.ExePath.LastIndexOf("\\") + 1);

                    path = installDir + @"Acadm\desktop.rx";
                    if (File.Exists(path))
                    {
                        // BACKUP
                        string backup = string.Empty;
                        using (StreamReader sr = new StreamReader(path))
                        {
                            string line;
                            while ((line = sr.ReadLine()) != null)
                            {
                                // The match is case-insensitive and ignores surrounding
                                // whitespace, so " launchpad.arx " is also removed. Every matching
                                // line is left out of backup, while contents keeps every line for
                                // the rollback.
                                if (string.Compare(line.Trim(), "LaunchPad.arx", true) == 0)
                                {
                                    bWriteFile = true;
                                }
                                else
                                {
                                    backup += line;
                                    backup += Environment.NewLine;
                                }
                                contents += line;
                                contents += Environment.NewLine;
                            }
                        }
                        // CHECK AND ALTER AS NEEDED
                        if (bWriteFile)
                        {
                            // The file is rewritten without the LaunchPad.arx lines only when one
                            // was found, so AutoCAD starts without loading that entry.
                            using (StreamWriter sw = new StreamWriter(path, false))
                            {
                                sw.Write(backup);
                            }
                        }
                    }
                }

                // Creation must happen on the GUI thread; Invoke waits for it, so the file is not
                // restored until CreateApplication has returned or thrown.
                if (ExplorerApp.Application.ExplorerForm.InvokeRequired)
                {
                    ExplorerApp.Application.ExplorerForm.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                    {
                        CreateApplication();
                        return;
                    }));
                }
                else
                {
                    CreateApplication();
                }
            }
            catch (System.Exception)
            {
                // Any failure, from file access or from AutoCAD startup, is replaced by a generic
                // exception carrying Strings.ApplicationError, and the original exception is not
                // kept.
                throw new Exception(Strings.ApplicationError);
            }
            finally
            {
                // ROLL BACK THE FILE
                if (bWriteFile)
                {
                    // Runs on success and on failure, so desktop.rx gets its full text back. Lines
                    // are rejoined with Environment.NewLine, and a newline follows the last line.
                    using (StreamWriter sw = new StreamWriter(path, false))
                    {
                        sw.Write(contents);
                    }
                }
            }
        }

        protected System.Collections.Generic.List<string> ExtraDevices
        {
            get 
            {
                if (ExplorerApp.Application.ExplorerForm.InvokeRequired)
                {
                    ExplorerApp.Application.ExplorerForm.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                    {
                        GetExtraDevicesInner();
                        return;
                    }));
                }
                else
                {
                    GetExtraDevicesInner();
                }

                // Returns the shared cache; it stays null only if GetExtraDevicesInner threw
                // before assigning the list.
                return DwgPrintUtil.ExtraDevices;
            }
        }

        protected System.Collections.Generic.List<string> PlotStyles
        {
            get 
            {
                if (ExplorerApp.Application.ExplorerForm.InvokeRequired)
                {
                    ExplorerApp.Application.ExplorerForm.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                    {
                        GetPlotStylesInner();
                        return;
                    }));
                }
                else
                {
                    GetPlotStylesInner();
                }
                return DwgPrintUtil.PlotStyles;
            }
        }

        #endregion


        #region Methods

        #region Application Methods

        /// <summary>
        /// Creates the hidden AutoCAD application and prepares it for unattended plotting
        /// </summary>
        protected virtual void CreateApplication()
        {  
            // Instantiating the COM class starts AutoCAD; the instance is kept hidden and is
            // driven only through m_acadApp.
            m_acadAppClass = new ACADPrev.AcadApplicationClass();
            m_acadApp = m_acadAppClass.Application;
            m_acadApp.Visible = false;

            // These preferences suppress warnings, the startup dialog, the page setup shown for
            // new layouts, automatic viewports and the proxy dialog, so opening drawings does not
            // wait on user input. simplex.shx is set as the alternate font file.
            m_acadApp.Preferences.System.ShowWarningMessages = false;
            m_acadApp.Preferences.System.EnableStartupDialog = false;
            m_acadApp.Preferences.Display.LayoutShowPlotSetup = false;
            m_acadApp.Preferences.Display.LayoutCreateViewport = false;
            m_acadApp.Preferences.OpenSave.ShowProxyDialogBox = false;
            m_acadApp.Preferences.OpenSave.FullCRCValidation = true;
            m_acadApp.Preferences.Files.AltFontFile = "simplex.shx";
            // The current values must be read before SetVariables overwrites them, or
            // RollbackVariables would restore the overridden values.
            GetVariables();
            SetVariables();
        }

        private void GetVariables()
        {
            // Reads from the ActiveDocument, so AutoCAD must have an open drawing at this point.
            m_systemVariable.Add(CMDDIA, m_acadApp.ActiveDocument.GetVariable(CMDDIA));
            m_systemVariable.Add(EXPERT, m_acadApp.ActiveDocument.GetVariable(EXPERT));
            m_systemVariable.Add(FILEDIA, m_acadApp.ActiveDocument.GetVariable(FILEDIA));
            m_systemVariable.Add(SSLOCATE, m_acadApp.ActiveDocument.GetVariable(SSLOCATE));
            m_systemVariable.Add(PROXYNOTICE, m_acadApp.ActiveDocument.GetVariable(PROXYNOTICE));
            m_systemVariable.Add(BACKGROUNDPLOT, m_acadApp.ActiveDocument.GetVariable(BACKGROUNDPLOT));
        }

        private void SetVariables()
        {
            // Zero turns off command dialogs, file dialogs, the selection pickbox and proxy
            // notices. BACKGROUNDPLOT 0 makes plotting run in the foreground, so each plot call
            // completes before the call returns.
            m_acadApp.ActiveDocument.SetVariable(CMDDIA, 0);
            m_acadApp.ActiveDocument.SetVariable(FILEDIA, 0);
            m_acadApp.ActiveDocument.SetVariable(SSLOCATE, 0);
            m_acadApp.ActiveDocument.SetVariable(PROXYNOTICE, 0);
            // EXPERT 5 is the highest level, which suppresses the most confirmation prompts.
            m_acadApp.ActiveDocument.SetVariable(EXPERT, 5);
            m_acadApp.ActiveDocument.SetVariable(BACKGROUNDPLOT, 0);
        }

        private void RollbackVariables()
        {
            // Values are written back exactly as GetVariables read them; a missing key would throw
            // KeyNotFoundException, which CleanUpApplication catches.
            m_acadApp.ActiveDocument.SetVariable(CMDDIA, m_systemVariable[CMDDIA]);
            m_acadApp.ActiveDocument.SetVariable(FILEDIA, m_systemVariable[FILEDIA]);
            m_acadApp.ActiveDocument.SetVariable(SSLOCATE, m_systemVariable[SSLOCATE]);
            m_acadApp.ActiveDocument.SetVariable(PROXYNOTICE, m_systemVariable[PROXYNOTICE]);
            m_acadApp.ActiveDocument.SetVariable(EXPERT, m_systemVariable[EXPERT]);
            m_acadApp.ActiveDocument.SetVariable(BACKGROUNDPLOT, m_systemVariable[BACKGROUNDPLOT]);
        }

        /// <summary>
        /// Cleans up the resources used by the AutoCAD printing application 
        /// ie. quit the ACADAPP.EXE process
        /// </summary>
        protected virtual void CleanUpApplication()
        {
            if (m_acadApp != null)
            {
                // A non-empty dictionary means SetVariables may have changed the variables, so
                // they are restored before quitting.
                if (m_systemVariable.Count > 0)
                {
                    try
                    {
                        // A drawing from the acad.dwt template is opened so there is an
                        // ActiveDocument to set the variables on; it is then closed along with
                        // every other open drawing.
                        m_acadApp.Documents.Add("acad.dwt");
                        RollbackVariables();
                        m_acadApp.Documents.Close();
                    }
                    catch
                    {
                    }
                    finally
                    {
                        // Clearing in finally keeps the next CreateApplication from failing on
                        // duplicate keys in GetVariables.
                        m_systemVariable.Clear();
                    }
                }
                // Quit ends the AutoCAD process, and the null lets App create a new one on next
                // use.
                m_acadApp.Quit();
                m_acadApp = null;
            }
        }

        #region Private methods used by the public methods

        protected virtual void GetExtraDevicesInner()
        {
            // The device list is built only once while the shared cache is null; later calls
            // return the cached list unchanged even if AutoCAD's devices change.
            if (DwgPrintUtil.ExtraDevices == null)
            {
                //Need to force the layout to refresh
                App.ActiveDocument.ActiveLayout.RefreshPlotDeviceInfo();
                // The empty list is assigned before the COM query, so if the query throws the
                // cache stays empty instead of null and is not retried.
                DwgPrintUtil.ExtraDevices = new List<string>();
                string[] devices = (string[])App.ActiveDocument.ActiveLayout.GetPlotDeviceNames();
                if (devices != null)
                {
                    foreach (string name in devices)
                    {
                        // Only device names ending in .pc3 are kept, compared case-insensitively
                        // through ToLower, e.g. "Plotter.PC3" is kept while a system printer name
                        // is dropped.
                        if (name.ToLower().EndsWith(".pc3"))
                        {
                            DwgPrintUtil.ExtraDevices.Add(name);
                        }
                    }
                }
            }
        }

        protected virtual void GetPlotStylesInner()
        {
            // Same single-fill caching as the device list, using the shared
            // DwgPrintUtil.PlotStyles.
            if (DwgPrintUtil.PlotStyles == null)
            {
                //Need to force the layout to refresh
                App.ActiveDocument.ActiveLayout.RefreshPlotDeviceInfo();

                DwgPrintUtil.PlotStyles = new List<string>();
                string[] styles = (string[])App.ActiveDocument.ActiveLayout.GetPlotStyleTableNames();
                if (styles != null)
                {
                    foreach (string name in styles)
                    {
                        // Keeps only names ending in .ctb (color-dependent tables),
                        // case-insensitively; other style table names are left out.
                        if (name.ToLower().EndsWith(".ctb"))
                        {
                            DwgPrintUtil.PlotStyles.Add(name);
                        }
                    }
                }
            }
        }

        #endregion
        #endregion
        #endregion
        #region helper classes

        /// abstracted helper classes to AutoCad to allow higher layers to have API differences of different versions of AutoCad.
        ///
        class PrintHelper : DwgPrintUtil.IAcadPrintHelper 
        {
            readonly AutocadVersionMinusOnePrintApplication m_app;
            public PrintHelper(AutocadVersionMinusOnePrintApplication app) { m_app = app; }

            /// <summary>
            /// No setup is needed because the AutoCAD instance is created on demand through App.
            /// </summary>
            public void Initialize() {}

            public DwgPrintUtil.IAcadDocument OpenDoc(string fullname, object Readonly, object password)
            {
                // Goes through the outer App property, so the first open starts AutoCAD if it is
                // not already running.
                var doc = App.Documents.Open(fullname, Readonly, password);
                return new AcadDocument(doc);
            }

            public void DocumentsClose()
            {
                // Closes every open drawing in the instance, not only those opened through
                // OpenDoc.
                App.Documents.Close();
            }

            ACADPrev.IAcadApplication App { get { return m_app.App; } }
        }

        /// <summary>
        /// Wraps one ACADPrev document and forwards plotting calls to its Plot object.
        /// </summary>
        class AcadDocument : DwgPrintUtil.IAcadDocument 
        {
            readonly ACADPrev.AcadDocument m_doc;

            public AcadDocument(ACADPrev.AcadDocument doc) { m_doc = doc; }

            public System.Collections.Generic.IEnumerable<DwgPrintUtil.IAcadLayout> Layouts
            {
                get
                {
                    // Projection is deferred: each enumeration walks the COM Layouts collection
                    // again and creates new AcadLayout wrappers.
                    return m_doc.Layouts.Cast<ACADPrev.AcadLayout>().Select( l => new AcadLayout(l));
                }
            }

            /// <summary>
            /// Write-only; the copy count applies to the document's Plot object used by
            /// PlotToDevice.
            /// </summary>
            public int NumberOfCopies { set { Plot.NumberOfCopies = value; } }
            public void SetLayoutsToPlot(string[] layoutlist)
            {
                Plot.SetLayoutsToPlot(layoutlist);
            }

            public void PlotToDevice(object plotconfig)
            {
                // plotconfig is passed to AutoCAD unchanged; with BACKGROUNDPLOT set to 0 the plot
                // runs in the foreground.
                Plot.PlotToDevice(plotconfig);
            }

            public void Close(object saveChanges, object filename)
            {
                m_doc.Close(saveChanges, filename);
            }

            /// <summary>
            /// Read from the document on every access instead of being stored.
            /// </summary>
            ACADPrev.AcadPlot Plot { get { return m_doc.Plot; } }
        }

        /// <summary>
        /// Wraps one ACADPrev layout and maps between DwgPrintUtil enums and AutoCAD enums.
        /// </summary>
        class AcadLayout : DwgPrintUtil.IAcadLayout 
        {
            ACADPrev.AcadLayout m_layout;
            public AcadLayout(ACADPrev.AcadLayout layout) { m_layout = layout; }

            public string Name { get { return m_layout.Name; } }

            // ConfigName is the name of the device that will be used to print the document
            public string ConfigName { set { m_layout.ConfigName = value; } }

            /// Applies the specified media size to the layout. This size is applicable to PDF/Postscript output. The list of 
            /// supported sizes may be obtained from the layout that is configured to use the device.
            public string CanonicalMediaName { set { m_layout.CanonicalMediaName = value; } }

            public string[] GetCanonicalMediaNames()
            {
                return (string[])m_layout.GetCanonicalMediaNames();
            }

            public string GetLocaleMediaName(string canonicalName)
            {
                return m_layout.GetLocaleMediaName(canonicalName);
            }

            /// set the rotation of the view being printed.
            public DwgPrintUtil.EAcadPlotRotation PlotRotation
            {
                // Both directions map the four right-angle rotations one to one.
                get { return ConvertPlotRotation(m_layout.PlotRotation); }
                set { m_layout.PlotRotation = ConvertPlotRotation(value); }
            }

            public bool CenterPlot { set { m_layout.CenterPlot = value; } }
            public bool UseStandardScale { set { m_layout.UseStandardScale = value; } }

            // this is the AutoCAD representation of the standard scale.
            public Connectivity.Common.BatchPlot.PageSetup.SetupScale StandardScale { set { m_layout.StandardScale = ConvertStandardScale(value); } }

            // for when plot style_sheet is used
            public string StyleSheet { set { m_layout.StyleSheet = value; } }

            // true for style_sheet, false for Styles assigned by entity layer
            public bool PlotWithPlotStyles { set { m_layout.PlotWithPlotStyles = value; } }

            // when ever we are going to plot the view determined by the dialog box we will do that with acExtents.
            public void SetPlotTypeToExtents() { m_layout.PlotType = ACADPrev.AcPlotType.acExtents; }

            // Helpers

            private DwgPrintUtil.EAcadPlotRotation ConvertPlotRotation(ACADPrev.AcPlotRotation rotation)
            {
                switch (rotation)
                {
                    case ACADPrev.AcPlotRotation.ac0degrees : 
                        return DwgPrintUtil.EAcadPlotRotation.Degrees0;
                    case ACADPrev.AcPlotRotation.ac90degrees: 
                        return DwgPrintUtil.EAcadPlotRotation.Degrees90;
                    case ACADPrev.AcPlotRotation.ac180degrees : 
                        return DwgPrintUtil.EAcadPlotRotation.Degrees180;
                    case ACADPrev.AcPlotRotation.ac270degrees : 
                        return DwgPrintUtil.EAcadPlotRotation.Degrees270;
                }
                // Any AutoCAD rotation other than the four mapped values throws
                // InvalidOperationException instead of being guessed.
                throw new System.InvalidOperationException("unknown rotation");
            }

            private ACADPrev.AcPlotRotation ConvertPlotRotation(DwgPrintUtil.EAcadPlotRotation rotation)
            {
                switch (rotation)
                {
                    case DwgPrintUtil.EAcadPlotRotation.Degrees0: 
                        return ACADPrev.AcPlotRotation.ac0degrees;
                    case DwgPrintUtil.EAcadPlotRotation.Degrees90: 
                        return ACADPrev.AcPlotRotation.ac90degrees;
                    case DwgPrintUtil.EAcadPlotRotation.Degrees180: 
                        return ACADPrev.AcPlotRotation.ac180degrees;
                    case DwgPrintUtil.EAcadPlotRotation.Degrees270: 
                        return ACADPrev.AcPlotRotation.ac270degrees;
                }
                // Any DwgPrintUtil rotation outside the four mapped cases throws, so nothing
                // unknown reaches AutoCAD.
                throw new System.InvalidOperationException("unknown rotation");
            }

            /// <summary>
            /// Maps each named ratio to the AutoCAD constant of the same ratio, e.g. Scale1_20
            /// becomes ac1_20.
            /// </summary>
            private ACADPrev.AcPlotScale ConvertStandardScale(Connectivity.Common.BatchPlot.PageSetup.SetupScale scale)
            {
                switch (scale)
                {
                    case Connectivity.Common.BatchPlot.PageSetup.SetupScale.ScaleToFit: 
                        return ACADPrev.AcPlotScale.acScaleToFit;
                    case Connectivity.Common.BatchPlot.PageSetup.SetupScale.Scale1_1: 
                        return ACADPrev.AcPlotScale.ac1_1;
                    case Connectivity.Common.BatchPlot.PageSetup.SetupScale.Scale1_2: 
                        return ACADPrev.AcPlotScale.ac1_2;
                    case Connectivity.Common.BatchPlot.PageSetup.SetupScale.Scale1_4: 
                        return ACADPrev.AcPlotScale.ac1_4;
                    case Connectivity.Common.BatchPlot.PageSetup.SetupScale.Scale1_8: 
                        return ACADPrev.AcPlotScale.ac1_8;
                    case Connectivity.Common.BatchPlot.PageSetup.SetupScale.Scale1_10: 
                        return ACADPrev.AcPlotScale.ac1_10;
                    case Connectivity.Common.BatchPlot.PageSetup.SetupScale.Scale1_16: 
                        return ACADPrev.AcPlotScale.ac1_16;
                    case Connectivity.Common.BatchPlot.PageSetup.SetupScale.Scale1_20: 
                        return ACADPrev.AcPlotScale.ac1_20;
                    case Connectivity.Common.BatchPlot.PageSetup.SetupScale.Scale1_30: 
                        return ACADPrev.AcPlotScale.ac1_30;
                    case Connectivity.Common.BatchPlot.PageSetup.SetupScale.Scale1_40: 
                        return ACADPrev.AcPlotScale.ac1_40;
                    case Connectivity.Common.BatchPlot.PageSetup.SetupScale.Scale1_50: 
                        return ACADPrev.AcPlotScale.ac1_50;
                    case Connectivity.Common.BatchPlot.PageSetup.SetupScale.Scale1_100: 
                        return ACADPrev.AcPlotScale.ac1_100;
                    case Connectivity.Common.BatchPlot.PageSetup.SetupScale.Scale2_1: 
                        return ACADPrev.AcPlotScale.ac2_1;
                    case Connectivity.Common.BatchPlot.PageSetup.SetupScale.Scale4_1: 
                        return ACADPrev.AcPlotScale.ac4_1;
                    case Connectivity.Common.BatchPlot.PageSetup.SetupScale.Scale8_1: 
                        return ACADPrev.AcPlotScale.ac8_1;
                    case Connectivity.Common.BatchPlot.PageSetup.SetupScale.Scale10_1: 
                        return ACADPrev.AcPlotScale.ac10_1;
                    case Connectivity.Common.BatchPlot.PageSetup.SetupScale.Scale100_1: 
                        return ACADPrev.AcPlotScale.ac100_1;
                }
                // Any scale not listed falls back to scale-to-fit instead of throwing, unlike the
                // rotation conversions.
                return ACADPrev.AcPlotScale.acScaleToFit;
            }
        }

        #endregion
    }
}
