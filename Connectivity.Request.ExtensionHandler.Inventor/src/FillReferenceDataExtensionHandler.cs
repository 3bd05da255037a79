using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.ExtensionHandler.Inventor.Internal
{
    /// <summary>
    /// Fills the reference ids of an Inventor drawing's links to its model files; the drawing
    /// handler (062) hands it the Inventor drawing that a .dwg embeds. Each link gets the Inventor
    /// redirection id of the drawing's reference to a file of the child's name (or version name);
    /// a link that the drawing holds no reference for gets "Ignore", as in the drawing handler.
    /// </summary>
    public class FillReferenceDataExtensionHandler
    {
        public bool FillReferenceData(RequestContext rContext, FileVersion fileVersion, String drawingFile, String localRootDir,
                                      List<FileVersion.Dependency> dependencyList, out String message)
        {
            message = string.Empty;
            using (Util.Apprentice.Apprentice apprentice = new Util.Apprentice.Apprentice())
            {
                // The references are resolved from the folder the drawing was unpacked into.
                apprentice.Workspace = localRootDir;
                apprentice.OpenDoc(drawingFile);
                try
                {
                    List<ReferenceFileCacheEntry> references = apprentice.GetCacheReferencedFiles().Values.ToList();
                    foreach (FileVersion.Dependency dep in dependencyList)
                    {
                        ReferenceFileCacheEntry reference = references.FirstOrDefault(r => NameIs(r, dep.Child.Name))
                            ?? references.FirstOrDefault(r => NameIs(r, dep.Child.VersionName));
                        dep.RefId = reference == null ? "Ignore" : reference.RedirectionId;
                    }
                }
                finally
                {
                    apprentice.CloseDoc();
                }
            }
            return true;
        }

        private static bool NameIs(ReferenceFileCacheEntry reference, String name)
        {
            return string.Equals(Path.GetFileName(reference.FullFileName), name, StringComparison.OrdinalIgnoreCase);
        }
    }
}
