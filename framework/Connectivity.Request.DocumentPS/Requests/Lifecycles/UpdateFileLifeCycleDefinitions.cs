/*
 * Changes the lifecycle definition and state of several files in one document-service call. The
 * constructor turns the three sequences into lists. Execute checks that there are as many
 * definitions and states as files. It then sends master ids with the definition and state ids at
 * the same positions, and converts the returned files through LifecycleRequestUtils.ToFiles.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Common;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Runtime;
using FileIteration = Connectivity.Services.Document.File;
using FileVersion = Connectivity.Services.Document.FileVersion;

namespace Connectivity.Request.DocumentPS.Requests.Lifecycles
{
    /// <summary>
    /// Puts each file into the lifecycle definition and state at the same position; the result is
    /// the files as they are after the change.
    /// </summary>
    public class UpdateFileLifeCycleDefinitions : CommonRequest<IEnumerable<FileIteration>>
    {
        private readonly Connection m_connection;
        private readonly List<FileVersion> m_files;
        private readonly List<LifecycleDefinition> m_definitions;
        private readonly List<LifecycleState> m_states;
        private readonly string m_comment;

        public UpdateFileLifeCycleDefinitions(Connection connection, IEnumerable<FileVersion> files, IEnumerable<LifecycleDefinition> toDefinitions,
            IEnumerable<LifecycleState> toLifecycleStates, string comment, long? changeOrderId)
        {
            m_connection = connection;
            // ToList fixes the inputs at construction, so later changes to the caller's sequences
            // do not reach Execute.
            m_files = files.ToList();
            m_definitions = toDefinitions.ToList();
            m_states = toLifecycleStates.ToList();
            m_comment = comment;
            ChangeOrderId = changeOrderId;
        }

        /// <summary> The change order the change is made under, if any. </summary>
        public long? ChangeOrderId { get; private set; }

        public override void Execute(RequestContext context)
        {
            // Both checks run before the server call, so a count mismatch throws ArgumentException
            // and no file is changed.
            LifecycleRequestUtils.CheckSameCount(m_files.Count, m_definitions.Count, "definition");
            LifecycleRequestUtils.CheckSameCount(m_files.Count, m_states.Count, "state");
            // Example: files [a, b], definitions [d1, d2] and states [s1, s2] put a in d1 at s1
            // and b in d2 at s2. Master ids are sent, not version ids.
            Result = LifecycleRequestUtils.ToFiles(m_connection, m_connection.WebServiceManager.DocumentServiceExtensions.UpdateFileLifeCycleDefinitions(
                m_files.Select(f => f.MasterId).ToArray(), m_definitions.Select(d => d.Id).ToArray(), m_states.Select(s => s.Id).ToArray(), m_comment));
        }
    }
}
