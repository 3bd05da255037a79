/*
 * Shows the folder holding the one file version selected among a change order's associated records
 * by delegating to the shared ShowFoldersCommand. OnUpdate and OnExecute use the same
 * single-selection lookup, so the command is offered only when that lookup returns a file.
 */
using System;
using System.Windows;

using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Document;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Framework;
using Autodesk.Connectivity.WebServices;

using Connectivity.Explorer.Document;

using Connectivity.Application.VaultBase;
using Autodesk.DataManagement.Client.Framework.Forms;
using static Autodesk.DataManagement.Client.Framework.Forms.Library;
using System.Windows.Forms;

using Autodesk.DataManagement.Client.Framework.Forms.Interfaces;
using Connectivity.Common.Utils;

namespace Connectivity.Explorer.ChangeOrderFW
{
	/// <summary>
	/// Opens the folder that holds the single selected file.
	/// </summary>
	[AssociatedObjectType(Type = typeof(COAssociatedRecordFile))]
	public class COGotoFolderCommand : ExplorerCommand
	{
		public override void OnExecute(ExplorerCommandContext context)
		{
			// The wait cursor covers the whole block and is restored when the changer is disposed,
			// after the catch block has run.
			using (new CurrentCursorChanger(System.Windows.Forms.Cursors.WaitCursor))
			{
				try
				{

					FileVersion fileVer = COAssociatedRecordUtils.GetSingleSelectedFileVersion(context);
					// A null selection skips the call without any message to the user.
					if (fileVer != null)
					{
						ShowFoldersCommand showFolders = new ShowFoldersCommand();
						showFolders.Execute(context, fileVer);
					}
				}
				catch (Exception ex)
				{
					Library.ShowError(ex);
				}
			}
		}

		/// <summary>
		/// Visible and enabled only when exactly one file version is selected.
		/// </summary>
		public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
		{
			// Starts hidden as well as disabled, so zero or several selected files leave the
			// command out of the menu entirely.
			commandState.Visible = false;
			commandState.Enabled = false;
			FileVersion fileVer = COAssociatedRecordUtils.GetSingleSelectedFileVersion(context);
			if (fileVer == null)
			{
				return;
			}
			commandState.Visible = true;
			commandState.Enabled = true;
		}
	}

}
