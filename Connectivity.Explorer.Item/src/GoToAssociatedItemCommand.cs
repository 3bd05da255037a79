/*
 * Opens the item revision linked to a selected file, file version or item object by navigating the
 * explorer to the item master list with that revision selected. OnUpdate shows the command only
 * when the item feature is enabled, and enables it for a single selected file or file version or
 * for an item revision that is not new. OnExecute resolves the selection to an
 * ItemRevisionExplorerObject, either directly, through an ItemUIObject or through
 * GetItemRevFromFile. If that revision is not the latest version, it swaps in the tip revision. It
 * then selects a navigation shortcut and focuses the grid. GetItemRevFromFile asks the server for
 * revisions linked to the file; with several candidates it narrows their file associations to the
 * same file master and either picks a single primary link automatically or lets the user choose in
 * a dialog.
 */
using System;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Document;
using Connectivity.Services.Item;
using Autodesk.Connectivity.WebServices;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.Objects;
using Autodesk.DataManagement.Client.Framework.Forms;
using System.Collections.Generic;
using System.Linq;
using File = Connectivity.Services.Document.File;

namespace Connectivity.Explorer.Item
{
    [AssociatedObjectType(Type = typeof(FileExplorerObject))]
    [AssociatedObjectType(Type = typeof(FileVersionExplorerObject))]
	[AssociatedObjectType(Type = typeof(CustomEntityExplorerObject), AppliesToPreviewViewOnly = true)]
    public class GoToAssociatedItemCommand : ItemRevCommandBase
    {
        public GoToAssociatedItemCommand()
          : base()
        {
        }

        #region IExplorerControlCommand Members

        public override void OnUpdate (ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
			// When the item feature is off, the command is hidden entirely rather than just
			// disabled.
			if(!ItemCOUIEnablementCache.Instance.ItemEnabled)
			{
				commandState.Visible = false;
				return;
			}
			commandState.Visible = true;
			// Disabled by default; only the branches below turn it on.
			commandState.Enabled = false;

            ExplorerSelectionSet selSet = context.CurrentSelectionSet;
            if (selSet == null)
                return;

			// We want to make sure only one file is selected
			if (selSet.Objects.Count != 1)
			{
				commandState.Enabled = false;
				return;
			}
			
			// Files and file versions are enabled without any server lookup here; the associated
			// items are looked up only on execute.
			object selObject = selSet.Objects[0];
			if (selObject.GetType () == typeof (FileExplorerObject) || selObject.GetType () == typeof (FileVersionExplorerObject))
			{
				File file = null;
				if (selSet.Objects[0] is FileExplorerObject)
					file = (selSet.Objects[0] as FileExplorerObject).File;
				else if (selSet.Objects[0] is FileVersionExplorerObject)
				{
					FileVersionExplorerObject fileVersion = selSet.Objects[0] as FileVersionExplorerObject;
					file = fileVersion.FileVersion.File;
				}

				string strFileName = file.Name.ToLower ();
				commandState.Enabled = true;
			}
			else
			{
				IExplorerObject explorerObject = (IExplorerObject)selObject;

				// The ItemUIObject is the same as the ItemRevisionExplorerObject, so we just need to convert it.
				ItemRevisionExplorerObject ItemRevisionExplorerObject = GetItemRevisionExplorerObjectFromExplorerObject (explorerObject);
				// Other explorer objects are converted by the base helper; a null result leaves
				// the command disabled, and a revision that is still new keeps it disabled.
				if (ItemRevisionExplorerObject != null)
				{
					ItemRevision ir = ItemRevisionExplorerObject.ItemRevision;
					commandState.Enabled = !ir.IsNew;
					return;
				}
			}
		}

		public override void OnExecute(ExplorerCommandContext context)
		{
			PerformanceLoggingUtil.LogPerformanceMessage("GoToAssociatedItemCommand_OnExecute_Start");
			try
			{
				ExplorerSelectionSet selSet = context.CurrentSelectionSet;
				// nothing selected
				if (selSet == null)
					return;

				ItemRevisionExplorerObject item = null;

				// Only the first selected object is used. Exact GetType comparisons mean a
				// subclass of these types matches no branch, leaving item null so nothing happens.
				object selObject = selSet.Objects[0];

				if (selObject.GetType () == typeof (ItemRevisionExplorerObject))
				{
					item = selSet.Objects[0] as ItemRevisionExplorerObject;
				}
				else if (selObject.GetType () == typeof (ItemUIObject))
				{
					ItemUIObject ItemUIObject = selSet.Objects[0] as ItemUIObject;
					if (ItemUIObject != null)
						item = ItemUIObject.ItemRevision;
				}
				else if (selObject.GetType () == typeof (FileExplorerObject) || selObject.GetType () == typeof (FileVersionExplorerObject))
				{
					// GetItemRevFromFile may show its own error or selection dialog and returns
					// null when there is nothing to open.
					item = GetItemRevFromFile(selObject);
				}

				if (item != null)
				{
					// If the resolved revision is not the latest version, the object is rebuilt
					// from the tip revision fetched by the same master ID, so the view selects
					// current data.
					ItemDataMgr itemDataMgr = new ItemDataMgr ();
					// could be this is not latest version, 
					// but revision is already changed, it's performance issue too, but acceptable in short term
					if (!itemDataMgr.IsLatestVersion (item.ItemRevision, true))
						item = new ItemRevisionExplorerObject (ItemServices.Instance.GetTipItemRevision (ConnectionManager.Instance.Connection, item.ItemRevision.MasterID, true));

					// search by Item master
					LocationContext toLocation = new LocationContext (new ItemMaster ());

					// select item revision
					LocationContext viewLocation = new LocationContext (item);

					// The shortcut pairs the navigation target, the item master list, with the
					// object to select in the view; selecting it performs the navigation.
					Connectivity.Explorer.Framework.ShortcutMgr.Shortcut shortcut = new Connectivity.Explorer.Framework.ShortcutMgr.Shortcut ();
					shortcut.ViewContext = viewLocation;
					shortcut.NavigationContext = toLocation;

					/// Select the shortcut which will kick-off the process 
					shortcut.Select (null, false);
					// After navigation, focus moves to the first DevExpress grid among the view
					// control's children, and the loop stops there.
					foreach (System.Windows.Forms.Control control in ExplorerApp.Application.ExplorerForm.ViewControl.Control.Controls)
					{
						if (control is DevExpress.XtraGrid.GridControl)
						{
							control.Focus ();
							break;
						}
					}
				}
			}
			catch(Exception e)
			{
				// Any exception during resolution or navigation is shown in an error dialog rather
				// than propagated.
				Library.ShowError (e, null);
			}
		}

		#endregion

		/// <summary>
		/// Returns null for objects that are neither files nor file versions, when no revisions are
		/// associated (after showing an error), or when the user cancels the picker dialog.
		/// </summary>
		public static ItemRevisionExplorerObject GetItemRevFromFile(Object obj)
		{
			ItemRevisionExplorerObject item = null;

			if (obj.GetType() == typeof(FileExplorerObject) || obj.GetType() == typeof(FileVersionExplorerObject))
			{
				File file = null;
				// File versions are tested first; anything else that passed the type check is a
				// FileExplorerObject.
				FileVersionExplorerObject fileVersion = obj as FileVersionExplorerObject;
				if (fileVersion != null)
					file = fileVersion.FileVersion.File;
				else
					file = (obj as FileExplorerObject).File;

				var items = ItemServices.Instance.GetItemRevisionsByFileId(ConnectionManager.Instance.Connection, file.FileVersion.VersionId);


				// A null result and an empty result are both treated as having no associated
				// items.
				if (items == null || items.Count == 0)
				{
					string caption = Resource.IDS_ERROR;
					string msg = Resource.IDS_NO_ASSOC_ITEMS;
					Library.ShowError (msg, caption);
					return null;
				}

				if (items.Count == 1)
				{
					// Got exactly one item revision object back - use it.
					item = new ItemRevisionExplorerObject (items[0]);
				}
				else
				{
                    // Get the latest released or latest version file when the user had checked out and show files with that name instead.
                    FileVersion latestConsumableFileVersion = file.FileVersion;
					if (file.CheckedOut)
					{
                        latestConsumableFileVersion = RequestWrapper.GetLatestFileVersionRequestWrapper(file, true);
					}

                    // Starts empty, so when no associations exist the primary-link check finds
                    // nothing and the dialog receives an empty association list.
                    IDictionary<FileAssociation, ItemRevision> reducedListItems = 
                        new Dictionary<FileAssociation, ItemRevision>();
                    // Collects attachment, primary, reference and thumbnail associations of every
                    // candidate revision into one map; a key seen again is overwritten by the
                    // revision processed later.
                    IDictionary<FileAssociation, ItemRevision> fileAssociations = new Dictionary<FileAssociation, ItemRevision>();
					foreach (ItemRevision ir in items)
					{
						ir.GetFileAssociations(ConnectionManager.Instance.Connection, FileAssociation.AssociationType.Attachment).ForEach(
						assoc => { fileAssociations[assoc] = ir; });
						
						ir.GetFileAssociations(ConnectionManager.Instance.Connection, FileAssociation.AssociationType.Primary).ForEach(
						assoc => { fileAssociations[assoc] = ir; });
						
						ir.GetFileAssociations(ConnectionManager.Instance.Connection, FileAssociation.AssociationType.Reference).ForEach(
						assoc => { fileAssociations[assoc] = ir; });

						ir.GetFileAssociations(ConnectionManager.Instance.Connection, FileAssociation.AssociationType.Thumbnail).ForEach(
						assoc => { fileAssociations[assoc] = ir; });
					}
                
					if (fileAssociations.Count > 0)
					{
						// Resolves all association iteration IDs in one call. An ID that the
						// server does not return makes the indexer below throw, which surfaces
						// through the caller's error handler.
						var fileversions = DocServices.Instance.GetFileVersionsByIDs(ConnectionManager.Instance.Connection, fileAssociations.Keys.ToList().ConvertAll(x => x.FileIterationID).ToArray());
						var mapIterIdToFileVersion = new Dictionary<long, FileVersion>();

						// Transform to make the lookup fast and also make a much smaller dictionary
						fileversions.ForEach(x => { mapIterIdToFileVersion[x.EntityIterationId] = x; });

						// Keeps only associations whose file version shares the master of
						// latestConsumableFileVersion. For example, links to versions 3 and 5 of
						// the selected file both survive, while an attachment pointing to a
						// different file is dropped.
						reducedListItems = fileAssociations
                            .Where(assoc => mapIterIdToFileVersion[assoc.Key.FileIterationID].EntityMasterId == latestConsumableFileVersion.EntityMasterId)
							.ToDictionary(i => i.Key, i => i.Value);
					}

                    // With the suppression option on, exactly one primary link among the filtered
                    // associations is chosen without asking; zero or several primary links fall
                    // through to the dialog.
                    if (AssociatedItemsDialogSuppressionOption.Setting)
					{
                        IEnumerable<KeyValuePair<FileAssociation, ItemRevision>> primaryLinks = 
                            reducedListItems.Where(
                                fileAssoc => fileAssoc.Key.FileLinkType == ItemFileLinkType.Primary);

                        if (primaryLinks.Count() == 1)
						{
							item = new ItemRevisionExplorerObject (primaryLinks.First().Value);
						}
					}

					if (item == null)
					{
                        // The dialog receives the file, all candidate revisions and the filtered
                        // associations; only an OK result yields a revision, so cancelling returns
                        // null.
                        using (ItemFileLinksForm frm = new ItemFileLinksForm(file, items, reducedListItems.Keys.ToList()))
						{
							if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
							{
								item = new ItemRevisionExplorerObject (frm.SelectedItem);
							}
						}
					}
				}
			}
			return item;
		}
	}
}
