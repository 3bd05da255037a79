/*
 * Undoes the check-out of files attached to a change order. OnExecute takes the selected file
 * versions, reduces them to latest versions without duplicates, and confirms each is still checked
 * out. It then delegates to a new UndoCheckOutCommand, passing the folders and custom entities
 * from the current selection set. OnUpdate uses the same enablement check as the check-in command
 * for associated files.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using System.Linq;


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
	public class COFileUndoCheckOutCommand : ExplorerCommand
	{
		public override void OnExecute(ExplorerCommandContext context)
		{
			try
			{
				List<FileVersion> selectedEntities = COAssociatedRecordUtils.GetMultiSelectedFileVersions(context);
				if (selectedEntities == null || selectedEntities.Count == 0)
				{
					return;
				}
				List<FileVersion> fvSelectionList = null;
				if (!CheckForBadData(selectedEntities, out fvSelectionList))
				{
					return;
				}

				// Both stay null when there is no current selection set, and are passed to
				// UndoCheckOutCommand as they are.
				List<Folder> initialFolders = null;
				List<CustomEntity> initialCustomEntities = null;
				if (context.CurrentSelectionSet != null)
				{
					initialFolders = CommandUtils.GetFolderList(context.CurrentSelectionSet);
					initialCustomEntities = CommandUtils.GetCustomEntityList(context.CurrentSelectionSet);
				}

				UndoCheckOutCommand undoCheckOutCommand = new UndoCheckOutCommand();
				undoCheckOutCommand.Execute(context, initialFolders, fvSelectionList, initialCustomEntities);
			}
			catch (Exception ex)
			{
				Library.ShowError(ex);
			}
		}

		/// <summary>
		/// Returns false when the error prompt fires; the out parameter still holds the reduced
		/// list in that case.
		/// </summary>
		private static bool CheckForBadData(List<FileVersion> selectedFileVersions, out List<FileVersion>  fvSelectionList)
		{
			fvSelectionList = COAssociatedRecordUtils.GetLatestFileVersionsWithoutDuplicate(selectedFileVersions);
			if (ErrorPrompt(fvSelectionList))
				return false;
			return true;
		}
		private static bool ErrorPrompt(List<FileVersion> fvSelectionList)
		{
			//check if all files are still checked out
			List<FileVersion> lastFiles = new List<FileVersion>();
			foreach (FileVersion fileLast in fvSelectionList)
			{
				if (fileLast.File.CheckedOut)
				{
					lastFiles.Add(fileLast);
				}
			}
			// Counting the entries still checked out and comparing that with the list size detects
			// any file checked in or undone since it was selected. For example, three selected
			// with two still checked out gives 3 != 2, so the error is shown.
			if (fvSelectionList.Count != lastFiles.Count)
			{
				UndoCheckOutCommand.CriticalError(Document.Resource.itemsLostFromSelectionSet);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Enabled only when the selection is non-empty and passes
		/// FilesInSelectionSetAreCheckedOutToMe.
		/// </summary>
		public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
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
