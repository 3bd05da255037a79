/*
 * Three requests change folder lifecycles or a state's purge setting on the server. The two folder
 * requests copy their inputs to lists at construction and compare the folder count with the state
 * count. They then send the ids as parallel arrays, hand the connection to ProxyContext and read
 * each returned folder again by id for the result. The purge request sends one state id and
 * reports true once the call returns.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Common;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.DocumentPS.Requests.Lifecycles
{
    using Folder = Connectivity.Services.Document.Folder;

    /// <summary> Puts each folder into the definition and state at the same position; the result is the folders after the change. </summary>
    public class UpdateFolderLifeCycleDefinitions : CommonRequest<IEnumerable<Folder>>
    {
        private readonly Connection m_connection;
        private readonly List<Folder> m_folders;
        private readonly List<LifecycleDefinition> m_definitions;
        private readonly List<LifecycleState> m_states;
        private readonly string m_comment;

        public UpdateFolderLifeCycleDefinitions(Connection connection, IEnumerable<Folder> folders, IEnumerable<LifecycleDefinition> toDefinitions,
            IEnumerable<LifecycleState> toLifecycleStates, string comment)
        {
            m_connection = connection;
            // ToList evaluates each given sequence once, here, so later changes to the caller's
            // sequences do not reach Execute.
            m_folders = folders.ToList();
            m_definitions = toDefinitions.ToList();
            m_states = toLifecycleStates.ToList();
            m_comment = comment;
        }

        public override void Execute(RequestContext context)
        {
            // The count check runs before any server call is made.
            LifecycleRequestUtils.CheckSameCount(m_folders.Count, m_states.Count, "state");
            // Ids go by position: with folders [A, B], definitions [D1, D2] and states [S1, S2], A
            // gets D1 in S1 and B gets D2 in S2.
            Autodesk.Connectivity.WebServices.Folder[] updated = m_connection.WebServiceManager.DocumentServiceExtensions.UpdateFolderLifeCycleDefinitions(
                m_folders.Select(f => f.Id).ToArray(), m_definitions.Select(d => d.Id).ToArray(), m_states.Select(s => s.Id).ToArray(), m_comment);
            ProxyContext.Use(m_connection);
            // Each folder is fetched again, so the result holds freshly read folders rather than
            // the objects that were passed in.
            Result = updated.Select(f => FolderServices.Instance.GetFolder(f.Id)).ToList();
        }
    }

    /// <summary> Moves each folder to the state at the same position; the result is the folders after the change. </summary>
    public class UpdateFolderLifecycleStates : CommonRequest<IEnumerable<Folder>>
    {
        private readonly Connection m_connection;
        private readonly List<Folder> m_folders;
        private readonly List<LifecycleState> m_states;
        private readonly string m_comment;

        public UpdateFolderLifecycleStates(Connection connection, IEnumerable<Folder> folders, IEnumerable<LifecycleState> toLifecycleStates, string comment)
        {
            m_connection = connection;
            m_folders = folders.ToList();
            m_states = toLifecycleStates.ToList();
            m_comment = comment;
        }

        public override void Execute(RequestContext context)
        {
            LifecycleRequestUtils.CheckSameCount(m_folders.Count, m_states.Count, "state");
            // Folder i is sent with state i; no definition ids are sent in this call.
            Autodesk.Connectivity.WebServices.Folder[] updated = m_connection.WebServiceManager.DocumentServiceExtensions.UpdateFolderLifeCycleStates(
                m_folders.Select(f => f.Id).ToArray(), m_states.Select(s => s.Id).ToArray(), m_comment);
            ProxyContext.Use(m_connection);
            Result = updated.Select(f => FolderServices.Instance.GetFolder(f.Id)).ToList();
        }
    }

    /// <summary> Applies the state's purge restriction to the versions already in it. </summary>
    public class ApplyPurgeRestrictOptionToHistory : CommonRequest<bool>
    {
        private readonly Connection m_connection;
        private readonly LifecycleState m_state;

        public ApplyPurgeRestrictOptionToHistory(Connection connection, LifecycleState state)
        {
            m_connection = connection;
            m_state = state;
        }

        public override void Execute(RequestContext context)
        {
            // If the server call throws, Result stays unset, so true only means the call returned.
            m_connection.WebServiceManager.LifeCycleService.ApplyPurgeRestrictOptionToHistory(m_state.Id);
            Result = true;
        }
    }
}
