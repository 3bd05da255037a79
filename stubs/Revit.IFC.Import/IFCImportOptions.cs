// Plain stand-in for the Autodesk.Revit.* host's IFC importer (Revit.IFC.Import): the importer's
// options, read from the option strings it is given.
using System;
using System.Collections.Generic;

namespace Revit.IFC.Import.Utility
{
    public class IFCImportOptions
    {
        public string Action { get; private set; } = "Open";
        public string Intent { get; private set; } = "Reference";
        public bool ForceImport { get; set; }
        public long OriginalFileSize { get; set; }
        public DateTime OriginalTimeStamp { get; set; }

        public static IFCImportOptions Create(IDictionary<string, string> options)
        {
            var result = new IFCImportOptions();
            string value;
            if (options.TryGetValue("Action", out value))
            {
                result.Action = value;
            }
            if (options.TryGetValue("Intent", out value))
            {
                result.Intent = value;
            }
            return result;
        }
    }
}
