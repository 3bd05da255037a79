/*
 * Checks in files attached to a change order by reusing the general CheckInCommand. It overrides
 * only how the selection is gathered and validated and when the command is enabled. The selection
 * comes from the change order's associated file versions, reduced to latest versions without
 * duplicates.
 */
using System;
using System.Collections.Generic;
using System.Windows;



using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Framework;
using Autodesk.Connectivity.WebServices;

using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Document;
using System.Windows.Forms;

using Connectivity.Application.VaultBase;
using Connectivity.Request.ChangeOrder;
using Autodesk.DataManagement.Client.Framework.Forms;
using static Autodesk.DataManagement.Client.Framework.Forms.Library;
using Connectivity.Common.Utils;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.Item;
using Connectivity.Explorer.DocumentPS;
using Connectivity.Explorer.Document;
using Folder = Connectivity.Services.Document.Folder;

namespace Connectivity.Explorer.ChangeOrderFW
{
	[AssociatedObjectType(Type = typeof(COAssociatedRecordFile))]
	public class COFileCheckinCommand : CheckInCommand
	{
		/// <summary>
		/// Returns false after a critical error when any file in the reduced selection is no longer
		/// checked out. Otherwise it returns true, with fvSelectionList holding the reduced list.
		/// The folder and custom entity arguments are not read here.
		/// </summary>
		public override bool  CheckForBadData(ExplorerCommandContext context, List<Folder>  initialFolders, List<CustomEntity>  initialCustomEntities, out  List<FileVersion> fvSelectionList)
		{
			List<FileVersion> selectedFileVersions = COAssociatedRecordUtils.GetMultiSelectedFileVersions(context);
			fvSelectionList = COAssociatedRecordUtils.GetLatestFileVersionsWithoutDuplicate(selectedFileVersions);
			if (ErrorPrompt(fvSelectionList))
				return false;
			return true;
		}
		private static bool ErrorPrompt(List<FileVersion> fvSelectionList)
		{
			foreach (FileVersion fileLast in fvSelectionList)
			{
				if (!fileLast.File.CheckedOut)
				{
					CheckInCommand.CriticalError(Document.Resource.itemsLostFromSelectionSet);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Enabled only for a non-empty selection that passes
		/// COAssociatedRecordUtils.FilesInSelectionSetAreCheckedOutToMe.
		/// </summary>
		public override void  OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
		{
			commandState.Visible = true;
            commandState.Enabled = false;
			List<FileVersion> selectedEntities = COAssociatedRecordUtils.GetMultiSelectedFileVersions(context);
			if (selectedEntities == null || selectedEntities.Count == 0)
			{
				return;
			}
			if (!COAssociatedRecordUtils.FilesInSelectionSetAreCheckedOutToMe(selectedEntities))
			{
				commandState.Enabled = false;
				return;
			}
            commandState.Enabled = true;
		}
	}
}
