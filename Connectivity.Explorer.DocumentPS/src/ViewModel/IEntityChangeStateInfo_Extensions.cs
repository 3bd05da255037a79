/*
 * Extension helpers over change-state records. State and definition changes are found by comparing
 * the from and to IDs, and a to-definition ID of 0 counts as none. The sequence filters keep
 * records chosen by the command, optionally also requiring them to be valid with a changed state.
 * The filters are lazy Where queries, and GetLifecycleEntities wraps a lazy projection of the
 * records' entities.
 */
using System.Collections.Generic;
using System.Linq;

using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.DocumentPS.ViewModel
{
	public static class IEntityChangeStateInfo_Extensions
	{
		public static bool IsStateChanged(this IEntityChangeStateInfo_Const info)
		{
			return info.FromStateId != info.ToStateId;
		}

		public static bool IsDefinitionChanged(this IEntityChangeStateInfo_Const info)
		{
			return info.FromDefinitionId != info.ToDefinitionId;
		}

		public static bool IsToDefinitionNone(this IEntityChangeStateInfo_Const info)
		{
			return info.ToDefinitionId == 0;
		}

		public static IEnumerable<IEntityChangeStateInfo_Const> GetAffectedByCommand(this IEnumerable<IEntityChangeStateInfo_Const> infos)
		{
			return infos.Where(i => i.AffectedByCommand);
		}

		public static IEnumerable<IEntityChangeStateInfo_Const> GetValidAndChosenAndChanged(this IEnumerable<IEntityChangeStateInfo_Const> infos)
		{
			return infos.Where(i => (i.AffectedByCommand && i.IsValid() && i.IsStateChanged()));
		}

		public static LifecycleEntities GetLifecycleEntities(this IEnumerable<IEntityChangeStateInfo_Const> infos)
		{
			return new LifecycleEntities(infos.Select(i => i.Entity));
		}
	}
}
