/*
 * Orders SourceFile objects by full path, ignoring case; a null file throws when dereferenced.
 */
using System;
using System.Collections.Generic;

namespace BulkUpload.Model
{
    public class FileFullPathComparer : IComparer<SourceFile>
    {
        public int Compare(SourceFile file1, SourceFile file2)
        {
            return String.Compare(file1.FullPath, file2.FullPath, true);
        }
    }
}
