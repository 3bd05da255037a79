/*
 * Filters the providers of a design file list model's system-defined group down to the two names
 * matched below, for the Inventor-owned extensions listed on the class attribute. A null model, a
 * null group or a null provider collection yields null rather than an empty list.
 */
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Services;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using System;
using System.Linq;

namespace Connectivity.Request.ExtensionHandler.Inventor.Internal
{
    [Connectivity.Request.Document.Services.ExtensionHandler(new string[] { "ipt", "iam", "ipn", "idw", "ipj", "ide", "idv", "inest", "designdocument" }, FileOwner = FileOwner.Inventor)]
    public class CommandValidatorExtensionHandler : Connectivity.Request.Document.Currency.ExtensionHandler.CommandValidatorExtensionHandler
    {
        public CommandValidatorExtensionHandler() : base() { }

        public override System.Collections.Generic.IList<ICommonProvider> GetProviders(Connectivity.Request.Runtime.RequestContext rContext, Autodesk.Connectivity.WebServices.FileClassification fileClass, Connectivity.Services.Document.DesignFileListModel designFileListModel)
        {
            if (designFileListModel == null)
                return null;

            var systemGroup = designFileListModel.SystemDefinedGroup;
            if (systemGroup == null)
                return null;

            var providers = systemGroup.Providers;
            if (providers == null)
                return null;

            // ToList copies the providers so FindAll can filter them. Matching is ordinal and
            // ignores case, so any casing of either name is kept. An empty collection gives an
            // empty list, unlike the null cases above.
            return providers.ToList().FindAll(prov => prov.Name.Equals("Inventor", StringComparison.OrdinalIgnoreCase) || prov.Name.Equals("TruNest", StringComparison.OrdinalIgnoreCase));
        }
    }
}
