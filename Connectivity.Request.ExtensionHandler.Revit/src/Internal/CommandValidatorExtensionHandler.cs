/*
 * Narrows the providers for Revit files (rvt, rfa, rte, rft) to those named Revit in the design
 * file list's system-defined group.
 */
namespace Connectivity.Request.ExtensionHandler.Revit.Internal
{
    #region Using Directives

    using Connectivity.Request.Document.Services;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using Autodesk.Connectivity.WebServices;
    using Connectivity.Request.Runtime;
    using Connectivity.Services.Document;
    using Connectivity.Request.Document.Currency.ExtensionHandler;
    using Ecet = Connectivity.Services.Document;

    #endregion

    [ExtensionHandler(new string[] { 
            "rvt",
            "rfa",
            "rte",
            "rft"
        }, FileOwner = FileOwner.Autodesk)]
    public class CommandValidatorExtensionHandler : Connectivity.Request.Document.Currency.ExtensionHandler.CommandValidatorExtensionHandler
    {
        public override IList<Ecet.ICommonProvider> GetProviders(RequestContext rContext, FileClassification fileClass, Ecet.DesignFileListModel designFileListModel)
        {
            // A missing model, group or provider list returns null rather than an empty list, so
            // callers must handle both outcomes.
            if (designFileListModel == null)
            {
                return null;
            }

            Ecet.SystemGroup systemGroup = designFileListModel.SystemDefinedGroup;
            if (systemGroup == null)
            {
                return null;
            }

            BindingList<Ecet.ICommonProvider> allProviders = systemGroup.Providers;
            if (allProviders == null)
            {
                return null;
            }

            // ToList copies the BindingList, so FindAll leaves it unchanged. The name match
            // ignores case, so "REVIT" matches, and no match gives an empty list.
            return allProviders.ToList().FindAll(prov => prov.Name.Equals("Revit", System.StringComparison.OrdinalIgnoreCase));
        }
    }
}
