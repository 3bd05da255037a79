/*
 * Fills a new change order with the records selected where Create CO was launched. A helper splits
 * the selection into valid item revisions, valid file versions and restriction reasons. Any
 * restrictions are shown in a dialog, and then the valid records' ids are appended without
 * duplicates. The method reports false when the order ends up with no items and no files.
 * Enablement is left entirely to the shared record utility.
 */
using System;
using System.Collections;
using System.Linq;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Document;
using Connectivity.Services.Item;
using Resource = Connectivity.Explorer.ChangeOrderFW.Properties.Resources;

namespace Connectivity.Explorer.ChangeOrderFW
{
	/// <summary>
	/// Purpose:  
	/// Creates a new CO from the Create CO command in a file, item, or custom entity context menu.
	///
	////////////////////////////////////////////////////////////////////
	/// </summary>
	[AssociatedObjectType(Type = typeof(FileExplorerObject))]
	[AssociatedObjectType(Type = typeof(FileVersionExplorerObject))]
	[AssociatedObjectType(Type = typeof(Item.ItemRevisionExplorerObject))]	
    [AssociatedObjectType(Type = typeof(Item.ItemUIObject))]
    [AssociatedObjectType(Type = typeof(CustomEntityExplorerObject), AppliesToPreviewViewOnly = true)]
	public class CreateCOForRecoredCommand : CreateCOCommand
	{
		protected override bool InitializeChangeOrder(ChangeOrder changeOrder,
			ExplorerSelectionSet selectionSet)
		{
			RecordSelectionInfomation recordSelectionInfo =
				COAssociatedRecordUtils.GetRecordSelectionInfo(changeOrder, selectionSet);

			// Restrictions are only reported. The dialog result is ignored, and the valid records
			// are still added afterwards, so the dialog cannot stop creation.
			if (recordSelectionInfo.RestrictionReasonPairs.Count() != 0)
			{
				RestrictionsDialog restrictionDialog = new RestrictionsDialog(
					new ArrayList(recordSelectionInfo.RestrictionReasonPairs.ToArray()));

				restrictionDialog.ItemsDisplay = true;
				restrictionDialog.ShowDetails = true;

				restrictionDialog.SetMessagesExplicit(
					Resource.CreateCORestrictionTitle,
					Resource.COForRecordRestrictionInfo,
					string.Empty,
					string.Empty);

				restrictionDialog.ShowDialog();
			}

			foreach (ItemRevision itemRevision in recordSelectionInfo.ValidItemRevisions)
			{
				// Ids already on the order are skipped. For example, selecting the same revision
				// twice adds its iteration id once.
				if (!changeOrder.ItemIterationIds.Contains(itemRevision.IterationID))
				{
					changeOrder.ItemIterationIds.Add(itemRevision.IterationID);
				}
			}

			foreach (FileVersion fileVersion in recordSelectionInfo.ValidFileVersions)
			{
				if (!changeOrder.FileVersionIds.Contains(fileVersion.VersionId))
				{
					changeOrder.FileVersionIds.Add(fileVersion.VersionId);
				}
			}

			// This check counts ids that were already on the order too. False therefore means the
			// order has no items and no files at all, for example when every selected record was
			// restricted.
			if (changeOrder.ItemIterationIds.Count == 0 && changeOrder.FileVersionIds.Count == 0)
			{
				return false;
			}

			return true;
		}

		public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
		{
			COAssociatedRecordUtils.UpdateCommand(context, ref commandState);
		}
	}
}
