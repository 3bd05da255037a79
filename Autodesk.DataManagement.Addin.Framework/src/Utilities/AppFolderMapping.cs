/*
 * Translates paths between folder trees. A FolderCone holds a root and a separator and tells
 * whether a path lies at or under that root and what the rest of the path is. SingleFolderMapping
 * rewrites a path from one cone's root to the other's in either direction, converting separators.
 * MultiFolderMappings tries its mappings in the order they were added and returns the first
 * non-empty result, or null when none applies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Addin.Framework.Currency;

namespace Autodesk.DataManagement.Addin.Framework.Utilities
{
    public class FolderCone
    {
        public FolderCone(string root)
            : this(root, System.IO.Path.DirectorySeparatorChar)
        {
        }

        public FolderCone(string root, char separator)
        {
            // A trailing separator is trimmed unless the root is a bare path root, so C:\Data\
            // becomes C:\Data while C:\ keeps its separator.
            Separator = separator;

            // the path is really just the root only, so keeping it
            // anything other case will trim the ending with the separator
            if (root.LastIndexOf(separator) == root.Length - 1 && !root.Equals(System.IO.Path.GetPathRoot(root), System.StringComparison.InvariantCultureIgnoreCase))
                Root = root.TrimEnd(Separator);
            else Root = root;
        }

        public string RelativeToRoot(string path)
        {
            return GetPathUnderParent(path, Root);
        }

        public bool IsParentOf(string path)
        {
            return IsPathBelow(path, Root);
        }

        /// <summary>
        /// Paths are compared case-insensitively and either slash is accepted. Equal paths give an
        /// empty string and unrelated paths give null; otherwise the remainder keeps its leading
        /// separator. For example, child C:\Data\A\b.txt with parent C:\Data gives \A\b.txt, and
        /// with parent C:\ gives \Data\A\b.txt. Requiring a separator after the parent keeps
        /// C:\Database from counting as under C:\Data.
        /// </summary>
        public static string GetPathUnderParent(string child, string parent)
        {
            var separators = new[] { @"\", @"/" };

            if (child.Equals(parent, StringComparison.InvariantCultureIgnoreCase))
                return string.Empty;

            // if the parent ends with the separator
            // if it ends with the separator, let's just remove the last separator at all
            // if the child doesn't contain the parent with subStr, it's not a parent path
            if (separators.Any(separator => parent.EndsWith(separator)))
            {
                // Taking Length - 1 keeps the parent's own trailing separator at the front of the
                // result.
                if (child.StartsWith(parent, StringComparison.InvariantCultureIgnoreCase))
                    return child.Substring(parent.Length - 1);
            }
            else if (separators.Any(separator => child.StartsWith(parent + separator, StringComparison.InvariantCultureIgnoreCase)))
                return child.Substring(parent.Length);

            return null;
        }

        /// <summary>
        /// A path equal to the parent counts as below it, because the empty remainder is not null.
        /// </summary>
        public static bool IsPathBelow(string child, string parent)
        {
            return GetPathUnderParent(child, parent) != null;
        }

        public string Root { get; private set; }
        public char Separator { get; private set; }
    }

    public class SingleFolderMapping : IFolderMapping
    {
        public SingleFolderMapping(FolderCone source, FolderCone destination)
        {
            Source = source;
            Destination = destination;
        }

        public SingleFolderMapping(string localSourceCone, string localDestinationCone)
            : this(new FolderCone(localSourceCone), new FolderCone(localDestinationCone))
        {
        }

        public string MapToDestination(string sourcePath)
        {
            return Map(Source, sourcePath, Destination);
        }

        public string MapToSource(string destinationPath)
        {
            return Map(Destination, destinationPath, Source);
        }

        /// <summary>
        /// Example: source root C:\Data, destination cone built as FolderCone("/vault/Data", '/'),
        /// and source path C:\Data\A\b.txt. The remainder \A\b.txt already starts with the source
        /// separator, so it is appended to /vault/Data as it is, and the backslashes then become
        /// slashes, giving /vault/Data/A/b.txt. A path outside the source cone gives null, and the
        /// cone root itself maps to the destination root.
        /// </summary>
        public static string Map(FolderCone sourceCone, string sourcePath, FolderCone destinationCone)
        {
            var relativePath = sourceCone.RelativeToRoot(sourcePath);
            if (relativePath == null)
                return null;

            var pathProcesser = new System.Text.StringBuilder(destinationCone.Root);
            if (relativePath.Length > 0)
            {
                if (!relativePath.StartsWith(sourceCone.Separator.ToString()))
                    pathProcesser.Append(destinationCone.Separator);

                pathProcesser.Append(relativePath);
            }

            // Ensure all path separators are following the destination cone
            pathProcesser.Replace(sourceCone.Separator, destinationCone.Separator);

            return pathProcesser.ToString();
        }

        public FolderCone Source { get; private set; }
        public FolderCone Destination { get; private set; }
    }

    public class MultiFolderMappings : IFolderMapping
    {
        List<IFolderMapping> _mappings = new List<IFolderMapping>();
        public void Add(IFolderMapping mapping)
        {
            _mappings.Add(mapping);
        }

        public void Add(string localSourceCone, FolderCone remoteDestinationCone)
        {
            Add(new SingleFolderMapping(new FolderCone(localSourceCone), remoteDestinationCone));
        }

        public void Add(string localSourceCone, string localDestinationCone)
        {
            Add(new SingleFolderMapping(localSourceCone, localDestinationCone));
        }

        public bool Empty { get { return _mappings.Count == 0; } }

        public IEnumerable<IFolderMapping> Mappings { get { return _mappings.AsReadOnly(); } }

        /// <summary>
        /// The order in which mappings were added decides which one wins when cones overlap,
        /// because the first non-empty result is returned.
        /// </summary>
        public string MapToDestination(string sourcePath)
        {
            foreach (var item in _mappings)
            {
                var destPath = item.MapToDestination(sourcePath);
                if (!string.IsNullOrEmpty(destPath))
                    return destPath;
            }
            return null;
        }

        public string MapToSource(string destinationPath)
        {
            foreach (var item in _mappings)
            {
                var sourcePath = item.MapToSource(destinationPath);
                if (!string.IsNullOrEmpty(sourcePath))
                    return sourcePath;
            }
            return null;
        }
    }
}
