/*
 * Declares sheet set handling: building a SheetSet from a name, DWF prefix, Revit file and sheet
 * files keyed by string. It also covers saving one to a Stream and reading a document's default
 * set.
 */
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects.SheetSet;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils
{
    public interface IRevitSheet
    {
        SheetSet CreateSheetSet(string sheetSetName, string dwfPrefixName, global::Connectivity.Services.Document.File revitFile, Dictionary<string, global::Connectivity.Services.Document.File> sheetFiles);

        bool SaveSheetSet(SheetSet sheetSet, Stream dataStream);

        SheetSet GetRevitDefaultSheetSet(Document revitDocument);

    }
}
