/*
 * Makes two FileReferenceExt nodes equal when their paths match by ordinal, case-sensitive
 * comparison.
 */
using System.Collections.Generic;

namespace JALVIREX.Testing.TestPlugins.ReferencesTree.Models
{
    public class FileReferencePathComparer : IEqualityComparer<FileReferenceExt>
    {
        public bool Equals(FileReferenceExt x, FileReferenceExt y)
        {
            // A null on either side gives false.
            if (x != null && y != null && x.Path.Equals(y.Path))
                return true;
            return false;
        }

        public int GetHashCode(FileReferenceExt obj)
        {
            // The hash comes from Path alone, which keeps it consistent with Equals.
            return obj.Path.GetHashCode();
        }
    }
}
