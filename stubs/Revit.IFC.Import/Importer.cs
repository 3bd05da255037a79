// Plain stand-in for the Autodesk.Revit.* host's IFC importer (Revit.IFC.Import): with
// Action=Link it links the IFC file through its model cache ("<file>.rvt" beside it) and places
// one instance of the link; any other action is refused (the stand-in converts no geometry).
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Revit.IFC.Import
{
    public class Importer
    {
        private Importer(Document document, string ifcFilePath, Utility.IFCImportOptions options)
        {
            Document = document;
            FileName = ifcFilePath;
            Options = options;
        }

        public Document Document { get; }
        public string FileName { get; }
        public Utility.IFCImportOptions Options { get; }

        public static Importer CreateImporter(Document document, string ifcFilePath, IDictionary<string, string> options)
        {
            var importer = new Importer(document, ifcFilePath, Utility.IFCImportOptions.Create(options));
            importer.Process();
            return importer;
        }

        private void Process()
        {
            if (Options.Action != "Link")
            {
                throw new NotSupportedException("The stand-in IFC importer only links: " + Options.Action);
            }
            using (var transaction = new Transaction(Document, "Link IFC"))
            {
                transaction.Start();
                LinkLoadResult result = RevitLinkType.CreateFromIFC(Document, FileName, FileName + ".rvt", Options.ForceImport, new RevitLinkOptions(false));
                if (result.LoadResult != LinkLoadResultType.LinkLoaded)
                {
                    throw new InvalidOperationException("The IFC file could not be linked: " + result.LoadResult);
                }
                RevitLinkInstance.Create(Document, result.ElementId);
                transaction.Commit();
            }
        }
    }
}
