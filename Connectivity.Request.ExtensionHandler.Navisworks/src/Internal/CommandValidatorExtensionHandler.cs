/*
 * Picks, for nwf, nwd and nwc files, the providers in the design file list's system-defined group
 * whose name is Navisworks, ignoring case, and returns null instead of a list when the model, the
 * group or its provider list is null.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Services;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.ExtensionHandler.Navisworks.Internal
{
    /// <summary>
    /// CommandValidatorExtensionHandler
    /// </summary>
    [ExtensionHandler("nwf" , "nwd" , "nwc", FileOwner = FileOwner.Autodesk)]
    public class CommandValidatorExtensionHandler : Connectivity.Request.Document.Currency.ExtensionHandler.CommandValidatorExtensionHandler
    {
        /// <summary> Returns the provider.
        /// </summary>
        public override IList<ICommonProvider> GetProviders(RequestContext rContext, FileClassification fileClass, DesignFileListModel designFileListModel)
        {
            if (designFileListModel == null) return null;
            SystemGroup sysDefGroup = designFileListModel.SystemDefinedGroup;
            if (sysDefGroup == null) return null;
            var providers = sysDefGroup.Providers;
            if ((providers == null)) return null;
            // FindAll returns a new list holding every matching provider in its original order,
            // and an empty list when none is named Navisworks.
            return providers.ToList().FindAll(prov => prov.Name.Equals("Navisworks", System.StringComparison.OrdinalIgnoreCase));
        }
    }
}
