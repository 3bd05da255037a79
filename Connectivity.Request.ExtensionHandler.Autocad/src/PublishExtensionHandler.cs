using System.Collections.Generic;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Services;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using Connectivity.Request.Document.Shared.Utils;
using System.Linq;
using Connectivity.Request.Common.Currency;

// This type implements the framework's extension
// interface IPublishExtensionHandler
//

namespace Connectivity.Request.ExtensionHandler.Autocad.Internal
{
    #region PublishExtensionHandler Class
    /// <summary>
    /// Represents the publish handler for AutoCAD on vault to create DWF and PDF files
    /// of a vaulted DWG.
    /// </summary>
    [ExtensionHandlerAttribute(new string[] { "dwg" }, FileOwner = FileOwner.Derived)]
    public class PublishExtensionHandler : IPublishExtensionHandler
    {
        #region Required Interface Members
        /// <returns>
        /// Return enumerable list of the restriction reasons for one or more publish formats.
        /// </returns>
        /// <remarks>
        /// Return empty if there are no restrictions.
        /// </remarks>
        public IEnumerable<RestrictionReasonPair> GetRestrictions(RequestContext rContext, FileVersion fv)
        {
            // No restrictions are ever reported for any format.
            return Enumerable.Empty<RestrictionReasonPair>();
        }

        // Only DWF and PDF are supported; every other format returns false.
        public bool CanPublish(FileVersion fv, PublishFormatType formatType)
        {
            switch (formatType)
            {
                case PublishFormatType.Dwf:
                case PublishFormatType.Pdf:
                    return true;

                default:
                    return false;
            }
        }

        // A new helper is made for each call and bound to this file version.
        public CreateDwfFileResult PublishToFormat(RequestContext rContext, FileVersion fv, string workingFolder, PublishFormatType formatType,
            bool supportsRevision, bool includeHidden)
        {
            AutoCADPublishHelper publishHelper = new AutoCADPublishHelper(rContext, fv);
            return publishHelper.PublishToFormat(workingFolder, formatType, supportsRevision, includeHidden);
        }
        #endregion Required Interface Members
    }
     #endregion
}
