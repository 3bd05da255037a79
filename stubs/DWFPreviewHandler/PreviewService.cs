// Stand-in for the DWF viewer's helper process (x32\DWFPreviewHandler.exe) that serves the .dwf
// extension handler's (035) plot calls over its pipe "JALRANIXDwfPreviewHost<process id>" (under Mono,
// whose WCF has no named pipes, over TCP on this machine, port 9000 + id % 1000). The viewer is a
// renderer, and none is here: it reads the loaded package's sections as stubs/DWFMerger does, and
// printing a section writes a text print-out per copy, <file>-<section>-<n>.txt, listing what the
// section is printed with, into the folder named by BATCHPLOT_OUTPUT (else BatchPlot in the temp
// folder); a bitmap of the view is blank.
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using DWFMerger;

namespace DWFPreviewHandler
{
    [ServiceContract(Name = "IDesignReviewPlotService", Namespace = "Connectivity.Explorer.Document", SessionMode = SessionMode.Allowed)]
    public interface IDesignReviewPlotService
    {
        [OperationContract] void Unload();
        [OperationContract] bool Ping(int ownerId);
        [OperationContract] void SetDwfWrapperControlsExpressViewerControlSourcePath(string sourcePath);
        [OperationContract] void WaitForPageLoaded();
        [OperationContract] void SetCurrentSection(string sectionTitle);
        [OperationContract] void SetCurrentPage(string pageTitle);
        [OperationContract] string GetCurrentSectionTypeName();
        [OperationContract] void GetViewRect(out double left, out double bottom, out double right, out double top);
        [OperationContract] void SetViewRect(double left, double bottom, double right, double top);
        [OperationContract] void ApplyColorSetting_RestoreColors();
        [OperationContract] void ApplyColorSetting_BlackAndWhite();
        [OperationContract] void ApplyColorSetting_ClearScale();
        [OperationContract] void SetPaperColorToWhite();
        [OperationContract] void Print(string fullFilename, double left, double right, double bottom, double top, double width, double height, bool is3dFile,
            string printPaperName, string device, int orientation, short numCopies, bool blackAndWhite);
        [OperationContract] void SaveToBitmap(string bitmapFullPath, int width, int height);
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class PreviewService : IDesignReviewPlotService
    {
        private DWFSectionInfo[] m_sections = new DWFSectionInfo[0];
        private DWFSectionInfo m_section;
        private string m_colors = "as drawn";

        /// <summary> The process that started the helper; the helper ends when it is gone. </summary>
        public static int OwnerId { get; private set; }

        public void Unload()
        {
            m_sections = new DWFSectionInfo[0];
            m_section = null;
        }

        public bool Ping(int ownerId)
        {
            OwnerId = ownerId;
            return true;
        }

        /// <summary> Loads a package: its sections, the first one current. </summary>
        public void SetDwfWrapperControlsExpressViewerControlSourcePath(string sourcePath)
        {
            DWFSectionInfo[] sections = null;
            DWFMergerWrapper.GetDwfSections(sourcePath, ref sections);
            m_sections = sections ?? new DWFSectionInfo[0];
            m_section = m_sections.FirstOrDefault();
        }

        public void WaitForPageLoaded()
        {
        }

        public void SetCurrentSection(string sectionTitle)
        {
            m_section = m_sections.FirstOrDefault(s => s.SectionName == sectionTitle || s.Title == sectionTitle) ?? m_section;
        }

        /// <summary> A package's sections here are one page each. </summary>
        public void SetCurrentPage(string pageTitle)
        {
        }

        public string GetCurrentSectionTypeName()
        {
            return m_section == null ? string.Empty : m_section.Type ?? string.Empty;
        }

        /// <summary> The whole paper of the current section. </summary>
        public void GetViewRect(out double left, out double bottom, out double right, out double top)
        {
            left = 0;
            bottom = 0;
            right = m_section == null ? 0 : m_section.Width;
            top = m_section == null ? 0 : m_section.Height;
        }

        public void SetViewRect(double left, double bottom, double right, double top)
        {
        }

        public void ApplyColorSetting_RestoreColors() { m_colors = "as drawn"; }

        public void ApplyColorSetting_BlackAndWhite() { m_colors = "black and white"; }

        public void ApplyColorSetting_ClearScale() { m_colors = "grayscale"; }

        public void SetPaperColorToWhite()
        {
        }

        public void Print(string fullFilename, double left, double right, double bottom, double top, double width, double height, bool is3dFile,
            string printPaperName, string device, int orientation, short numCopies, bool blackAndWhite)
        {
            if (m_section == null)
                throw new FaultException("No section of " + fullFilename + " is loaded.");
            string folder = Environment.GetEnvironmentVariable("BATCHPLOT_OUTPUT");
            if (string.IsNullOrEmpty(folder))
                folder = Path.Combine(Path.GetTempPath(), "BatchPlot");
            Directory.CreateDirectory(folder);
            string text = string.Format(CultureInfo.InvariantCulture,
                "File: {0}\nSection: {1} ({2}, {3})\nDevice: {4}\nPaper: {5} ({6} x {7}), {8}\nView: {9}, {10} to {11}, {12}\nColors: {13}\n",
                fullFilename, m_section.SectionName, m_section.Title, m_section.Type, device, printPaperName, width, height,
                orientation == 1 ? "landscape" : "portrait", left, bottom, right, top, blackAndWhite ? "black and white" : m_colors);
            for (int copy = 1; copy <= Math.Max((short)1, numCopies); copy++)
                File.WriteAllText(Path.Combine(folder, Path.GetFileNameWithoutExtension(fullFilename) + "-" + m_section.SectionName + "-" + copy + ".txt"), text);
        }

        /// <summary> No renderer: the bitmap of the view is blank paper. </summary>
        public void SaveToBitmap(string bitmapFullPath, int width, int height)
        {
            using (Bitmap bitmap = new Bitmap(Math.Max(1, width), Math.Max(1, height)))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                    graphics.Clear(Color.White);
                bitmap.Save(bitmapFullPath);
            }
        }
    }
}
