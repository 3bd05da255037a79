/*
 * A batch-plot page bound to a vault file version. It keeps two paths: the vault folder (Location)
 * and the downloaded copy's path (LocalPath, held in the base Location). Assigning PlotFile copies
 * the version id, master id, folder path and name into XML-serialized fields; the live file
 * objects, thumbnail and DWF link are not serialized. A setup snapshot taken at construction acts
 * as the default; changing device, paper size or scale away from it flags the page OverRidden, and
 * Reset restores it. Plot data can come from an associated DWF page when plotting via
 * visualization files.
 */
using System;
using System.Collections.Generic;
using Connectivity.Common.BatchPlot;
using System.Xml.Serialization;
using Connectivity.Services.Document;
using Connectivity.Request.Document;
using Autodesk.Connectivity.WebServices;
using VaultRO = Autodesk.DataManagement.Client.Framework.Internal;
using Connectivity.Request.Foundation;
using Connectivity.Request.Foundation.Currency;
using System.Drawing;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Explorer.Foundation;
using Autodesk.DataManagement.Client.Framework.Vault;
using PropertyDefinition = Connectivity.Request.Foundation.Currency.PropertyDefinition;
using FileClassification = Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification;
using PropertyItem = Connectivity.Services.Foundation.PropertyItem;

namespace Connectivity.Explorer.BatchPlot {
    public class VaultPage : Page {
        
        private PlotFile m_plotFile;
        private String m_vaultPath = String.Empty;
        private long m_versionId;
        private String m_fileName = String.Empty;
        /// <summary>
        /// Starts true. PlotViaViz reads this flag on the associated DWF page to decide whether
        /// that page may be used.
        /// </summary>
        private bool m_upToDate = true;
        /// <summary>
        /// Set after the first thumbnail lookup, even one that finds nothing, so the server is
        /// asked at most once per page.
        /// </summary>
        private bool m_thumbnailRequested;
        private Image m_thumbnail;
        /// <summary>
        /// Default setup used as the reference for the OverRidden status and as the target of
        /// Reset.
        /// </summary>
        private PageSetup m_defaultSettings;
        private String m_appData = String.Empty;
        private long m_masterId;        
        private Page m_associatedDwfPage;
        private long m_originalFileVersionId;
        private FileVersion m_originalFileVersion;
        private bool m_useVisualizationFile;

        /// <summary>
        /// Parameterless constructor for XmlSerializer; it leaves PlotFile null, and the defaults
        /// come back through the DefaultSettings setter.
        /// </summary>
        public VaultPage() { }

        public VaultPage(PlotFile plotFile, String localPath, Page page) : base(page) {
            this.PlotFile = plotFile;
            LocalPath = localPath;
            // Each page gets a fresh GUID identifier, even when it is built as a copy of another
            // page.
            Identifier = System.Guid.NewGuid().ToString();
            // The defaults are taken from the source page's setup as it stands at this moment.
            m_defaultSettings = page.Setup.Clone() as PageSetup;
        }

        [XmlElement("DefaultSettings")]
        public PageSetup DefaultSettings {
            // Returns Clone() of the stored defaults rather than the stored object; the setter
            // keeps the given reference as is.
            get { return m_defaultSettings.Clone() as PageSetup; }
            set { m_defaultSettings = value; }
        }

        [XmlElement]
        public override string FileName {
            get {
                // Filled lazily from the file version when no name was set or read back from XML.
                if (StringUtils.IsNullOrEmpty(m_fileName) && FileVersion != null)
                    m_fileName = FileVersion.Name; 
                
                return m_fileName;
            }
            set { m_fileName = value; }
        }

        [XmlElement]
        public long FileVersionId {
            get { return m_versionId; }
            set { m_versionId = value; }
        }

        [XmlElement]
        public long MasterId {
            get { return m_masterId; }
            set { m_masterId = value; }
        }
        
        [XmlElement]
        public String AppData {
            get { return m_appData; }
            set { m_appData = value; }
        }

        [XmlIgnore]
        public override string Revision {
            // Not serialized; it needs PlotFile to be set.
            get { return PlotFile.Revisions; }
        }

        [XmlElement]
        public override string Location {
            get {
                return m_vaultPath;
            }
            set {
                m_vaultPath = value;
            }
        }

        [XmlElement]
        public override string Device {
            get {
                return base.Device;
            }
            set {
                string device = value;
                // The compare ignores case, so a value that differs only in case leaves the page
                // unchanged.
                if (String.Compare(Device, device, true) != 0) {
                    // A throwaway copy carrying the new device lets UIUtil.UseExtraDevice judge it
                    // before this page changes. A device that is neither installed nor an extra
                    // device falls back to the default printer.
                    VaultPage page = new VaultPage(PlotFile, LocalPath, this);
                    page.Setup = this.Setup.Clone() as PageSetup;
                    page.Setup.Device = device;
                    if (!PrinterUtil.IsPrinterInstalled(device) && !UIUtil.UseExtraDevice(page))
                        device = PrinterUtil.DefaultPrinter;

                    base.Device = device;
                    // The status moves to OverRidden once the device differs from the default;
                    // this code never moves it back.
                    if (device != m_defaultSettings.Device && PageSetupStatus != PageSetup.SetupStatus.OverRidden) {
                        PageSetupStatus = PageSetup.SetupStatus.OverRidden;
                    }

                    // The paper size is fitted only if this page's handler, looked up after the
                    // device change, supports PaperSize. An installed printer gets a size from
                    // GetPrinterCompatiblePaperSize, and an extra device keeps the current
                    // dimensions with an empty name. Otherwise newSize stays null and SetPaperSize
                    // does nothing. update is false because the size is already fitted.
                    IPrintHandler ph = UIUtil.GetPrinterHandler(this);
                    if (ph != null && ph.Supports(PrintHandlerCapabilities.PaperSize)) {
                        PaperSize newSize = null;
                        if (PrinterUtil.IsPrinterInstalled(device)) {
                            newSize = PrinterUtil.GetPrinterCompatiblePaperSize(Device, Size, null);
                        } else if (UIUtil.UseExtraDevice(this)) {
                            newSize = new PaperSize(Size.Width, Size.Height, Size.PaperKind, String.Empty, Size.RawKind);
                        }
                        SetPaperSize(newSize, false);
                        UIUtil.DisposePrinterHandler(ph);
                    }
                }
            }
        }

        [XmlIgnore]
        public override string PlotData {
            get {
                // For a file that is not itself a visualization file, when PlotViaViz holds, the
                // associated DWF page's plot data is used instead.
                if (!Utilities.CheckForVisualizationFileExtension(PlotFile.FileVersion.Name) && PlotViaViz)
                    return AssociatedDwfPage.PlotData;
                else
                    return base.PlotData;
            }
        }

        [XmlIgnore]
        public override string FileType {
            get {
                string ft = String.Empty;
                if (FileVersion != null) {
                    // Two-letter codes mark configuration member, configuration factory and design
                    // substitute. Other files use the base type, and a page with no file version
                    // gives an empty string.
                    if (FileVersion.FileClass == FileClassification.ConfigurationMember)
                        ft = "CM";
                    else if (FileVersion.FileClass == FileClassification.ConfigurationFactory)
                        ft = "CF";
                    else if (FileVersion.FileClass == FileClassification.DesignSubstitute)
                        ft = "DS";
                    else
                        ft = base.FileType;
                }
                return ft;
            }
        }

        [XmlIgnore]
        public String LocalPath {
            get {
                return base.Location;
            }
            set {
                // Writes the base Location, which this class's own Location override hides.
                base.Location = value;
            }
        }

        [XmlIgnore]
        public FileVersion FileVersion { 
            get {
                if (m_plotFile != null)
                    return m_plotFile.FileVersion;
                return null;
            } 
        }

        [XmlIgnore]
        public PlotFile PlotFile {
            get {
                return m_plotFile;
            }
            set {
                m_plotFile = value;
                // Copies identifying data into serialized fields so a page read back from XML
                // still knows its file. The vault path is the full name of the first parent
                // folder.
                if (m_plotFile != null && m_plotFile.FileVersion != null) {
                    m_versionId = m_plotFile.FileVersion.VersionId;
                    m_masterId = m_plotFile.FileVersion.MasterId;
                    m_vaultPath = m_plotFile.FileVersion.File.ParentFolders[0].FullName;
                    m_fileName = m_plotFile.FileVersion.Name;
                }
            }
        }

        [XmlIgnore]
        public Page AssociatedDwfPage {
            get {
                return m_associatedDwfPage;
            }
            set {
                m_associatedDwfPage = value;
            }
        }
        
        [XmlIgnore]
        public Image Thumbnail {
            get {
                if (!m_thumbnailRequested && m_thumbnail == null) {
                    long propDefId = 0;
                    // Finds the FILE property whose system name is Thumbnail; if several match,
                    // the last one's id is kept.
                    foreach (PropertyDefinition pd in FoundationRequestWrapper.GetPropertyDefinitions("FILE").Values) {
                        if (String.Compare(pd.SystemName, "Thumbnail") == 0) {
                            propDefId = pd.Id;
                        }
                    }

                    // With no such definition, propDefId stays 0 and the thumbnail stays null.
                    if (propDefId != 0) {
                        List<PropertyItem> properties = DocServices.Instance.GetProperties(ConnectionManager.Instance.Connection, new long[] { FileVersionId }, new long[] { propDefId });
                        if (properties.Count != 0) {
                            PropertyItem s = properties[0];
                            // The property value is read as clipboard-format bytes and turned into
                            // an Image.
                            m_thumbnail = VaultRO.ImageUtils.ClipBoardFormatToImage(s.Value as byte[]);
                        } else {
                            m_thumbnail = null;
                        }
                    }
                    m_thumbnailRequested = true;
                }

                return m_thumbnail;
            }
        }

        [XmlElement]
        public long OriginalFileVersionId {
            get { return m_originalFileVersionId; }
            set { m_originalFileVersionId = value; }
        }

        [XmlIgnore]
        public FileVersion OriginalFileVersion {
            get { return m_originalFileVersion; }
            set { m_originalFileVersion = value; }
        }

        [XmlElement]
        public bool UseVisualizationFile {
            get { return m_useVisualizationFile; }
            set { m_useVisualizationFile = value; }
        }

        [XmlIgnore]
        public bool UpToDate {
            get { return m_upToDate; }
            set { m_upToDate = value; }
        }

        [XmlIgnore]
        public bool PlotViaViz {
            get {
                // Requires the PlotViaDwf option, an associated page, and that page being up to
                // date. The associated page must be a VaultPage, or the cast throws
                // InvalidCastException.
                if (PlotOptionSettings.PlotViaDwf && AssociatedDwfPage != null && ((VaultPage)AssociatedDwfPage).UpToDate)
                    return true;
                return false;
            }
        }

        [XmlIgnore]
        public override PaperSize Size {
            get {
                return base.Size;
            }
            set {
                // Setting Size always fits the value to the current device first.
                SetPaperSize(value, true);
            }
        }

        [XmlIgnore]
        public override Scale Scale {
            get {
                return base.Scale;
            }
            set {
                base.Scale = value;
                // The new setup scale is compared with the default scale, and any difference flags
                // OverRidden.
                if (Scale.SetupScale != m_defaultSettings.Scale && PageSetupStatus != PageSetup.SetupStatus.OverRidden) {
                    PageSetupStatus = PageSetup.SetupStatus.OverRidden;
                }
            }
        }


        protected override void Reset() {
            // Does nothing until both the defaults and a setup exist. The associated DWF page is
            // given the same setup object so both pages plot alike.
            if (m_defaultSettings != null && Setup != null) {
                SetPageSetup(DefaultSettings);
                if (AssociatedDwfPage != null) {
                    AssociatedDwfPage.Setup = Setup;
                }
            }
        }

        public void SetPageSetup(PageSetup newSetup) {
            if (newSetup != null) {
                // After the swap, Size belongs to the new setup, so the current paper's original
                // measurement is carried over to it.
                if (Size != null) {
                    PaperSize.Measurement measure = Size.OriginalPaperMeasurement;
                    Setup = newSetup;
                    Size.OriginalPaperMeasurement = measure;
                } else {
                    Setup = newSetup;
                }
            }
        }

        public void SetPaperSize(PaperSize newPaperSize, bool update) {
            if (newPaperSize != null) {
                // With update true, the size is fitted to the current device; with false it is
                // taken as given, as the Device setter does after fitting it itself. A null size
                // is ignored.
                PaperSize newSize = update ? PrinterUtil.GetPrinterCompatiblePaperSize(Device, newPaperSize, null) : newPaperSize;
                if (Size != null) {
                    // The old size's original measurement carries over to the new one.
                    newSize.OriginalPaperMeasurement = Size.OriginalPaperMeasurement;
                    base.Size = newSize;
                } else {
                    base.Size = newSize;
                }
                // Size is now the newly set value; any difference from the default size flags
                // OverRidden.
                if (!Size.Equals(m_defaultSettings.Size) && PageSetupStatus != PageSetup.SetupStatus.OverRidden) {
                    PageSetupStatus = PageSetup.SetupStatus.OverRidden;
                }
            }
        }

        public void UpdateDefaultPaperSize() {
            // Fits the stored default size to the default device while keeping its original
            // measurement, so later comparisons in SetPaperSize are against a fitted size. With no
            // default size there is nothing to do.
            if (m_defaultSettings.Size != null) {
                PaperSize newSize = PrinterUtil.GetPrinterCompatiblePaperSize(m_defaultSettings.Device, m_defaultSettings.Size, null);
                newSize.OriginalPaperMeasurement = m_defaultSettings.Size.OriginalPaperMeasurement;
                m_defaultSettings.Size = newSize;
            }
        }
    }
}
