// Plain stand-in for the Autodesk.Revit.* host API: whether the model was opened from a read-only file.
using System.IO;

namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        /// <summary> Whether the model's file is read-only on disk. </summary>
        public bool IsReadOnlyFile
        {
            get { return !string.IsNullOrEmpty(PathName) && File.Exists(PathName) && new FileInfo(PathName).IsReadOnly; }
        }
    }
}
