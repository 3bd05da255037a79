/*
 * Turns the server's lifecycle definitions, states and transitions into client objects through one
 * shared instance. ToTransition and ToServer convert a transition in each direction. The
 * transition's revision setting is written as an enum name and parsed back by that name. Job types
 * of transitions are read and written by transition id.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Request.Foundation.Requests
{
    /// <summary> Reads the lifecycle definitions, with their states and transitions, from the server. </summary>
    public class LifecycleServices
    {
        /// <summary>
        /// Created once when the class is first used, and shared through Instance. It holds no
        /// fields, so the calls keep no state between them.
        /// </summary>
        private static readonly LifecycleServices s_instance = new LifecycleServices();

        public static LifecycleServices Instance
        {
            get { return s_instance; }
        }

        public List<LifecycleDefinition> GetAllLifecycleDefinitions(Connection connection)
        {
            // Each definition keeps its own id on every state through DefinitionId.
            LfCycDef[] defs = connection.WebServiceManager.LifeCycleService.GetAllLifeCycleDefinitions();
            return defs.Select(d => new LifecycleDefinition(d.Id, d.Name, d.DispName, d.Descr,
                (d.StateArray ?? new LfCycState[0]).Select(s => new LifecycleState
                {
                    Id = s.Id,
                    Name = s.Name,
                    DisplayName = s.DispName,
                    Description = s.Descr,
                    Color = Color.Empty,
                    IsDefault = s.IsDflt,
                    DefinitionId = d.Id,
                    ReleasedState = s.IsReleasedState,
                    ObsoleteState = s.IsObsoleteState,
                    DisplayOrder = s.DispOrder,
                    RestrictPurgeOption = s.RestrictPurgeOption == null ? default(RestrictPurgeOption) : (RestrictPurgeOption)System.Enum.Parse(typeof(RestrictPurgeOption), s.RestrictPurgeOption),
                    UseStateBasedSecurity = s.ACEArray != null && s.ACEArray.Length > 0
                }).ToList(),
                (d.TransArray ?? new LfCycTrans[0]).Select(ToTransition).ToList(), SysAclBeh.NONE)).ToList();
        }

        /// <summary> A transition with the settings the server keeps; one never saved has the defaults (no revision change). </summary>
        public static LifecycleTransition ToTransition(LfCycTrans t)
        {
            // A transition counts as saved when its Bump name is set. Otherwise Bump,
            // SyncPropOption, ItemFileLinksUpToDate and ItemFileLinksRel take the fixed values
            // below instead of the server's.
            bool saved = t.Bump != null;
            // Bump is parsed by enum name. An unsaved transition gets NoChange and a sync option
            // of 1.
            return new LifecycleTransition(t.Id, t.FromId, t.ToId, saved ? (BumpRevisionEnum)System.Enum.Parse(typeof(BumpRevisionEnum), t.Bump) : BumpRevisionEnum.NoChange,
                saved ? t.SyncPropOption : 1, t.ChkDepChildFilesRel, t.ChkDepChildFoldersRel, t.ChkContainedFilesRel, t.ChkLinkedFilesRel, t.ChkLinkedFoldersRel,
                t.ChkLinkedCustEntsRel, t.ChkChildrenNotObsolete, t.ChkLinkedItemsRel, saved ? t.ItemFileLinksUpToDate : 1, t.ChkChildItemsRel, t.ChkChildItemsHaveBeenRel,
                saved ? t.ItemFileLinksRel : (int)TransitionPermissionType.All, t.UseTransBasedSec, new RuleSet(null, string.Empty, string.Empty), new List<RuleSet>());
        }

        /// <summary> The settings of a transition as the server keeps them. </summary>
        public static LfCycTrans ToServer(LifecycleTransition t)
        {
            // Bump is written with ToString, giving the enum name that ToTransition parses back. A
            // transition passed through ToServer therefore counts as saved when read again. Rule
            // sets are not sent.
            return new LfCycTrans
            {
                Id = t.Id, FromId = t.FromStateId, ToId = t.ToStateId, Bump = t.BumpRevision.ToString(), SyncPropOption = t.SyncPropJobOption,
                ChkDepChildFilesRel = t.CheckDepChildFilesReleased, ChkDepChildFoldersRel = t.CheckDepChildFoldersReleased,
                ChkContainedFilesRel = t.CheckContainedFilesReleased, ChkLinkedFilesRel = t.CheckLinkedFilesReleased,
                ChkLinkedFoldersRel = t.CheckLinkedFoldersReleased, ChkLinkedCustEntsRel = t.CheckLinkedCustomEntitiesReleased,
                ChkChildrenNotObsolete = t.CheckChildrenNotObsolete, ChkLinkedItemsRel = t.CheckLinkedItemsReleased,
                ItemFileLinksUpToDate = t.ItemFileLinksAreUpToDate, ChkChildItemsRel = t.CheckChildItemsAreReleased,
                ChkChildItemsHaveBeenRel = t.CheckChildItemsHaveBeenReleased, ItemFileLinksRel = t.ItemFileLinksAreReleased,
                UseTransBasedSec = t.UseTransitionBasedSecurity
            };
        }

        /// <summary> The custom job types queued by each transition, one list per id in the order given. </summary>
        public List<List<string>> GetJobTypesByLifeCycleStateTransitionIds(Connection connection, List<long> transitionIds)
        {
            // The list is sent as an array in the caller's order.
            LfCycTransJobTypes[] jobTypes = connection.WebServiceManager.LifeCycleService.GetJobTypesByLifeCycleStateTransitionIds(transitionIds.ToArray());
            // One list is built per returned entry, in the server's order. A null JobTypes becomes
            // an empty list.
            return jobTypes.Select(t => new List<string>(t.JobTypes ?? new string[0])).ToList();
        }

        public void UpdateLifeCycleStateTransitionJobTypes(Connection connection, long transitionId, List<string> jobTypes)
        {
            // A null list sends an empty array.
            connection.WebServiceManager.LifeCycleService.UpdateLifeCycleStateTransitionJobTypes(transitionId,
                jobTypes != null ? jobTypes.ToArray() : new string[0]);
        }
    }
}
