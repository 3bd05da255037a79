/*
 * Limits command validation for the listed file extensions to the providers named Creo.
 * GetProviders follows the design file list model to its system-defined group and then to that
 * group's providers, and filters them by name.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Autodesk.Connectivity.WebServices;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Services;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.ExtensionHandler.ProE.Internal
{
    /// <summary>
    /// The handler is registered for these extensions and for files owned as child, parent or self.
    /// </summary>
    [ExtensionHandlerAttribute(new string[] { "prt", "xpr", "asm", "xas", "drw", "dft", "dgm", "fmd", "frm", "int", "ipf", "lay", "mfg", "mrk", "pro", "rep", "sec", "sup", "tbl", "tph", "xpr" }, FileOwner = (FileOwner.Child | FileOwner.Parent | FileOwner.Self))]
    public class CommandValidatorExtensionHandler : global::Connectivity.Request.Document.Currency.ExtensionHandler.CommandValidatorExtensionHandler
    {
        public CommandValidatorExtensionHandler()
        {
        }

        // Only designFileListModel affects the result, and rContext and fileClass are not read.
        public override IList<ICommonProvider> GetProviders(RequestContext rContext, FileClassification fileClass, DesignFileListModel designFileListModel)
        {
            // A null model, group or provider list returns null rather than an empty list.
            if (designFileListModel == null)
            {
                return null;
            }
            SystemGroup systemDefinedGroup = designFileListModel.SystemDefinedGroup;
            if (systemDefinedGroup == null)
            {
                return null;
            }
            BindingList<ICommonProvider> providers = systemDefinedGroup.Providers;
            if (providers == null)
            {
                return null;
            }
            // The match ignores case, so "CREO" also passes, and the result is an empty list when
            // nothing matches.
            return providers.ToList().FindAll((ICommonProvider prov) => prov.Name.Equals("Creo", System.StringComparison.OrdinalIgnoreCase));
        }
    }
}
