using System;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Internal.ExtensionHandlers;
using Connectivity.Request.Runtime;
using Connectivity.Request.Vault;

namespace Connectivity.Request.Document.Request.ExtensionHandler.FillReferenceData
{
    /// <summary>
    /// Finds the handler that fills the reference data of a link type (the handlers register the
    /// link type as their extension) among the loaded request libraries.
    /// </summary>
    public class GetFillReferenceDataContext : RequestBase
    {
        private readonly Connection m_connection;
        private readonly string m_dependencyType;

        public GetFillReferenceDataContext(Connection connection, string dependencyType)
        {
            m_connection = connection;
            m_dependencyType = dependencyType;
        }

        public FillReferenceDataContext Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            RequestContext handlerContext = new RequestContext(new VaultRequestEventArgs(m_connection));
            IFillReferenceDataExtensionHandler handler = string.IsNullOrEmpty(m_dependencyType) ? null
                : new ExtenionHandlerUtil(handlerContext).CreateHandler<IFillReferenceDataExtensionHandler>(m_dependencyType, Guid.NewGuid());
            Result = new FillReferenceDataContext(m_dependencyType, handler, handlerContext);
        }
    }
}
