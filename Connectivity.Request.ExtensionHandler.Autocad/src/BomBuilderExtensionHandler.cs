/*
 * Registers a handler for drawing and related data file extensions, plus an AutoCAD key, through
 * its extension attribute, and answers component-name requests for the BOM builder. The name comes
 * from the file name string alone, so no file has to exist or be opened to produce it.
 */
using System.IO;
using Autodesk.Connectivity.WebServices;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Services;
using Connectivity.Request.Runtime;
using Connectivity.Request.Document.Shared;
using Connectivity.Request.Document.Shared.PublishHelper;
using Connectivity.Request.Document.Currency;

namespace Connectivity.Request.ExtensionHandler.Autocad.Internal
{
    /// <summary>
    /// Applies to AutoCAD, AutoCAD Electrical and related data file extensions, as well as the
    /// AutoCAD key.
    /// </summary>
    [ExtensionHandlerAttribute(new string[] {"dwg", 
                                              "dws",
                                              "wdp",
                                              "wdt",
                                              "wdl",
                                              "wdd",
                                              "dat",
                                              "wdw",
                                              "loc",
                                              "mst",
                                              "wdr",
                                              "wdx",
                                              "wdi",
                                              "wdf",
                                              "wdn",
                                              "wda",
                                              "inst",
                                              "dgn",
                                              "hlm",
                                              "s01",
                                              "sht",
                                              "dgnlib",
                                              "rdl",
                                              "AutoCAD" }
                                                      )]
    public class BomBuilderExtensionHandler : IBomBuilderExtensionHandler
    {
        // Internal parts are named after the file without its extension, e.g. "Plate.dwg" gives
        // "Plate". Other parts get null.
        public string GetComponentName(RequestContext rContext, string fileName, bool internalPart)
        {
            // Both the directory part and only the last extension are removed, so
            // "C:\Parts\Plate.v2.dwg" gives "Plate.v2". For an internal part, a null fileName
            // yields null, the same result as a part that is not internal.
            return internalPart ? Path.GetFileNameWithoutExtension(fileName) : null;
        }
    }
}
