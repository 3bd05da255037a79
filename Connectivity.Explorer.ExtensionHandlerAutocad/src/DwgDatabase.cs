using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using DWGDBXEngineWrapper;

namespace Connectivity.Explorer.ExtensionHandlerAutocad
{
    /// <summary>
    /// A drawing (or DGN file) opened through the drawing engine's database: what it was made with,
    /// its layouts with their plot settings, and the paths its references are stored under, which
    /// the print, rename and replace handlers read and repair.
    /// </summary>
    public class DwgDatabase
    {
        private readonly IDwgDatabase m_database;

        public DwgDatabase(string fileName)
            : this(fileName, FileShare.ReadWrite)
        {
        }

        public DwgDatabase(string fileName, FileShare share)
        {
            FileName = fileName;
            // A file locked against the share mode fails to open, as it would in the engine.
            using (new FileStream(fileName, FileMode.Open, FileAccess.Read, share))
            {
            }
            m_database = ACADUtility.OpenDrawing(fileName);
        }

        /// <summary> Opens the drawing; the result is 0 when it opened (a failure throws). </summary>
        public DwgDatabase(string fileName, FileShare share, out int openResult)
            : this(fileName, share)
        {
            openResult = 0;
        }

        public string FileName { get; private set; }

        /// <summary> Whether a repair changed the drawing since it was opened or saved. </summary>
        public bool IsEdited
        {
            get { return m_database.IsModified; }
        }

        /// <summary> Loads the engine's database support; the database alone needs nothing more here. </summary>
        public static void InitializeDbx()
        {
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

        public DwgFileType GetDwgFileType()
        {
            DwgFileType type;
            return Enum.TryParse(m_database.FileType, true, out type) ? type : DwgFileType.Unknown;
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
        public bool NewRepairRelativePaths(string parentLocalPath, string oldChildPath, string newChildFullPath)
        {
            string parent = string.IsNullOrEmpty(parentLocalPath) ? FileName : parentLocalPath;
            string stored = m_database.GetXrefPaths().FirstOrDefault(p => string.Equals(p, oldChildPath, StringComparison.OrdinalIgnoreCase))
                ?? m_database.GetXrefPaths().FirstOrDefault(p => SameFile(Resolve(parent, p), Resolve(parent, oldChildPath)));
            if (stored == null)
                return false;
            string newPath = IsRooted(stored) ? newChildFullPath
                : Utilities.FindRelativePath(Path.GetDirectoryName(Path.GetFullPath(FileName)), newChildFullPath);
            return m_database.SetXrefPath(stored, newPath);
        }

        /// <summary> Detaches the reference stored under the path (relative to the drawing's folder). </summary>
        public void RemoveXrefBlock(string storedPath)
        {
            string stored = m_database.GetXrefPaths().FirstOrDefault(p => SameFile(Resolve(FileName, p), Resolve(FileName, storedPath)));
            if (stored == null || !m_database.RemoveXref(stored))
                throw new InvalidOperationException("The drawing holds no reference to " + storedPath + ".");
        }

        /// <summary>
        /// The plot settings of each layout, the model space first: its device, its paper in mm and
        /// its rotation as the drawing holds them; each is plotted scaled to fit (scale type 0).
        /// </summary>
        public List<DwgPlotSettings> GetLayoutsPlotSettings()
        {
            List<DwgPlotSettings> layouts = new List<DwgPlotSettings>();
            foreach (string name in m_database.GetLayoutNames())
            {
                string[] values = m_database.GetPlotSettings(name);
                DwgPlotSettings settings = new DwgPlotSettings { name = name, unit = 1, stdScale = 1 };
                if (values.Length >= 4)
                {
                    settings.plotConfigurationName = values[0];
                    settings.paperSize.width = double.Parse(values[1], CultureInfo.InvariantCulture);
                    settings.paperSize.height = double.Parse(values[2], CultureInfo.InvariantCulture);
                    settings.plotRotation = int.Parse(values[3], CultureInfo.InvariantCulture);
                }
                layouts.Add(settings);
            }
            return layouts;
        }

        /// <summary>
        /// Writes a layout's plot settings with the watermark and stamp texts into the drawing: text
        /// entities need the engine's host, which is not installed here, so this fails.
        /// </summary>
        public void ApplyPlotSettings(DwgPlotSettings plotSettings, DBTextSettings watermark, DBTextSettings stamp)
        {
            ACADUtility.HostApp();
        }

        /// <summary> Writes the drawing back to its file (the flag asks for a backup, which the engine's database keeps none of). </summary>
        public void Save(bool backup)
        {
            m_database.Save();
        }

        public void Close()
        {
            m_database.Close();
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
