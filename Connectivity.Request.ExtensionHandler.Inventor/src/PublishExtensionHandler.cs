/*
 * Lets Inventor documents be published to DWF, PDF or JPG through an InventorPublishHelper that
 * each call builds fresh for the file version. GetRestrictions reports one restriction when that
 * helper resolves no Inventor project. PublishToFormat passes the working folder and options
 * straight on to the helper's own PublishToFormat.
 */
using System.Collections.Generic;

using Connectivity.Request.Runtime;
using Connectivity.Request.Document.Services;
using Connectivity.Services.Document;
using Connectivity.Request.Common.Currency;
using Connectivity.Request.Document.Currency.ExtensionHandler;

namespace Connectivity.Request.ExtensionHandler.Inventor.Internal
{
    [ExtensionHandler(new[] { "ipt", "iam", "ipn", "idw", "designdocument" }, FileOwner = FileOwner.Third_Party)]
    public class PublishExtensionHandler : IPublishExtensionHandler
    {
        #region public methods

        public IEnumerable<RestrictionReasonPair> GetRestrictions(RequestContext rContext, FileVersion fv)
        {
            List<RestrictionReasonPair> restrictions = new List<RestrictionReasonPair>();
            InventorPublishHelper iph = new InventorPublishHelper(rContext, fv);
            // The list stays empty when a project was resolved, so only the missing-project case
            // produces a restriction.
            if (iph.InventorProject == null)
            {
                restrictions.Add(new RestrictionReasonPair(fv.Name, Resource.noDefaultProjectFile));
            }
            return restrictions;
        }

        public bool CanPublish(FileVersion fv, PublishFormatType formatType)
        {
            // Any other format type returns false; the file version itself plays no part in the
            // answer.
            switch (formatType)
            {
                case PublishFormatType.DWF:
                case PublishFormatType.PDF:
                case PublishFormatType.JPG:
                    return true;
            }
            return false;
        }

        public CreateDwfFileResult PublishToFormat(RequestContext rContext, FileVersion fv, string workingFolder,
            PublishFormatType formatType, bool supportsRevision, bool includeHidden)
        {
            InventorPublishHelper iph = new InventorPublishHelper(rContext, fv);
            return iph.PublishToFormat(workingFolder, formatType, supportsRevision, includeHidden);
        }
        #endregion
    }
}
