// Stand-in for the native drawing-engine wrapper DBXEngineWrapper: reads and repoints the external
// references of a drawing in the plain form described in DrawingFile.cs. An Inventor drawing (the
// Inventor stand-in's XML document saved as .dwg) is its own embedded Inventor drawing: unpacking
// copies it to a temporary file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;

namespace DBXEngineWrapper
{
    public class FileReferenceManager
    {
        public enum DwgFileType
        {
            Unknown = 0,
            AutoCADDrawing,
            Civil3DDrawing,
            InventorDrawing,
        }

        /// <summary>The Civil 3D version of this installation.</summary>
        public static string GetCurrentVersion()
        {
            return "13.0";
        }

        public static string GetCivil3DVersion(string fileName)
        {
            return DrawingFile.Load(fileName).Value("VERSION") ?? string.Empty;
        }

        public static string GetLastSavedAsFileVersion(string fileName)
        {
            return GetCivil3DVersion(fileName);
        }

        /// <summary>A RefId of the Inventor drawing inside a drawing, as the Synergy prefix carries it.</summary>
        public static string GetSynergyInventorRefIdPattern()
        {
            return "^SYN_INV:IDW:(?<InventorRefId>.+)$";
        }

        /// <summary>
        /// The drawing's references (stored path, and the path it resolves to beside the drawing or
        /// on the search paths), and the drawing itself as their parent.
        /// </summary>
        public static DependentFile[] GetAutoCADFileDependencies(string fileName, DependencySettings settings, ref bool version2000AndBelow,
            ref DependentFile parentFile, ref DwgFileType dwgFileType, bool recursive, bool useNewDwgUpdateApproach, Dictionary<string, string> fileReferenceServices)
        {
            parentFile = new DependentFile(string.Empty, fileName, Path.GetFullPath(fileName), false);
            if (DrawingFile.IsInventorDocument(fileName))
            {
                dwgFileType = DwgFileType.InventorDrawing;
                return new DependentFile[0];
            }
            var drawing = DrawingFile.Load(fileName);
            string type = drawing.Value("TYPE");
            dwgFileType = string.Equals(type, "Civil3d", StringComparison.OrdinalIgnoreCase) ? DwgFileType.Civil3DDrawing : DwgFileType.AutoCADDrawing;
            string folder = Path.GetDirectoryName(Path.GetFullPath(fileName));
            return drawing.Records("REF").Where(r => r.Length > 2).Select(r =>
                new DependentFile(r[1], r[2], Resolve(folder, r[2]), r.Length > 3 && r[3] == "overlay")).ToArray();
        }

        /// <summary>
        /// Writes each dependent's destination path into its reference line and saves the drawing
        /// to the parent's destination path. A reference the drawing doesn't hold comes back failed.
        /// </summary>
        public static ErrorInfo[] UpdateAutoCADFileDependencies(ref DependentFile parentFile, DependentFile[] dependents, bool useNewDwgUpdateApproach, Dictionary<string, string> fileReferenceServices)
        {
            var errors = new List<ErrorInfo>();
            var drawing = DrawingFile.Load(parentFile.GetDestinationPath());
            foreach (var dependent in dependents)
            {
                var line = drawing.Records("REF").FirstOrDefault(r => r.Length > 2 && r[1] == dependent.GetRefId());
                if (line == null)
                    errors.Add(new ErrorInfo(dependent.GetRefId(), FileState.Failed, "The drawing holds no such reference."));
                else
                    line[2] = dependent.GetDestinationPath();
            }
            drawing.Save(parentFile.GetDestinationPath());
            return errors.ToArray();
        }

        public static bool UnpackInventorDrawingFile(string fileName, ref string tempFileName)
        {
            if (!DrawingFile.IsInventorDocument(fileName))
                return false;
            tempFileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".idw");
            File.Copy(fileName, tempFileName);
            lock (s_unpacked)
                s_unpacked[Path.GetFullPath(fileName)] = tempFileName;
            return true;
        }

        /// <summary>
        /// Stores the embedded Inventor drawing, updated in its unpacked copy with the given
        /// redirections, back into the drawing.
        /// </summary>
        public static void SetInventorRedirectionsInfo(string fileName, string content)
        {
            string unpacked;
            lock (s_unpacked)
            {
                if (!s_unpacked.TryGetValue(Path.GetFullPath(fileName), out unpacked) || !File.Exists(unpacked))
                    throw new InvalidOperationException("The drawing's Inventor drawing was not unpacked.");
                s_unpacked.Remove(Path.GetFullPath(fileName));
            }
            File.Copy(unpacked, fileName, true);
        }

        private static readonly Dictionary<string, string> s_unpacked = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        private static string Resolve(string folder, string storedPath)
        {
            string path = Path.IsPathRooted(storedPath) ? storedPath : Path.Combine(folder, storedPath);
            if (File.Exists(path))
                return Path.GetFullPath(path);
            string beside = Path.Combine(folder, Path.GetFileName(storedPath));
            if (File.Exists(beside))
                return beside;
            foreach (string searchPath in (AutoCADUtility.SearchPaths ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string found = Path.Combine(searchPath, Path.GetFileName(storedPath));
                if (File.Exists(found))
                    return found;
            }
            return string.Empty;
        }
    }
}
