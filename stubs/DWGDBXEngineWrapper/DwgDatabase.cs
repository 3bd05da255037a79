// Stand-in for the drawing engine's database (DWGDBXEngineWrapper.IDwgDatabase and
// ACADUtility.OpenDrawing, with the revision-table calls). The drawing format is not rebuilt: as with
// the engine stand-in of 109/116 (stubs/DBXEngineWrapper), a drawing here is a plain text file of
// tab-separated lines, of which the database reads
//   TYPE     <origin: Acad, Ace, Acm, Mdt, Civil3d, Inventor, Dgn>   (optional; Acad when absent)
//   SAVEDBY  <the application that saved it>                      (optional)
//   LAYOUT   <paper-space layout name> [<plot device> <paper width mm> <paper height mm> <rotation 0-3>]
//                                                                 (the model space is always there)
//   REF      <ref id> <stored path> [overlay]                     (an external reference)
// and keeps the other lines as they are. A host document of the Inventor stand-in (XML) saved as
// .dwg is an Inventor drawing. Opening, reading and repointing references and saving need only
// the database; the host application stays unavailable (HostApp fails), and so do the revision
// table calls, which need it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DWGDBXEngineWrapper
{
    /// <summary> An open drawing database. </summary>
    public interface IDwgDatabase
    {
        string FileName { get; }

        /// <summary> The application the drawing was made with (its TYPE). </summary>
        string FileType { get; }

        /// <summary> The application that last saved the drawing, or null. </summary>
        string SavedBy { get; }

        /// <summary> Whether a change has not been saved yet. </summary>
        bool IsModified { get; }

        /// <summary> The paths the references are stored under, in the drawing's order. </summary>
        List<string> GetXrefPaths();

        /// <summary> Points the references stored under the old path (any case) at the new path; false when there is none. </summary>
        bool SetXrefPath(string storedPath, string newPath);

        /// <summary> Detaches the references stored under the path (any case); false when there is none. </summary>
        bool RemoveXref(string storedPath);

        /// <summary> The layouts: "Model" (the model space) first, then the paper-space layouts. </summary>
        List<string> GetLayoutNames();

        /// <summary> The plot settings that the layout's line holds after its name (device, paper width and height in mm, rotation in quarter turns); empty when none. </summary>
        string[] GetPlotSettings(string layout);

        /// <summary> Writes the drawing to its file. </summary>
        void Save();

        void Close();
    }

    public static partial class ACADUtility
    {
        public enum RevisionBlockUpdateResult
        {
            Success,
            Success_NoUpdate,
            Error_InitializationOutOfDate,
            Error_NoRevTable,
            Error_NoIndentifyingColumn,
            Error_OpenDrawing,
            Error_Failed
        }

        /// <summary> Opens the drawing's database; a missing file fails. </summary>
        public static IDwgDatabase OpenDrawing(string fileName)
        {
            return new TextDrawingDatabase(fileName);
        }

        /// <summary> Checks that the host's working database is there; it never is (no host). </summary>
        public static void CheckWorkingDataBase()
        {
            throw new EngineNotAvailableException();
        }

        public static bool GetRevisionBlock(IDwgDatabase database, List<string> columnHeaders, List<Dictionary<string, string>> rows)
        {
            throw new EngineNotAvailableException();
        }

        public static RevisionBlockUpdateResult UpdateRevisionBlock(IDwgDatabase database, List<string> identifiers, List<string> columnHeaders, List<List<string>> data)
        {
            throw new EngineNotAvailableException();
        }
    }

    internal class TextDrawingDatabase : IDwgDatabase
    {
        private const int KindColumn = 0, RefPathColumn = 2;
        private readonly List<string[]> m_lines;

        public TextDrawingDatabase(string fileName)
        {
            if (!File.Exists(fileName))
                throw new FileNotFoundException("The drawing can't be opened.", fileName);
            FileName = fileName;
            IsInventorDocument = FRMxDocumentFile.Load(fileName) != null;
            m_lines = IsInventorDocument ? new List<string[]> { new[] { "TYPE", "Inventor" } }
                : File.ReadAllLines(fileName).Select(l => l.Split('\t')).ToList();
        }

        private bool IsInventorDocument { get; set; }

        public string FileName { get; private set; }

        public string FileType
        {
            get { return Value("TYPE") ?? "Acad"; }
        }

        public string SavedBy
        {
            get { return Value("SAVEDBY"); }
        }

        public bool IsModified { get; private set; }

        public List<string> GetXrefPaths()
        {
            return Records("REF").Select(l => l[RefPathColumn]).ToList();
        }

        public bool SetXrefPath(string storedPath, string newPath)
        {
            bool found = false;
            foreach (string[] line in Records("REF").Where(l => Same(l[RefPathColumn], storedPath)))
            {
                found = true;
                if (line[RefPathColumn] != newPath)
                {
                    line[RefPathColumn] = newPath;
                    IsModified = true;
                }
            }
            return found;
        }

        public bool RemoveXref(string storedPath)
        {
            int removed = m_lines.RemoveAll(l => l.Length > RefPathColumn && l[KindColumn] == "REF" && Same(l[RefPathColumn], storedPath));
            IsModified |= removed > 0;
            return removed > 0;
        }

        public List<string> GetLayoutNames()
        {
            return new[] { "Model" }.Concat(Records("LAYOUT").Select(l => l[1])).ToList();
        }

        public string[] GetPlotSettings(string layout)
        {
            string[] line = Records("LAYOUT").FirstOrDefault(l => l[1] == layout);
            return line == null ? new string[0] : line.Skip(2).ToArray();
        }

        public void Save()
        {
            if (IsInventorDocument)
                throw new InvalidOperationException("An Inventor drawing is saved by its own host.");
            File.WriteAllLines(FileName, m_lines.Select(l => string.Join("\t", l)));
            IsModified = false;
        }

        public void Close()
        {
        }

        private IEnumerable<string[]> Records(string kind)
        {
            int width = kind == "REF" ? RefPathColumn + 1 : 2;
            return m_lines.Where(l => l.Length >= width && l[KindColumn] == kind);
        }

        private string Value(string kind)
        {
            return Records(kind).Select(l => l[1]).FirstOrDefault();
        }

        private static bool Same(string a, string b)
        {
            return string.Equals(Normal(a), Normal(b), StringComparison.OrdinalIgnoreCase);
        }

        private static string Normal(string path)
        {
            return path == null ? null : path.Replace('\\', '/');
        }
    }
}
