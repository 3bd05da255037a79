// Stand-in for the .dwg host's automation plot surface (Autodesk.AutoCAD.Interop layouts and plot):
// no host renders here. A document's layouts are those the drawing-engine stand-in reads from the
// drawing (the model space, then its LAYOUT lines with their device, paper and rotation); the host
// knows no plotter configurations, plot style tables or media names. Plotting a layout writes one
// text print-out per copy, <drawing>-<layout>-<n>.txt, listing what the layout was set to, into
// the folder named by the environment setting BATCHPLOT_OUTPUT (else BatchPlot in the temp folder).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.Interop.Common;
using DWGDBXEngineWrapper;

namespace Autodesk.AutoCAD.Interop
{
    public partial class AcadDocument
    {
        private List<AcadLayout> m_layouts;
        private AcadPlot m_plot;

        /// <summary> The drawing's layouts, the model space first; a new drawing has only the model space. </summary>
        public List<AcadLayout> Layouts
        {
            get
            {
                if (m_layouts == null)
                {
                    IDwgDatabase database = FullName == null ? null : ACADUtility.OpenDrawing(FullName);
                    m_layouts = database == null ? new List<AcadLayout> { new AcadLayout("Model", new string[0]) }
                        : database.GetLayoutNames().Select(n => new AcadLayout(n, database.GetPlotSettings(n))).ToList();
                }
                return m_layouts;
            }
        }

        public AcadLayout ActiveLayout
        {
            get { return Layouts[0]; }
        }

        public AcadPlot Plot
        {
            get { return m_plot ?? (m_plot = new AcadPlot(this)); }
        }
    }

    public class AcadPlot
    {
        private readonly AcadDocument m_document;
        private string[] m_layoutNames;

        internal AcadPlot(AcadDocument document)
        {
            m_document = document;
            NumberOfCopies = 1;
        }

        public int NumberOfCopies { get; set; }

        public void SetLayoutsToPlot(object layoutList)
        {
            m_layoutNames = (string[])layoutList;
        }

        /// <summary> Plots the chosen layouts (else the active one) to each layout's device; the configuration argument is not used. </summary>
        public bool PlotToDevice(object plotConfig)
        {
            string folder = Environment.GetEnvironmentVariable("BATCHPLOT_OUTPUT");
            if (string.IsNullOrEmpty(folder))
                folder = Path.Combine(Path.GetTempPath(), "BatchPlot");
            Directory.CreateDirectory(folder);
            string drawing = Path.GetFileNameWithoutExtension(m_document.FullName ?? "Drawing");
            IEnumerable<AcadLayout> layouts = m_layoutNames == null ? new[] { m_document.ActiveLayout }
                : m_document.Layouts.Where(l => m_layoutNames.Contains(l.Name, StringComparer.OrdinalIgnoreCase));
            foreach (AcadLayout layout in layouts)
            {
                for (int copy = 1; copy <= NumberOfCopies; copy++)
                    File.WriteAllText(Path.Combine(folder, drawing + "-" + layout.Name + "-" + copy + ".txt"), layout.Describe());
            }
            return true;
        }
    }
}

namespace Autodesk.AutoCAD.Interop.Common
{
    public enum AcPlotType
    {
        acExtents
    }

    public enum AcPlotRotation
    {
        ac0degrees,
        ac90degrees,
        ac180degrees,
        ac270degrees
    }

    public enum AcPlotScale
    {
        acScaleToFit,
        ac1_1,
        ac1_2,
        ac1_4,
        ac1_8,
        ac1_10,
        ac1_16,
        ac1_20,
        ac1_30,
        ac1_40,
        ac1_50,
        ac1_100,
        ac2_1,
        ac4_1,
        ac8_1,
        ac10_1,
        ac100_1
    }

    /// <summary> A layout and its plot settings, as the drawing holds them and the caller sets them. </summary>
    public class AcadLayout
    {
        private readonly string m_paper;

        internal AcadLayout(string name, string[] plotSettings)
        {
            Name = name;
            if (plotSettings.Length >= 4)
            {
                ConfigName = plotSettings[0];
                m_paper = plotSettings[1] + " x " + plotSettings[2] + " mm";
                PlotRotation = (AcPlotRotation)int.Parse(plotSettings[3], CultureInfo.InvariantCulture);
            }
        }

        public string Name { get; private set; }
        public string ConfigName { get; set; }
        public string CanonicalMediaName { get; set; }
        public AcPlotRotation PlotRotation { get; set; }
        public bool CenterPlot { get; set; }
        public bool UseStandardScale { get; set; }
        public AcPlotScale StandardScale { get; set; }
        public string StyleSheet { get; set; }
        public bool PlotWithPlotStyles { get; set; }
        public AcPlotType PlotType { get; set; }

        public void RefreshPlotDeviceInfo()
        {
        }

        public object GetPlotDeviceNames()
        {
            return new string[0];
        }

        public object GetPlotStyleTableNames()
        {
            return new string[0];
        }

        public object GetCanonicalMediaNames()
        {
            return new string[0];
        }

        public string GetLocaleMediaName(string name)
        {
            return name;
        }

        internal string Describe()
        {
            return "Printer: " + ConfigName + Environment.NewLine + "Layout: " + Name + Environment.NewLine
                + "Paper: " + (CanonicalMediaName ?? m_paper) + Environment.NewLine + "Rotation: " + PlotRotation + Environment.NewLine
                + "Plot type: " + PlotType + (CenterPlot ? ", centered" : string.Empty) + Environment.NewLine
                + "Scale: " + (UseStandardScale ? StandardScale.ToString() : "custom") + Environment.NewLine
                + "Plot style: " + (PlotWithPlotStyles ? StyleSheet : "none") + Environment.NewLine;
        }
    }
}
