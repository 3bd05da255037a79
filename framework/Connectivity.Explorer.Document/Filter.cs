using System;
using System.IO;

namespace Connectivity.Explorer.Document
{
    /// <summary> One entry of the vault file picker's type list: its caption, its pattern and the extension it shows. </summary>
    public class Filter
    {
        public Filter(string displayName, string pattern, string extension)
        {
            DisplayName = displayName;
            Pattern = pattern;
            Extension = extension;
        }

        public string DisplayName { get; private set; }
        public string Pattern { get; private set; }
        public string Extension { get; private set; }

        /// <summary> Whether a file name has the filter's extension (every name, when it has none). </summary>
        public bool Matches(string fileName)
        {
            return string.IsNullOrEmpty(Extension) || string.Equals(Path.GetExtension(fileName), Extension, StringComparison.OrdinalIgnoreCase);
        }

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
