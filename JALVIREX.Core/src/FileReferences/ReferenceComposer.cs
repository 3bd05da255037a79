using System;
using System.Collections.Generic;
using System.Linq;

namespace JALVIREX.Core.FileReferences
{
    /// <summary>
    /// Joins the references that the providers return for one file into composed references: one
    /// for each referenced path (compared without case), holding the ids of the providers'
    /// references to it. A composed reference takes the id of its first reference, so an update
    /// addressed to it reaches that reference.
    /// </summary>
    internal static class ReferenceComposer
    {
        public static List<ComposedFileReference> Compose(IEnumerable<FileReference> references)
        {
            return references
                .GroupBy(r => r.Path ?? string.Empty, StringComparer.OrdinalIgnoreCase)
                .Select(g => new ComposedFileReference(g.First().RefId, g.First().Path, g.Select(r => r.RefId).ToList()))
                .ToList();
        }
    }
}
