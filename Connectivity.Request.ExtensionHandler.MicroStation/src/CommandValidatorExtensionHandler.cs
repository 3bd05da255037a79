/*
 * For dgn, cel, dgnlib and s files, returns the system-defined group's providers named
 * Microstation, or null when the model, group or provider list is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Connectivity.Request.Document.Services;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.ExtensionHandler.MicroStation.Internal
{
    [ExtensionHandler(new string[] { "dgn", "cel", "dgnlib", "s" }, FileOwner = FileOwner.LocalSystem)]
    public class CommandValidatorExtensionHandler : Connectivity.Request.Document.Currency.ExtensionHandler.CommandValidatorExtensionHandler
    {
        public CommandValidatorExtensionHandler()
        {
        }

        public override IList<ICommonProvider> GetProviders(RequestContext rContext, FileClassification fileClass, DesignFileListModel designFileListModel)
        {
            // Each missing link yields null, not an empty list, so callers must check for null.
            if (designFileListModel == null) 
                return null;

            SystemGroup systemGroup = designFileListModel.SystemDefinedGroup;
            if (systemGroup == null)
                return null;

            var providers = systemGroup.Providers;
            if (providers == null)
                return null;

            // The name match ignores case, so "MicroStation" qualifies; FindAll returns a new
            // list, which is empty when no provider matches.
            return providers.ToList().FindAll(prov => prov.Name.Equals("Microstation", StringComparison.OrdinalIgnoreCase));
        }
    }
}
