/*
 * Wraps one source file with status text, a status image index, its last saved full path and a set
 * of branch path strings.
 */
using BulkUpload.Model;
using System.Collections.Generic;

namespace BulkUpload
{
    internal class DependencyNode
    {
        public DependencyNode(SourceFile sourceFile)
        {
            BranchPath = new HashSet<string>();
            SourceFile = sourceFile;
            // With a null source file, FileName stays null, but BranchPath is still created empty.
            if (SourceFile != null)
            {
                FileName = sourceFile.Name;
            }
        }

        public SourceFile SourceFile { get; set; }
        public string FileName { get; set; }
        public int StatusImageIndex { get; set; }
        public string StatusString { get; set; }
        public string LastSavedFullPath { get; set; }
        public HashSet<string> BranchPath { get; set; }
    }
}
