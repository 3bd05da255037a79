/*
 * Attaches a visualization file version to a file version, or detaches it when isDetach is set.
 * Attaching goes through the shared document services, and detaching calls the document web
 * service directly.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Request.File
{
    /// <summary>
    /// Attaches a visualization (.dwf) file version to a file version; with isDetach, the
    /// visualization is detached from the version instead.
    /// </summary>
    public class AddDesignVisualizationFileAttachment : RequestBase
    {
        private readonly Connection m_connection;
        private readonly FileVersion m_fileVersion;
        private readonly FileVersion m_visualization;
        private readonly bool m_isDetach;

        public AddDesignVisualizationFileAttachment(Connection connection, FileVersion fileVersion, FileVersion visualization, bool isDetach)
        {
            m_connection = connection;
            m_fileVersion = fileVersion;
            m_visualization = visualization;
            m_isDetach = isDetach;
        }

        public override void Execute(RequestContext context)
        {
            // The document services take their sign-in from a shared security context, so the
            // context must point at this connection before DocServices is called.
            ProxyContext.Use(m_connection);
            // Detaching uses the connection's own document service, so it does not depend on the
            // shared context.
            if (m_isDetach)
                m_connection.WebServiceManager.DocumentService.RemoveDesignRepresentationFileAttachment(m_fileVersion.Id, m_visualization.Id);
            else
                DocServices.Instance.AddDesignVisualizationFileAttachment(m_fileVersion.Id, m_visualization.Id);
        }
    }
}
