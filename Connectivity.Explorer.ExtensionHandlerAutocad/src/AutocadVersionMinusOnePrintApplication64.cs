/*
 * Drives a hidden 64-bit AutoCAD instance through its COM interface to batch-print drawings and to
 * list the plot devices and plot style tables it can use. The AutoCAD instance is created lazily
 * the first time App is read: CreateApplication starts it, turns off its dialogs, and records the
 * system variables it changes so that CleanUpApplication can put them back before quitting. Print
 * hands DwgPrintUtil a PrintHelper, which opens documents through that same instance and returns
 * them wrapped in the nested AcadDocument and AcadLayout adapters. Those adapters map the shared
 * DwgPrintUtil interfaces and enums onto the ACADPrev64 types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ACADPrev64;
using Connectivity.Common.BatchPlot;

namespace Connectivity.Explorer.ExtensionHandlerAutocad
{
    internal class AutocadVersionMinusOnePrintApplication64 : AutocadVersionMinusOnePrintApplication
    {
        /// <summary>
        /// Kept alongside m_acadApp and never released before Quit, as the note in
        /// CreateApplication explains.
        /// </summary>
        private ACADPrev64.AcadApplicationClass m_acadAppClass;
        /// <summary>
        /// Null until CreateApplication runs and again after CleanUpApplication, so the next read
        /// of App starts a new AutoCAD instance.
        /// </summary>
        private ACADPrev64.IAcadApplication m_acadApp;

        public AutocadVersionMinusOnePrintApplication64()
        {
        }

        /// <summary>
        /// Reading App starts AutoCAD if it is not running yet, so this check costs a full
        /// application launch. Any exception thrown while starting it is reported as not installed.
        /// </summary>
        public override Boolean IsInstalled()
        {
            try
            {
                if (App == null) return false;
                return true;
            }
            catch { }
            return false;
        }

        public override void Print(Connectivity.Common.BatchPlot.Page setup)
        {
            PrintHelper helper = new PrintHelper(this);
            // DwgPrintUtil runs the page setup and calls back into the helper, which reaches
            // AutoCAD only through App, so nothing starts until the first document is opened.
            DwgPrintUtil.Print(setup, helper);

        }

        private ACADPrev64.IAcadApplication App
        {
            get
            {
                // Later reads reuse the running instance and skip creation.
                if(m_acadApp != null) return m_acadApp;
                // create dynamically
                InvokeCreateApplication();

                // Returns null if creation left m_acadApp unset, and IsInstalled treats that as
                // not installed.
                return m_acadApp;
            }
        }

        protected override void CreateApplication()
        {
			// It is very important not to call Release on AcadApplicationClass
			// until after calling Quit on it.  Calling Release on AcadApplicationClass calls
			// release on IAcadApplication, causing it to automatically go away.
			// SO WE NEVER DO THIS.
            m_acadAppClass = new AcadApplicationClass();
            m_acadApp = m_acadAppClass.Application;

            // Runs AutoCAD without showing its window, so batch printing needs no user
            // interaction.
            m_acadApp.Visible = false;

            // These preferences turn off warnings, the startup dialog and the layout setup prompts
            // that would otherwise stop an unattended run. FullCRCValidation checks each object as
            // a drawing is opened.
            m_acadApp.Preferences.System.ShowWarningMessages = false;
            m_acadApp.Preferences.System.EnableStartupDialog = false;
            m_acadApp.Preferences.Display.LayoutShowPlotSetup = false;
            m_acadApp.Preferences.Display.LayoutCreateViewport = false;
            m_acadApp.Preferences.OpenSave.ShowProxyDialogBox = false;
            m_acadApp.Preferences.OpenSave.FullCRCValidation = true;
            // AutoCAD uses this font in place of any font a drawing refers to but cannot find.
            m_acadApp.Preferences.Files.AltFontFile = "simplex.shx";

            // Reads must come before writes so that m_systemVariable holds the user's original
            // values. GetVariables calls Add, which throws on a key that is already present. It
            // relies on CleanUpApplication having emptied the dictionary since the last creation.
            GetVariables();
            SetVariables();
        }

        private void GetVariables()
        {
            // Every value is read from the active document, so AutoCAD must have one open when
            // this runs.
            m_systemVariable.Add(CMDDIA, m_acadApp.ActiveDocument.GetVariable(CMDDIA));
            m_systemVariable.Add(EXPERT, m_acadApp.ActiveDocument.GetVariable(EXPERT));
            m_systemVariable.Add(FILEDIA, m_acadApp.ActiveDocument.GetVariable(FILEDIA));
            m_systemVariable.Add(SSLOCATE, m_acadApp.ActiveDocument.GetVariable(SSLOCATE));
            m_systemVariable.Add(PROXYNOTICE, m_acadApp.ActiveDocument.GetVariable(PROXYNOTICE));
            m_systemVariable.Add(BACKGROUNDPLOT, m_acadApp.ActiveDocument.GetVariable(BACKGROUNDPLOT));
        }

        private void SetVariables()
        {
            // A value of 0 turns off command and file dialogs, selection-position prompts and
            // proxy notices, and makes plots run in the foreground. EXPERT is set to 5.
            m_acadApp.ActiveDocument.SetVariable(CMDDIA, 0);
            m_acadApp.ActiveDocument.SetVariable(FILEDIA, 0);
            m_acadApp.ActiveDocument.SetVariable(SSLOCATE, 0);
            m_acadApp.ActiveDocument.SetVariable(PROXYNOTICE, 0);
            m_acadApp.ActiveDocument.SetVariable(EXPERT, 5); // Expert mode = True
            m_acadApp.ActiveDocument.SetVariable(BACKGROUNDPLOT, 0);
        }

        private void RollbackVariables()
        {
            // Writes back exactly the six values that SetVariables changed, taken from the copies
            // saved by GetVariables.
            m_acadApp.ActiveDocument.SetVariable(CMDDIA, m_systemVariable[CMDDIA]);
            m_acadApp.ActiveDocument.SetVariable(FILEDIA, m_systemVariable[FILEDIA]);
            m_acadApp.ActiveDocument.SetVariable(SSLOCATE, m_systemVariable[SSLOCATE]);
            m_acadApp.ActiveDocument.SetVariable(PROXYNOTICE, m_systemVariable[PROXYNOTICE]);
            m_acadApp.ActiveDocument.SetVariable(EXPERT, m_systemVariable[EXPERT]);
            m_acadApp.ActiveDocument.SetVariable(BACKGROUNDPLOT, m_systemVariable[BACKGROUNDPLOT]);
        }

        protected override void CleanUpApplication()
        {
            if (m_acadApp != null)
            {
                // An empty dictionary means nothing was changed, or the values were already
                // restored, so the rollback step is skipped.
                if (m_systemVariable.Count != 0)
                {
                    try
                    {
                        // Creates a new drawing from acad.dwt so that RollbackVariables has an
                        // ActiveDocument to write to. The drawings are closed again afterwards.
                        m_acadApp.Documents.Add("acad.dwt");
                        RollbackVariables();
                        m_acadApp.Documents.Close();
                    }
                    catch { }
                    finally
                    {
                        // Emptied whether or not the restore worked, so the next CreateApplication
                        // can Add the keys again.
                        m_systemVariable.Clear();
                    }
                }

                // Quit runs before the reference is dropped, in line with the ordering rule noted
                // in CreateApplication.
                m_acadApp.Quit();
                m_acadApp = null;
            }
        }

        protected override void GetExtraDevicesInner()
        {
            // DwgPrintUtil.ExtraDevices acts as a cache. Once it is non-null, later calls return
            // at once without touching AutoCAD.
            if (DwgPrintUtil.ExtraDevices == null)
            {
                // Refreshes the layout's device information so the list below reflects the plotter
                // configurations that are present right now.
                App.ActiveDocument.ActiveLayout.RefreshPlotDeviceInfo();
        
                // The list is assigned before it is filled. If the name query throws, an empty
                // list stays cached.
                DwgPrintUtil.ExtraDevices = new List<string>();

                String[] oExtraDeviceNames = (String[])App.ActiveDocument.ActiveLayout.GetPlotDeviceNames();
                if (oExtraDeviceNames != null)
                {
                    foreach (String s in oExtraDeviceNames)
                    {
                        // Keeps only PC3 plotter configuration files, compared without regard to
                        // case. For example, "Plotter.PC3" is kept, while a system printer name
                        // with no extension is skipped.
                        if (s.ToLower().EndsWith(".pc3")) DwgPrintUtil.ExtraDevices.Add(s);
                    }
                }
            }
        }

        protected override void GetPlotStylesInner()
        {
            // Same caching pattern as GetExtraDevicesInner, applied to DwgPrintUtil.PlotStyles.
            if (DwgPrintUtil.PlotStyles == null)
            {
                App.ActiveDocument.ActiveLayout.RefreshPlotDeviceInfo();

                DwgPrintUtil.PlotStyles = new List<string>();

                String[] oPlotStylesNames = (String[])App.ActiveDocument.ActiveLayout.GetPlotStyleTableNames();
                if (oPlotStylesNames != null)
                {
                    foreach (String s in oPlotStylesNames)
                    {
                        // Keeps only color-dependent .ctb style tables, so .stb named style tables
                        // are left out.
                        if (s.ToLower().EndsWith(".ctb")) DwgPrintUtil.PlotStyles.Add(s);
                    }
                }
            }
        }

        /// <summary>
        /// Gives DwgPrintUtil access to documents without exposing the AutoCAD instance. Every call
        /// goes through the outer App property, so AutoCAD is started on first use.
        /// </summary>
        sealed class PrintHelper : DwgPrintUtil.IAcadPrintHelper
        {
            public PrintHelper(AutocadVersionMinusOnePrintApplication64 app)
            {
                m_app = app;
            }

            public void Initialize()
            {
            }

            public DwgPrintUtil.IAcadDocument OpenDoc(string fullname, object Readonly, object password)
            {
                // Readonly and password are passed unchanged to the COM Open call. The result is
                // wrapped so that callers only see the DwgPrintUtil interface.
                ACADPrev64.AcadDocument doc = App.Documents.Open(fullname, Readonly, password);

                return new AcadDocument(doc);
            }

            public void DocumentsClose()
            {
                // Closes every open drawing in the shared AutoCAD instance, not only those opened
                // through this helper.
                App.Documents.Close();
            }

            private ACADPrev64.IAcadApplication App
            {
                get { return m_app.App; }
            }
            
            readonly AutocadVersionMinusOnePrintApplication64 m_app;
        }

 
        sealed class AcadDocument : DwgPrintUtil.IAcadDocument
        {
            public AcadDocument(ACADPrev64.AcadDocument doc)
            {
                m_doc = doc;
            }

            public IEnumerable<DwgPrintUtil.IAcadLayout> Layouts
            {
                get
                {
                    // Evaluated lazily, so each enumeration creates new AcadLayout wrappers over
                    // the document's live Layouts collection.
                    return m_doc.Layouts.Cast<ACADPrev64.AcadLayout>().Select(l => new AutocadVersionMinusOnePrintApplication64.AcadLayout(l));
                }
            }

            public int NumberOfCopies
            {
                // The settings below all go to the document's single Plot object, so the copy
                // count and layout list stay in effect for the next PlotToDevice call.
                set { Plot.NumberOfCopies = value; }
            }

            public void SetLayoutsToPlot(string[] layoutlist)
            {
                Plot.SetLayoutsToPlot(layoutlist);
            }

            public void PlotToDevice(Object plotconfig)
            {
                Plot.PlotToDevice(plotconfig);
            }

            public void Close(object saveChanges, object filename)
            {
                // Both arguments are passed unchanged to the COM Close call.
                m_doc.Close(saveChanges, filename);
            }

            private AcadPlot Plot
            {
                get { return m_doc.Plot; }
            }


            readonly ACADPrev64.AcadDocument m_doc;
        }

        sealed class AcadLayout : DwgPrintUtil.IAcadLayout
        {
            public AcadLayout(ACADPrev64.AcadLayout layout)
            {
                m_layout = layout;
            }

            public string Name
            {
                get { return m_layout.Name; }
            }

            public string ConfigName
            {
                set { m_layout.ConfigName = value; }
            }

            public string CanonicalMediaName
            {
                set { m_layout.CanonicalMediaName = value; }
            }

            public string[] GetCanonicalMediaNames()
            {
                return (string[])m_layout.GetCanonicalMediaNames();
            }

            public string GetLocaleMediaName(string canonicalName)
            {
                return m_layout.GetLocaleMediaName(canonicalName);
            }

            public DwgPrintUtil.EAcadPlotRotation PlotRotation
            {
                get { return ConvertPlotRotation(m_layout.PlotRotation); }
                // Each direction uses its own overload of ConvertPlotRotation, chosen by the
                // argument type.
                set { m_layout.PlotRotation = ConvertPlotRotation(value); }
            }

            public bool CenterPlot
            {
                set { m_layout.CenterPlot = value; }
            }

            public bool UseStandardScale
            {
                set { m_layout.UseStandardScale = value; }
            }

            public Common.BatchPlot.PageSetup.SetupScale StandardScale
            {
                // Values with no matching AcPlotScale fall back to scale-to-fit.
                set { m_layout.StandardScale = ConvertStandardScale(value); }
            }

            public string StyleSheet
            {
                set { m_layout.StyleSheet = value; }
            }

            public bool PlotWithPlotStyles
            {
                set { m_layout.PlotWithPlotStyles = value; }
            }

            public void SetPlotTypeToExtents()
            {
                // Plots the full drawing extents instead of a view, window or limits.
                m_layout.PlotType = AcPlotType.acExtents;
            }

            private DwgPrintUtil.EAcadPlotRotation ConvertPlotRotation(AcPlotRotation rotation)
            {
                // Only the four right angles are mapped. Any other value throws instead of picking
                // a default.
                switch (rotation)
                {
                    case AcPlotRotation.ac0degrees: return DwgPrintUtil.EAcadPlotRotation.Degrees0;
                    case AcPlotRotation.ac90degrees: return DwgPrintUtil.EAcadPlotRotation.Degrees90;
                    case AcPlotRotation.ac180degrees: return DwgPrintUtil.EAcadPlotRotation.Degrees180;
                    case AcPlotRotation.ac270degrees: return DwgPrintUtil.EAcadPlotRotation.Degrees270;
                }

                throw new InvalidOperationException("unknown rotation");
            }

            private AcPlotRotation ConvertPlotRotation(DwgPrintUtil.EAcadPlotRotation rotation)
            {
                switch (rotation)
                {
                    case DwgPrintUtil.EAcadPlotRotation.Degrees0: return AcPlotRotation.ac0degrees;
                    case DwgPrintUtil.EAcadPlotRotation.Degrees90: return AcPlotRotation.ac90degrees;
                    case DwgPrintUtil.EAcadPlotRotation.Degrees180: return AcPlotRotation.ac180degrees;
                    case DwgPrintUtil.EAcadPlotRotation.Degrees270: return AcPlotRotation.ac270degrees;
                }

                throw new InvalidOperationException("unknown rotation");
            }

            private AcPlotScale ConvertStandardScale(Common.BatchPlot.PageSetup.SetupScale scale)
            {
                // A one-to-one name mapping. For example, Scale_1_50 becomes ac1_50.
                switch (scale)
                {
                    case Common.BatchPlot.PageSetup.SetupScale.ScaleToFit: return AcPlotScale.acScaleToFit;
                    case Common.BatchPlot.PageSetup.SetupScale.Scale_1_4: return AcPlotScale.ac1_4;
                    case Common.BatchPlot.PageSetup.SetupScale.Scale_1_2: return AcPlotScale.ac1_2;
                    case Common.BatchPlot.PageSetup.SetupScale.Scale_1_1: return AcPlotScale.ac1_1;
                    case Common.BatchPlot.PageSetup.SetupScale.Scale_2_1: return AcPlotScale.ac2_1;
                    case Common.BatchPlot.PageSetup.SetupScale.Scale_4_1: return AcPlotScale.ac4_1;
                    case Common.BatchPlot.PageSetup.SetupScale.Scale_8_1: return AcPlotScale.ac8_1;
                    case Common.BatchPlot.PageSetup.SetupScale.Scale_10_1: return AcPlotScale.ac10_1;
                    case Common.BatchPlot.PageSetup.SetupScale.Scale_100_1: return AcPlotScale.ac100_1;
                    case Common.BatchPlot.PageSetup.SetupScale.Scale_1_40: return AcPlotScale.ac1_40;
                    case Common.BatchPlot.PageSetup.SetupScale.Scale_1_50: return AcPlotScale.ac1_50;
                    case Common.BatchPlot.PageSetup.SetupScale.Scale_1_100: return AcPlotScale.ac1_100;
                    case Common.BatchPlot.PageSetup.SetupScale.Scale_1_8: return AcPlotScale.ac1_8;
                    case Common.BatchPlot.PageSetup.SetupScale.Scale_1_10: return AcPlotScale.ac1_10;
                    case Common.BatchPlot.PageSetup.SetupScale.Scale_1_20: return AcPlotScale.ac1_20;
                    case Common.BatchPlot.PageSetup.SetupScale.Scale_1_30: return AcPlotScale.ac1_30;
                    case Common.BatchPlot.PageSetup.SetupScale.Scale_1_16: return AcPlotScale.ac1_16;
                    default: return AcPlotScale.acScaleToFit;
                }
            }
            
            // access to the obj.
            ACADPrev64.AcadLayout m_layout;
        }
    }
}
