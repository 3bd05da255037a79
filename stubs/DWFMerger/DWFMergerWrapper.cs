// Stand-in for the DWF toolkit's merger wrapper (DWFMergerWrapper, DWFSectionInfo): reads the
// sections of a DWF 6 package (a zip whose manifest.xml lists the sections, each with a
// descriptor that gives its paper) and nothing more; no merging or rendering.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;

namespace DWFMerger
{
    /// <summary> One section (sheet, model or other) of a DWF package. </summary>
    public class DWFSectionInfo
    {
        public enum DWFSectionUnit { eDWF_Inches, eDWF_Millimeters }

        public string SectionName { get; set; }
        public string Title { get; set; }
        public string Type { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }

        /// <summary> The paper's unit, a DWFSectionUnit value. </summary>
        public int Unit { get; set; }
    }

    public static class DWFMergerWrapper
    {
        public const string EPlotSectionType = "com.autodesk.dwf.ePlot";

        /// <summary> Nothing to set up: the stand-in reads packages with the framework's zip classes. </summary>
        public static void Init()
        {
        }

        /// <summary> The sections of the package; null when the file is no DWF package. </summary>
        public static void GetDwfSections(string fileName, ref DWFSectionInfo[] sections)
        {
            sections = ReadSections(fileName);
        }

        /// <summary> Whether the named section of the package is a plotted sheet (ePlot). </summary>
        public static bool IsEPlotSection(string fileName, string sectionName)
        {
            DWFSectionInfo[] sections = ReadSections(fileName);
            return sections != null && sections.Any(s => s.SectionName == sectionName && s.Type == EPlotSectionType);
        }

        /// <summary> The titles of the package's sections (their names when untitled). </summary>
        public static string[] GetDWFViewsNames(string fileName)
        {
            DWFSectionInfo[] sections = ReadSections(fileName);
            return sections == null ? new string[0] : sections.Select(s => string.IsNullOrEmpty(s.Title) ? s.SectionName : s.Title).ToArray();
        }

        private static DWFSectionInfo[] ReadSections(string fileName)
        {
            try
            {
                using (ZipArchive package = ZipFile.OpenRead(fileName))
                {
                    ZipArchiveEntry manifestEntry = package.GetEntry("manifest.xml");
                    if (manifestEntry == null)
                        return null;
                    XDocument manifest = Load(manifestEntry);
                    List<DWFSectionInfo> sections = new List<DWFSectionInfo>();
                    foreach (XElement section in manifest.Descendants().Where(e => e.Name.LocalName == "Section"))
                    {
                        DWFSectionInfo info = new DWFSectionInfo
                        {
                            SectionName = (string)section.Attribute("name"),
                            Title = (string)section.Attribute("title"),
                            Type = (string)section.Attribute("type"),
                            Unit = (int)DWFSectionInfo.DWFSectionUnit.eDWF_Inches
                        };
                        XElement descriptor = section.Descendants().FirstOrDefault(e => e.Name.LocalName == "Resource" && (string)e.Attribute("role") == "descriptor");
                        ZipArchiveEntry descriptorEntry = descriptor == null ? null : package.GetEntry(((string)descriptor.Attribute("href") ?? string.Empty).TrimStart('/'));
                        if (descriptorEntry != null)
                            ReadPaper(Load(descriptorEntry), info);
                        sections.Add(info);
                    }
                    return sections.ToArray();
                }
            }
            catch (InvalidDataException)
            {
                return null;
            }
            catch (IOException)
            {
                return null;
            }
        }

        private static void ReadPaper(XDocument descriptor, DWFSectionInfo info)
        {
            XElement paper = descriptor.Descendants().FirstOrDefault(e => e.Name.LocalName == "Paper");
            if (paper == null)
                return;
            info.Width = ParseDouble((string)paper.Attribute("width"));
            info.Height = ParseDouble((string)paper.Attribute("height"));
            string units = (string)paper.Attribute("units") ?? "in";
            info.Unit = units.StartsWith("mm", StringComparison.OrdinalIgnoreCase) ? (int)DWFSectionInfo.DWFSectionUnit.eDWF_Millimeters : (int)DWFSectionInfo.DWFSectionUnit.eDWF_Inches;
        }

        private static double ParseDouble(string text)
        {
            double value;
            return double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        private static XDocument Load(ZipArchiveEntry entry)
        {
            using (Stream stream = entry.Open())
                return XDocument.Load(stream);
        }
    }
}
