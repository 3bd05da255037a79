/*
 * Abstract base for applications that open documents, supplying a default file-support check that
 * compares a path's extension with the application's declared file types.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Connectivity.Services.BOM.Applications
{
    public abstract class ApplicationBase : IApplication
    {
        public abstract void Dispose();


        public abstract string Name { get; }
        public abstract bool IsInstalled { get; }
        public abstract IDocument OpenDocument(string fileLocation);
        public abstract IEnumerable<string> SupportedFileTypes { get; }

        public virtual bool IsSupportedFile(string file)
        {
            var extension = Path.GetExtension(file);
            // Path.GetExtension keeps the leading dot, so "C:\a\Part.IPT" yields ".IPT"; the
            // comparison ignores case, so it matches a declared ".ipt".
            return extension != null && SupportedFileTypes.Any(l => l.Equals(extension.ToLower(), StringComparison.OrdinalIgnoreCase));
        }
    }
}
