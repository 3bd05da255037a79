using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Request.ExtensionHandler.FillReferenceData
{
    /// <summary>
    /// Fills the reference data (reference ids) of a file version's links of one type in place, by
    /// the link type's handler; the result says whether every link came out valid, and why not.
    /// Links of a type no handler knows stay as they are.
    /// </summary>
    public class FillReferenceData : RequestBase
    {
        public class RequestResult
        {
            public RequestResult(bool validate, string message)
            {
                Validate = validate;
                Message = message;
            }

            public bool Validate { get; private set; }

            public string Message { get; private set; }
        }

        private readonly FillReferenceDataContext m_fillContext;
        private readonly FileVersion m_fileVersion;
        private readonly List<FileVersion.Dependency> m_dependencies;

        public FillReferenceData(Connection connection, FillReferenceDataContext fillContext, FileVersion fileVersion, List<FileVersion.Dependency> dependencies)
        {
            m_fillContext = fillContext;
            m_fileVersion = fileVersion;
            m_dependencies = dependencies;
        }

        public RequestResult Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            if (m_fillContext == null || m_fillContext.Handler == null)
            {
                Result = new RequestResult(true, string.Empty);
                return;
            }
            string message;
            bool filled = m_fillContext.Handler.FillReferenceData(m_fillContext.RequestContext, m_fileVersion, m_dependencies, out message);
            bool valid = filled && m_dependencies.All(d => m_fillContext.Handler.IsValidDependency(m_fillContext.RequestContext, d));
            Result = new RequestResult(valid, message);
        }
    }
}
