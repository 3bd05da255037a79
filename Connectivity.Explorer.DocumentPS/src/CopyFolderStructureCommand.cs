/*
 * Adds an explorer command that copies the structure of the single selected folder through a
 * dialog and then shows the new folder in the explorer. OnUpdate decides whether the command is
 * visible and enabled. OnExecute runs the dialog, records the created folder under its parent in
 * the context's change list, and selects it. Both methods pass any exception to Library.ShowError
 * instead of letting it escape.
 */
using System;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Framework.Services;
using Connectivity.Explorer.Framework.ShortcutMgr;
using Connectivity.Explorer.Document;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.Document;
using Shortcut = Connectivity.Explorer.Framework.ShortcutMgr.Shortcut;

namespace Connectivity.Explorer.DocumentPS
{
	public class CopyFolderStructureCommand : ExplorerCommand
	{
		public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
		{
			try
			{
				// Each early return leaves commandState as it was passed in. Only a connected
				// session that is Vault Professional and not Vault Office reaches the lines that
				// set it.
				if (ConnectionManager.Instance.Connection == null)
				{
					return;
				}

				if (ExplorerApp.IsVaultOffice)
				{
					return;
				}

				if (!ExplorerApp.IsVaultProfessional)
				{
					return;
				}

				commandState.Visible = true;
				// The command stays visible but is disabled unless a single selected folder is
				// found.
				commandState.Enabled = CommandUtils.GetSingleSelectedFolder(context) != null;
			}
			catch (Exception e)
			{
				Library.ShowError(e, null);
			}
		}

		public override void OnExecute(ExplorerCommandContext context)
		{
			try
			{
				Folder folder = CommandUtils.GetSingleSelectedFolder(context);
				if (folder != null)
				{
					// Open the copy folder structure dialog
					CopyFolderStructureDialog dlg = new CopyFolderStructureDialog(folder);
					DialogResult res = dlg.ShowDialog();

					// If the dialog returned a non-null folder, add it to the explorer
					if (dlg.CreatedFolder != null)
					{
						EntityToExplorerObjectService entityToExplorer = CommonApp.Instance.Services.Get<EntityToExplorerObjectService>();
						if (entityToExplorer != null)
						{					
							IExplorerObject obj = entityToExplorer.GetExplorerObject(dlg.CreatedFolder as IEntity);
							IExplorerObject parent = entityToExplorer.GetExplorerObject(dlg.ParentFolder as IEntity);
							// The addition needs both explorer objects. If either lookup fails,
							// the change list is skipped, but the selection below can still run.
							if (obj != null && parent != null)
							{
								context.ChangeList.OnAddition(obj, parent);
							}

							// Select the newly copied folder if user hit OK
							if (DialogResult.OK == res)
							{
								DocFolder docFolder = new DocFolder(dlg.CreatedFolder);
								Shortcut shortcut = new Shortcut(docFolder as IExplorerTreenode, null);
								shortcut.Select(null, false);
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				Library.ShowError(e, null);
			}
		}
	}
}
