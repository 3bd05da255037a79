/*
 * Marks a command validator for AutoCAD-related file extensions and narrows the system-defined
 * providers to those whose names contain "AutoCAD" or "3D". A missing model, group or provider
 * list yields null rather than an empty list.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Connectivity.Request.Document.Services;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using Connectivity.Request.Foundation;
using Connectivity.Request.Document.Shared.Utils;

namespace Connectivity.Request.ExtensionHandler.Autocad.Internal
{
    [ExtensionHandler(new string[] {"dwg", 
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
         "hlm",
         "s01",
         "sht",
         "rdl",
         "stm",
         "spf",
         "sol",
         "rof",
         "rff",
         "ppo",
         "duh",
         "dpo",
         "bck",
         "ppl",
         "cbl",
         "apj",
         "sdf",
         "idm",
         "epd",
         "apc",
         "rcs",
         "rcp"},
         FileOwner = FileOwner.Self)]
    public class CommandValidatorExtensionHandler : Document.Currency.ExtensionHandler.CommandValidatorExtensionHandler
    {
        // Each guard returns null, so callers must handle null as well as an empty list.
        public override IList<ICommonProvider> GetProviders(RequestContext rContext,
                                                            FileClassification fileClass,
                                                            DesignFileListModel designFileListModel)
        {
            if (designFileListModel == null) return null;

            var systemGroup = designFileListModel.SystemDefinedGroup;
            if (systemGroup == null) return null;

            var providers = systemGroup.Providers;
            if (providers == null) return null;

            var list = Enumerable.ToList(providers);  //BindingList doesn't support .Find() operation so get it into a list

            // string.Contains is ordinal and case-sensitive: "Civil 3D" matches, while "Autocad
            // Map" does not.
            return list.FindAll(prov => prov.Name.Contains("AutoCAD") || prov.Name.Contains("3D"));
        }
    }
}
