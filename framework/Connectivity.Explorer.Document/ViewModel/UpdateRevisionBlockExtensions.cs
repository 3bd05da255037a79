using System;
using System.IO;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Internal.ExtensionHandlers;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document.ViewModel
{
    /// <summary> Whether a file's revision block can be updated: asked of the revision-block handler of its extension. </summary>
    public static class UpdateRevisionBlockExtensions
    {
        public static RequestContext CreateContext(FileVersion fileVersion)
        {
            return new RequestContext();
        }

        public static bool CanUpdateRevisionBlock(RequestContext context, FileVersion fileVersion)
        {
            Guid id = Guid.NewGuid();
            ExtenionHandlerUtil handlers = new ExtenionHandlerUtil(context);
            try
            {
                IUpdateRevisionBlockExtensionHandler handler =
                    handlers.CreateHandler<IUpdateRevisionBlockExtensionHandler>(Path.GetExtension(fileVersion.Name), id);
                return handler != null && handler.CanUpdateRevisionBlock(context);
            }
            finally
            {
                handlers.RemoveHandler(id);
            }
        }
    }

    public partial class UpdateRevisionBlock
    {
        /// <summary> The rows of the file's revision table; the file version must belong to a revision. </summary>
        public static IUpdateRTParameterProvider GetUpdateParameter(FileVersion fileVersion)
        {
            if (fileVersion.RevisionInfo == null)
                throw new InvalidOperationException(fileVersion.Name + " has no revision.");
            return new RevisionHistoryParameterProvider(fileVersion);
        }
    }
}
