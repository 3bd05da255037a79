using System;
using System.IO;
using System.Xml.Serialization;

namespace Connectivity.Common.BatchPlot
{
    /// <summary>
    /// One sheet of a file to plot, with its page setup. Location is the local path of the file;
    /// the device, paper, scale, stamp and watermark are those of Setup.
    /// </summary>
    public class Page : IComparable
    {
        public enum PageStatus { [LocalizedDescription("Not processed")] NotProcessed, [LocalizedDescription("Processing")] Processing, [LocalizedDescription("Processed")] Processed, [LocalizedDescription("Failed")] Failed }

        private string m_location = string.Empty;
        private PageSetup m_setup = new PageSetup();

        public Page() { }

        public Page(FileInfo file, string sheet)
        {
            m_location = file == null ? string.Empty : file.FullName;
            Sheet = sheet ?? string.Empty;
            Identifier = Guid.NewGuid().ToString();
            m_setup.Device = PrinterUtil.DefaultPrinter;
        }

        /// <summary> A copy of page: same file, sheet and a copy of its setup. </summary>
        public Page(Page page)
        {
            m_location = page.m_location;
            Sheet = page.Sheet;
            Identifier = page.Identifier;
            PrintOrder = page.PrintOrder;
            PageSetupStatus = page.PageSetupStatus;
            m_setup = page.Setup == null ? new PageSetup() : (PageSetup)page.Setup.Clone();
        }

        [XmlIgnore] public FileInfo File { get { return string.IsNullOrEmpty(m_location) ? null : new FileInfo(m_location); } }

        [XmlElement] public string Sheet { get; set; }

        [XmlElement] public string Identifier { get; set; }

        [XmlElement] public uint PrintOrder { get; set; }

        /// <summary> Pages sort by their print order. </summary>
        public int CompareTo(object obj)
        {
            return PrintOrder.CompareTo(((Page)obj).PrintOrder);
        }

        [XmlElement] public bool Excluded { get; set; }

        [XmlIgnore] public PageStatus Status { get; set; }

        /// <summary> What went wrong when the page failed to print. </summary>
        [XmlIgnore] public string Detail { get; set; }

        [XmlElement] public PageSetup.SetupStatus PageSetupStatus { get; set; }

        [XmlElement("Setup")]
        public PageSetup Setup
        {
            get { return m_setup; }
            set { m_setup = value; }
        }

        [XmlElement] public virtual string Location { get { return m_location; } set { m_location = value; } }

        [XmlIgnore] public virtual string FileName { get { FileInfo fi = File; return fi == null ? string.Empty : fi.Name; } set { } }

        [XmlIgnore] public virtual string Revision { get { return string.Empty; } }

        /// <summary> The path of the file that is plotted. </summary>
        [XmlIgnore] public virtual string PlotData { get { return m_location; } }

        [XmlIgnore] public virtual string FileType { get { return Path.GetExtension(m_location ?? string.Empty).TrimStart('.').ToUpperInvariant(); } }

        [XmlIgnore] public virtual string Device { get { return m_setup.Device; } set { m_setup.Device = value; } }

        [XmlIgnore] public virtual PaperSize Size { get { return m_setup.Size; } set { m_setup.Size = value; } }

        [XmlIgnore]
        public virtual Scale Scale
        {
            get { return new Scale(m_setup.Scale) { ScalePercentage = m_setup.ScalePercentage }; }
            set { m_setup.Scale = value.SetupScale; m_setup.ScalePercentage = value.ScalePercentage; }
        }

        [XmlIgnore] public PageSetup.SetupOrientation Orientation { get { return m_setup.Orientation; } set { m_setup.Orientation = value; } }

        [XmlIgnore] public PageSetup.SetupColor Color { get { return m_setup.Color; } set { m_setup.Color = value; } }

        [XmlIgnore] public int Copies { get { return m_setup.Copies; } set { m_setup.Copies = value; } }

        [XmlIgnore] public Stamp Stamp { get { return m_setup.Stamp; } set { m_setup.Stamp = value; } }

        [XmlIgnore] public Watermark Watermark { get { return m_setup.Watermark; } set { m_setup.Watermark = value; } }

        /// <summary> Puts the page back to its default settings. </summary>
        public void ResetSetup()
        {
            Reset();
        }

        protected virtual void Reset() { }
    }
}
