using System;
using System.Collections.Generic;
using System.IO;
using Connectivity.Request.Common.Currency;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Internal.ExtensionHandlers;
using Connectivity.Request.Runtime;
using Connectivity.Request.Vault;
using FileVersion = Connectivity.Services.Document.FileVersion;

namespace Connectivity.Explorer.Document.ViewModel
{
    /// <summary> The update-view model as a download of a file with its children: what they are, and its release. </summary>
    public interface IDwfUpdateView : IDisposable
    {
        IEnumerable<FileOperationRecord> ChildDependents { get; }
    }

    /// <summary> The update-view model's download: the file's update-view handler, the children it downloads and where to. </summary>
    public partial class UpdateView : IDwfUpdateView
    {
        private UpdateViewContext m_context;

        public UpdateViewContext Context
        {
            get
            {
                if (m_context == null)
                    m_context = new UpdateViewContext(m_fileVersion);
                return m_context;
            }
        }

        public string DownloadDirectory { get; set; }

        public IEnumerable<FileOperationRecord> ChildDependents
        {
            get { return Context.GetChildDependents(); }
        }

        public List<RestrictionReasonPair> GetRestrictions()
        {
            return Context.GetRestrictions();
        }

        public void Dispose()
        {
            if (m_context != null)
                m_context.Dispose();
            m_context = null;
        }
    }

    /// <summary> The update-view handler of a file version's extension, under one request context. </summary>
    public class UpdateViewContext : IDisposable
    {
        private readonly RequestContext m_requestContext = new RequestContext(new VaultRequestEventArgs(VaultUtils.Connection));
        private readonly ExtenionHandlerUtil m_handlers;
        private readonly Guid m_handlerId = Guid.NewGuid();
        private readonly FileVersion m_fileVersion;

        public UpdateViewContext(FileVersion fileVersion)
        {
            m_fileVersion = fileVersion;
            m_handlers = new ExtenionHandlerUtil(m_requestContext);
            Handler = m_handlers.CreateHandler<IUpdateViewExtensionHandler>(Path.GetExtension(fileVersion.Name), m_handlerId);
        }

        public IUpdateViewExtensionHandler Handler { get; private set; }

        /// <summary> A file of an extension no handler serves can't be given a view; else the handler's restrictions (the default project file). </summary>
        public List<RestrictionReasonPair> GetRestrictions()
        {
            if (Handler == null || !Handler.CanUpdateView(m_fileVersion))
                return new List<RestrictionReasonPair> { new RestrictionReasonPair(m_fileVersion.Name, "The view of this file type cannot be updated.") };
            return Handler.GetRestrictions(m_requestContext, m_fileVersion, false, false, -1);
        }

        public List<FileOperationRecord> GetChildDependents()
        {
            return Handler.GetChildDependents(m_requestContext, m_fileVersion, false, false);
        }

        public void DownloadDependents(string downloadDirectory)
        {
            Handler.DownloadDependents(m_requestContext, downloadDirectory);
        }

        public void Dispose()
        {
            m_handlers.RemoveHandler(m_handlerId);
        }
    }
}
