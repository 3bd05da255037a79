using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Autodesk.DataManagement.Addin.Framework.Configuration
{
    /// <summary> A named set of file extensions; "*" or ".*" matches every file. </summary>
    public class FileType
    {
        /// <summary> Whether files of a picker's filter are picked one at a time, several, or a span. </summary>
        public enum MultiSelectFlag
        {
            Single,
            Multiple,
            Span
        }

        public FileType(string name, IEnumerable<string> extensions)
        {
            Name = name;
            Extensions = extensions.Select(e => e.StartsWith(".") ? e : "." + e).ToList();
        }

        public string Name { get; private set; }
        public IList<string> Extensions { get; private set; }

        public bool Matches(string fileName)
        {
            string ext = Path.GetExtension(fileName ?? string.Empty);
            return Extensions.Any(e => e == ".*" || e.Equals(ext, StringComparison.OrdinalIgnoreCase));
        }
    }
}
