/*
 * Finds groups of gathered files that count as copies of each other, using the checks chosen in
 * Settings. OnExecute runs the search over all of the DataCenter's files. Errors are logged and
 * handed to CommandComplete instead of being thrown. FindDuplicates filters the candidates, groups
 * them by a key built from the chosen checks, and keeps only groups with two or more members. Each
 * member maps to one shared set for its group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BulkUpload.BApp;
using BulkUpload.Model;

namespace BulkUpload
{
    /// <summary>
    /// Groups the gathered files that are copies of each other, by the checks chosen in the
    /// duplicate settings (name, size, creation, last write and last access time). Each file of a
    /// group maps to the whole group in DuplicateFileTable.
    /// </summary>
    public class FindDuplicateCommand : Command
    {
        /// <summary>
        /// Null until FindDuplicates has run. Files with no copy have no entry, so lookups must
        /// allow a missing key.
        /// </summary>
        public Dictionary<SourceFile, HashSet<SourceFile>> DuplicateFileTable { get; private set; }

        public override void OnExecute(CommandContext context)
        {
            // The cancel flag is reset on each run.
            m_cancelled = false;
            IsBusy = true;
            Exception error = null;
            try
            {
                FindDuplicates(BApplication.Instance.DataCenter.AllFiles);
            }
            catch (Exception ex)
            {
                error = ex;
                BApplication.Instance.LogFile.Log("Find duplicates", ex);
            }
            CommandComplete(error, m_cancelled, null);
        }

        public void FindDuplicates(IEnumerable<SourceFile> files)
        {
            Settings settings = Settings.Instance;
            Dictionary<SourceFile, HashSet<SourceFile>> table = new Dictionary<SourceFile, HashSet<SourceFile>>();
            // Project files, archived files and files no longer on disk are never compared.
            IEnumerable<SourceFile> candidates = files.Where(f => !(f is IPJFile) && !f.IsArchived && System.IO.File.Exists(f.FullPath));
            if (settings.IgnoreLibraryDuplicate)
                candidates = candidates.Where(f => !IsInLibrary(f));
            foreach (IGrouping<string, SourceFile> group in candidates.GroupBy(f => Key(f, settings)))
            {
                // The set drops a file object that the input lists twice, so a file never counts
                // as its own copy.
                HashSet<SourceFile> copies = new HashSet<SourceFile>(group);
                if (copies.Count < 2)
                    continue;
                foreach (SourceFile file in copies)
                    table[file] = copies;
            }
            // The table is replaced only at the end, so an exception partway through leaves the
            // previous table in place.
            DuplicateFileTable = table;
        }

        private static bool IsInLibrary(SourceFile file)
        {
            // The walk stops at the first RootFolder going upward; a file with no root folder
            // above it is not in a library.
            for (SourceFolder folder = file.ParentFolder; folder != null; folder = folder.Parent)
            {
                RootFolder root = folder as RootFolder;
                if (root != null)
                    return root.IsLibrary;
            }
            return false;
        }

        /// <summary>
        /// With the name and size checks chosen, both "Part.ipt" and "PART.IPT" at 1200 bytes give
        /// the key "part.ipt|1200". Names are lowercased, so letter case never separates copies.
        /// </summary>
        private static string Key(SourceFile file, Settings settings)
        {
            List<string> parts = new List<string>();
            if (settings.DuplicateFileNameCheck)
                parts.Add(file.Name.ToLowerInvariant());
            if (settings.DuplicateFileSizeCheck)
                parts.Add(file.Size.ToString());
            if (settings.DuplicateCreationTimeCheck)
                parts.Add(file.CreationTime.Ticks.ToString());
            if (settings.DuplicateLastWriteTimeCheck)
                parts.Add(file.LastWriteTime.Ticks.ToString());
            if (settings.DuplicateLastAccessTimeCheck)
                parts.Add(file.LastAccessTime.Ticks.ToString());
            // With no check chosen no two files count as copies.
            return parts.Count == 0 ? file.FullPath : string.Join("|", parts);
        }
    }
}
