// Stand-in for the DWF generator (DWFGenerator.DWFCreateCenter). The real one opens the design file
// in its CAD host and publishes it; no CAD host runs here, so each Create call writes an output
// file that records the format, the source and the options in force, and reports the source's
// own failures (missing or unreadable file).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DWFGenerator
{
    public class DWFCreateCenter
    {
        private static readonly string[] s_inventorExtensions = { ".ipt", ".iam", ".idw", ".ipn", ".dwg" };
        private static DWFCreateCenter s_instance;

        public delegate bool SelectVaultFile(string vaultPath, string localPath);

        /// <summary>Raised when a referenced file must be fetched from the document server.</summary>
        public event SelectVaultFile DownloadVaultFile;

        public static DWFCreateCenter Instance
        {
            get { return s_instance ?? (s_instance = new DWFCreateCenter()); }
        }

        /// <summary>No DWG viewer host is installed here.</summary>
        public static bool IsTrueViewInstalled()
        {
            return false;
        }

        public string WorkingFolder { get; set; }

        public string ProjectFile { get; set; }

        public Dictionary<string, object> InventorDxfOptionsNamedValueMap { get; set; }
        public Dictionary<string, object> AcadDxfOptionsNamedValueMap { get; set; }
        public Dictionary<string, object> InventorPDFOptionsNamedValueMap { get; set; }
        public Dictionary<string, object> AcadPDFOptionsNamedValueMap { get; set; }
        public Dictionary<string, object> InventorStepOptionsNamedValueMap { get; set; }

        public bool IsInventorFile(string fileName)
        {
            string ext = Path.GetExtension(fileName).ToLowerInvariant();
            return ext != ".dwg" && s_inventorExtensions.Contains(ext);
        }

        /// <summary>Whether the part is sheet metal: the stand-in reads the part's name, as it can't open it.</summary>
        public bool IsSheetMetalPart(string fileName)
        {
            return Path.GetExtension(fileName).Equals(".ipt", StringComparison.OrdinalIgnoreCase)
                && Path.GetFileNameWithoutExtension(fileName).IndexOf("sheet", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        public DWFGeneratorResult CreateDWFFile(string srcPath, string dwfPath, ArrayList layout)
        {
            return Publish("DWF", srcPath, dwfPath, null);
        }

        public DWFGeneratorResult CreatePDFFile(string srcPath, string pdfPath, ArrayList layout)
        {
            return Publish("PDF", srcPath, pdfPath, IsInventorFile(srcPath) ? InventorPDFOptionsNamedValueMap : AcadPDFOptionsNamedValueMap);
        }

        public DWFGeneratorResult CreateDXFFile(string srcPath, string dxfPath, ArrayList layout)
        {
            return Publish("DXF", srcPath, dxfPath, IsInventorFile(srcPath) ? InventorDxfOptionsNamedValueMap : AcadDxfOptionsNamedValueMap);
        }

        public DWFGeneratorResult CreateSTEPFile(string srcPath, string stepPath, ArrayList layout)
        {
            if (!IsInventorFile(srcPath))
                return new DWFGeneratorResult(DWFGeneratorStatusEnum.UNSUPPORTED_PART);
            return Publish("STEP", srcPath, stepPath, InventorStepOptionsNamedValueMap);
        }

        /// <summary>Forgets the working folder and project of the last job.</summary>
        public void Release(bool releaseAll)
        {
            WorkingFolder = null;
            ProjectFile = null;
        }

        private DWFGeneratorResult Publish(string format, string srcPath, string outPath, Dictionary<string, object> options)
        {
            if (!File.Exists(srcPath))
                return new DWFGeneratorResult(DWFGeneratorStatusEnum.FAILED_IO_CANT_READ_SOURCE);
            try
            {
                using (StreamWriter writer = new StreamWriter(outPath))
                {
                    writer.WriteLine(format + " of " + Path.GetFileName(srcPath));
                    if (options != null)
                        foreach (KeyValuePair<string, object> option in options)
                            writer.WriteLine(option.Key + "=" + option.Value);
                    writer.WriteLine();
                    writer.Write(File.ReadAllText(srcPath));
                }
            }
            catch (IOException)
            {
                return new DWFGeneratorResult(DWFGeneratorStatusEnum.FAILED_IO_CANT_READ_SOURCE);
            }
            return new DWFGeneratorResult(DWFGeneratorStatusEnum.Success, outPath);
        }
    }
}
