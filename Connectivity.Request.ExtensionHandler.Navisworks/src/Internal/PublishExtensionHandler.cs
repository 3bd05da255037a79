/*
 * Publishes nwd, nwf, nwc and ifc files. It reports no restrictions and accepts only the
 * DesignVisualizationIfc format. The publishing itself is handed to a NavisworksPublishHelper
 * created for the given context and file version on each call.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Document.Services;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using Connectivity.Request.Common.Currency;

namespace Connectivity.Request.ExtensionHandler.Navisworks.Internal
{
    [ExtensionHandler("nwd" , "nwf" , "nwc", "ifc", FileOwner = FileOwner.Autodesk)]
    public class PublishExtensionHandler : IPublishExtensionHandler
    {
        #region IPublishExtensionHandler Members

        public IEnumerable<RestrictionReasonPair> GetRestrictions(RequestContext rContext, FileVersion fv)
        {
            return Enumerable.Empty<RestrictionReasonPair>();
        }

        /// <summary>
        /// Any format other than DesignVisualizationIfc is refused, whatever the file version.
        /// </summary>
        public bool CanPublish(FileVersion fv, PublishFormatType formatType)
        {
            if (formatType == PublishFormatType.DesignVisualizationIfc)
            {
                return true;
            }
            return false;
        }

        public CreateDwfFileResult PublishToFormat(RequestContext rContext, FileVersion fv,
                string workingFolder, PublishFormatType formatType, bool supportsRevision, bool includeHidden)
        {
            // A new helper is built on each call, so no publishing state carries over between
            // files.
            var helper = new NavisworksPublishHelper(rContext, fv);
            return helper.PublishToFormat(workingFolder, formatType, supportsRevision, includeHidden);       
        }
        #endregion
    }
}
