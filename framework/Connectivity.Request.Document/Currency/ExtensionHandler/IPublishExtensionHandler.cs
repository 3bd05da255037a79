/*
 * Declares the handler a publish calls for a file's extension: the restrictions on a version,
 * whether a format can be made, and the publish into a working folder.
 */
using System.Collections.Generic;
using Connectivity.Request.Common.Currency;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Currency.ExtensionHandler
{
    /// <summary> Publishes a file of the extension to another format (DWF, PDF, …). </summary>
    public interface IPublishExtensionHandler
    {
        IEnumerable<RestrictionReasonPair> GetRestrictions(RequestContext rContext, FileVersion fv);

        /// <summary>
        /// Unlike the other two members, this takes no request context.
        /// </summary>
        bool CanPublish(FileVersion fv, PublishFormatType formatType);

        CreateDwfFileResult PublishToFormat(RequestContext rContext, FileVersion fv, string workingFolder, PublishFormatType formatType, bool supportsRevision, bool includeHidden);
    }
}
