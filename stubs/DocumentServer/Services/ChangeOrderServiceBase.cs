// Stand-in for the base of the document server's change-order service: the administrator's
// restriction of submit activities to records outside chosen lifecycle states, and the
// notification mail template, kept in the store.
using System.Linq;
using Autodesk.Connectivity.WebServices.Store;

namespace Autodesk.Connectivity.WebServices
{
    public class ChangeOrderEmailTemplate
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public long[] COPropDefIdArray { get; set; }
        public long[] ItemPropDefIdArray { get; set; }
        public long[] FilePropDefIdArray { get; set; }
    }

    public abstract partial class ChangeOrderServiceBase : WebServiceBase
    {
        public const string NumberField = "%Number%";
        public const string StateField = "%State%";

        /// <summary>The lifecycle states whose items keep a change order from being submitted (when enabled for items).</summary>
        public long[] GetDisallowedItemLifeCycleStatesForSubmitActivities()
        {
            return Read((d, u) => d.ChangeOrderDisallowedItemStateIds.ToArray());
        }

        public void SetDisallowedItemLifeCycleStatesForSubmitActivities(long[] stateIds)
        {
            Write((d, u) => { d.ChangeOrderDisallowedItemStateIds = (stateIds ?? new long[0]).Distinct().ToList(); });
        }

        /// <summary>Whether the restriction applies to the order's records of the entity class ("FILE" or "ITEM").</summary>
        public bool GetDisallowedLifeCycleStatesForSubmitActivitiesEnabled(string entityClassId)
        {
            return Read((d, u) => d.ChangeOrderRestrictedClasses.Contains(entityClassId));
        }

        public void SetDisallowedLifeCycleStatesForSubmitActivitiesEnabled(string entityClassId, bool enabled)
        {
            Write((d, u) =>
            {
                d.ChangeOrderRestrictedClasses.Remove(entityClassId);
                if (enabled)
                    d.ChangeOrderRestrictedClasses.Add(entityClassId);
            });
        }

        /// <summary>The saved notification template, or null.</summary>
        public ChangeOrderEmailTemplate GetEmailTemplate()
        {
            return Read((d, u) => d.ChangeOrderEmailTemplate);
        }

        public void SaveEmailTemplate(string subject, string body, long[] coPropDefIds, long[] itemPropDefIds, long[] filePropDefIds)
        {
            Write((d, u) =>
            {
                d.ChangeOrderEmailTemplate = new ChangeOrderEmailTemplate
                {
                    Subject = subject, Body = body, COPropDefIdArray = coPropDefIds, ItemPropDefIdArray = itemPropDefIds, FilePropDefIdArray = filePropDefIds,
                };
            });
        }

        /// <summary>The template a store starts with: the order's number and state.</summary>
        public ChangeOrderEmailTemplate GetDefaultEmailTemplate()
        {
            return new ChangeOrderEmailTemplate
            {
                Subject = "Change order " + NumberField + " (" + StateField + ")",
                Body = "A comment was added to change order " + NumberField + " in state " + StateField + ".",
            };
        }

        /// <summary>The stand-in sends no mail: no mail server is set up for it.</summary>
        public bool IsEmailEnabled()
        {
            return false;
        }
    }
}
