using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DWGDBXEngineWrapper;
using FileUtils = Connectivity.Request.Common.Internal.Utils.FileUtils;

namespace Connectivity.Request.ExtensionHandler.Autocad.Internal
{
    /// <summary>
    /// A drawing (or DGN file) opened through the drawing engine's database: what it was made with,
    /// its layouts and the paths its references are stored under, which the copy, open, publish and
    /// update-view handlers read and repair.
    /// </summary>
    internal class DwgDatabase
    {
        private readonly FixReferenceUtils m_fixRefUtils;
        private IDwgDatabase m_database;

        public DwgDatabase(FixReferenceUtils fixRefUtils, string fileName)
            : this(fixRefUtils, fileName, FileShare.ReadWrite)
        {
        }

        public DwgDatabase(FixReferenceUtils fixRefUtils, string fileName, FileShare share)
        {
            m_fixRefUtils = fixRefUtils;
            FileName = fileName;
            // The share mode is the one the drawing is opened with: a file locked against it fails
            // to open, as it would in the engine.
            using (new FileStream(fileName, FileMode.Open, FileAccess.Read, share))
            {
            }
            m_database = ACADUtility.OpenDrawing(fileName);
        }

        /// <summary> Opens the drawing; the result is 0 when it opened (a failure throws). </summary>
        public DwgDatabase(FixReferenceUtils fixRefUtils, string fileName, FileShare share, out int openResult)
            : this(fixRefUtils, fileName, share)
        {
            openResult = 0;
        }

        public string FileName { get; private set; }

        /// <summary> Whether a repair changed the drawing since it was opened or saved. </summary>
        public bool IsEdited
        {
            get { return m_database.IsModified; }
        }

        /// <summary> Whether the file is a DGN file by its content, whatever its extension; a file that can't be read is not. </summary>
        public static bool CheckForDgnFile(string fileName)
        {
            try
            {
                return string.Equals(ACADUtility.OpenDrawing(fileName).FileType, "Dgn", StringComparison.OrdinalIgnoreCase);
            }
            catch (IOException)
            {
                return false;
            }
        }

        /// <summary> The application the drawing was made with, as its header names it; None when it names none. </summary>
        public static DwgFileType GetFileTypeByHeader(string fileName)
        {
            using (StreamReader reader = new StreamReader(fileName))
            {
                string[] header = (reader.ReadLine() ?? string.Empty).Split('\t');
                return header.Length > 1 && header[0] == "TYPE" ? ParseType(header[1]) : DwgFileType.None;
            }
        }

        /// <summary> The application that last saved the drawing, or null when it names none. </summary>
        public static string GetDWGCreatorName(string fileName)
        {
            IDwgDatabase database = ACADUtility.OpenDrawing(fileName);
            try
            {
                return database.SavedBy;
            }
            finally
            {
                database.Close();
            }
        }

        public DwgFileType GetDwgFileType()
        {
            DwgFileType type = ParseType(m_database.FileType);
            return type == DwgFileType.None ? DwgFileType.Unknown : type;
        }

        /// <summary> Whether the engine can save the drawing in its format: an Inventor drawing is saved by its own host. </summary>
        public bool IsSupportedFileVersion()
        {
            return GetDwgFileType() != DwgFileType.Inventor;
        }

        /// <summary> The paths the references are stored under: of this drawing, or of the drawing at the path given. </summary>
        public List<string> GetDependencies(string parentPath)
        {
            if (string.IsNullOrEmpty(parentPath) || string.Equals(Path.GetFullPath(parentPath), Path.GetFullPath(FileName), StringComparison.OrdinalIgnoreCase))
                return m_database.GetXrefPaths();
            IDwgDatabase parent = ACADUtility.OpenDrawing(parentPath);
            try
            {
                return parent.GetXrefPaths();
            }
            finally
            {
                parent.Close();
            }
        }

        /// <summary>
        /// Points the reference stored as <paramref name="oldChildPath"/> (as the drawing at
        /// <paramref name="parentLocalPath"/> held it) at the child's new file: relative to this
        /// drawing's folder when it was stored relative, else by its full path. False when this
        /// drawing holds no such reference.
        /// </summary>
        public bool NewRepairRelativePaths(FixReferenceUtils fixRefUtils, FileUtils fileUtils, string parentLocalPath, string oldChildPath, string newChildFullPath)
        {
            string stored = m_database.GetXrefPaths().FirstOrDefault(p => string.Equals(p, oldChildPath, StringComparison.OrdinalIgnoreCase))
                ?? m_database.GetXrefPaths().FirstOrDefault(p => SameFile(Resolve(parentLocalPath, p), Resolve(parentLocalPath, oldChildPath)));
            if (stored == null)
                return false;
            string newPath = IsRooted(stored) ? newChildFullPath
                : Utilities.FindRelativePath(Path.GetDirectoryName(Path.GetFullPath(FileName)), newChildFullPath);
            return m_database.SetXrefPath(stored, newPath);
        }

        /// <summary> Detaches the reference stored under the path (relative to the drawing's original folder). </summary>
        public void RemoveXrefBlock(string storedPath)
        {
            string stored = m_database.GetXrefPaths().FirstOrDefault(p => SameFile(Resolve(FileName, p), Resolve(FileName, storedPath)));
            if (stored == null || !m_database.RemoveXref(stored))
                throw new InvalidOperationException("The drawing holds no reference to " + storedPath + ".");
        }

        /// <summary> The layouts by name, each marked whether it is the model space. </summary>
        public Dictionary<string, bool> GetLayouts()
        {
            Dictionary<string, bool> layouts = new Dictionary<string, bool>();
            foreach (string name in m_database.GetLayoutNames())
                layouts[name] = string.Equals(name, "Model", StringComparison.OrdinalIgnoreCase);
            return layouts;
        }

        /// <summary> Writes the drawing back to its file (the flag asks for a backup, which the engine's database keeps none of). </summary>
        public void Save(bool backup)
        {
            m_database.Save();
        }

        public void Close()
        {
            if (m_database != null)
                m_database.Close();
        }

        private static DwgFileType ParseType(string type)
        {
            DwgFileType parsed;
            return Enum.TryParse(type, true, out parsed) ? parsed : DwgFileType.None;
        }

        private static bool IsRooted(string path)
        {
            return Path.IsPathRooted(path.Replace('\\', Path.DirectorySeparatorChar)) || (path.Length > 1 && path[1] == ':');
        }

        private static string Resolve(string parentPath, string stored)
        {
            string path = stored.Replace('\\', Path.DirectorySeparatorChar);
            return IsRooted(stored) ? path : Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(parentPath)), path));
        }

        private static bool SameFile(string a, string b)
        {
            return string.Equals(a.Replace('\\', '/'), b.Replace('\\', '/'), StringComparison.OrdinalIgnoreCase);
        }
    }
}
