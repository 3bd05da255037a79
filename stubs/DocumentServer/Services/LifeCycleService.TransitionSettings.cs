// Stand-in for the document server's lifecycle service (Autodesk.Connectivity.WebServices.LifeCycleService):
// keeps each state transition's settings (revision bump, property sync, the release and obsolete checks,
// whether it uses its own security) and its security (users and groups allowed or denied) in the store.
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    public partial class LfCycTrans
    {
        /// <summary> The revision bump, by name (none kept: the client's default). </summary>
        public string Bump { get; set; }
        public bool ChkDepChildFilesRel { get; set; }
        public bool ChkDepChildFoldersRel { get; set; }
        public bool ChkContainedFilesRel { get; set; }
        public bool ChkLinkedFilesRel { get; set; }
        public bool ChkLinkedFoldersRel { get; set; }
        public bool ChkLinkedCustEntsRel { get; set; }
        public bool ChkChildrenNotObsolete { get; set; }
        public bool ChkLinkedItemsRel { get; set; }
        public int ItemFileLinksUpToDate { get; set; }
        public bool ChkChildItemsRel { get; set; }
        public bool ChkChildItemsHaveBeenRel { get; set; }
        public int ItemFileLinksRel { get; set; }
        public bool UseTransBasedSec { get; set; }
        public long[] AllowedUserIds { get; set; }
        public long[] DeniedUserIds { get; set; }
    }

    public partial class LifeCycleService
    {
        /// <summary> The transitions of the ids, with their settings and security. </summary>
        public LfCycTrans[] GetLifeCycleStateTransitionsByIds(long[] transitionIds)
        {
            return Read((d, u) => transitionIds.Select(id => Transition(d, id)).ToArray());
        }

        /// <summary> Saves the settings that the given transition carries (its security is set apart). </summary>
        public void UpdateLifeCycleStateTransition(LfCycTrans settings)
        {
            Write((d, u) =>
            {
                LfCycTrans t = Transition(d, settings.Id);
                t.Bump = settings.Bump;
                t.SyncPropOption = settings.SyncPropOption;
                t.ChkDepChildFilesRel = settings.ChkDepChildFilesRel;
                t.ChkDepChildFoldersRel = settings.ChkDepChildFoldersRel;
                t.ChkContainedFilesRel = settings.ChkContainedFilesRel;
                t.ChkLinkedFilesRel = settings.ChkLinkedFilesRel;
                t.ChkLinkedFoldersRel = settings.ChkLinkedFoldersRel;
                t.ChkLinkedCustEntsRel = settings.ChkLinkedCustEntsRel;
                t.ChkChildrenNotObsolete = settings.ChkChildrenNotObsolete;
                t.ChkLinkedItemsRel = settings.ChkLinkedItemsRel;
                t.ItemFileLinksUpToDate = settings.ItemFileLinksUpToDate;
                t.ChkChildItemsRel = settings.ChkChildItemsRel;
                t.ChkChildItemsHaveBeenRel = settings.ChkChildItemsHaveBeenRel;
                t.ItemFileLinksRel = settings.ItemFileLinksRel;
                t.UseTransBasedSec = settings.UseTransBasedSec;
            });
        }

        private LfCycTrans Transition(Store.StoreData d, long id)
        {
            LfCycTrans t = d.LfCycTranss.FirstOrDefault(x => x.Id == id);
            if (t == null)
                throw Fault(ErrorNotFound, "No such lifecycle state transition.");
            return t;
        }
    }
}
