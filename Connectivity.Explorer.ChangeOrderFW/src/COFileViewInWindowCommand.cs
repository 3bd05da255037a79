/*
 * Opens the file version singly selected among a change order's associated records in a viewer
 * window by delegating to the shared ViewInWindowCommand. OnUpdate makes the command visible for a
 * single selected file and lets the static ViewCommand.UpdateCommandState set the rest of the
 * state.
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
	/// Opens the single selected file in a viewer window.
	/// </summary>
	[AssociatedObjectType(Type = typeof(COAssociatedRecordFile))]
	public class COFileViewInWindowCommand : ExplorerCommand
	{
		public override void OnExecute(ExplorerCommandContext context)
		{
			// Any exception from the selection lookup or the viewer is shown through the shared
			// error dialog instead of reaching the explorer.
			try
			{
				FileVersion fileVer = COAssociatedRecordUtils.GetSingleSelectedFileVersion(context);
				ViewInWindowCommand viewInWindowCommand = new ViewInWindowCommand();
                viewInWindowCommand.Execute(context, fileVer);
			}
			catch (Exception ex)
			{
				Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex);
			}
		}

		/// <summary>
		/// With no single file selected the state is left untouched; otherwise the shared view
		/// command decides enablement.
		/// </summary>
		public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
		{
			FileVersion fileVer = COAssociatedRecordUtils.GetSingleSelectedFileVersion(context);
			if (fileVer == null)
			{
				return;
			}
			// Visible is set first; the shared update then receives the state by reference and can
			// change it further from the file version.
			commandState.Visible = true;
            ViewCommand.UpdateCommandState(fileVer, ref commandState);
		}
	}

}
