/*
 * Adds vault files as attachments to the item revision being edited in the item edit dialog.
 * OnExecute first checks that editing is allowed and the edit dialog is open. It then lets the
 * user pick files, moves each pick to its latest version, skips files whose master is already
 * attached, and adds the rest as attachment associations. When at least one is added, the item
 * data manager saves the associations, and the returned revision refreshes the form, the cache and
 * the attachments control. Failures for single files are gathered and shown together in one
 * restrictions dialog.
 */
namespace Connectivity.Explorer.Item
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using Connectivity.Explorer.Framework;
	using Autodesk.DataManagement.Client.Framework.Currency;
	using Connectivity.Explorer.Document;
    using Connectivity.Services.Item;
    using Connectivity.Services.Document;
    using Connectivity.Application.VaultBase;
    using Autodesk.DataManagement.Client.Framework.Forms.Settings;

	/// <summary>
	/// The command is offered for files, file versions and item revisions in the explorer.
	/// </summary>
	[AssociatedObjectType(Type = typeof(FileExplorerObject))]
	[AssociatedObjectType(Type = typeof(FileVersionExplorerObject))]
	[AssociatedObjectType(Type = typeof(ItemRevisionExplorerObject))]
	public class AddFileAttachmentCommand : ItemRevCommandBase
	{
		public AddFileAttachmentCommand() 
		{ 
		}

		public override void OnExecute(ExplorerCommandContext context)
		{
			PerformanceLoggingUtil.LogPerformanceMessage("AddFileAttachmentCommand_OnExecute_Start");

			try
			{
				// Returns quietly unless edits are allowed from this context and an edit dialog
				// exists.
				if (!EditAllowedFromCurrentContext(context) || !EditCreateForm.EditModeDialogExists)
					return;
                
				EditCreateForm form = GetForm(context);
				ItemAssocFilesControl control = context.ActiveControl as ItemAssocFilesControl;
				// The data model is read only when a form was found; a model of another type
				// yields null, which ends the command below.
				ItemDataMgr itemDataMgr = (form != null) ? form.ExplorerDataModel as ItemDataMgr : null;

				if (form == null || control == null || itemDataMgr == null)
					return;

                // The target revision is resolved before the picker opens; if it is null the
                // picker still shows, but nothing is added.
                ItemRevision itemRevision = itemDataMgr.GetTargetItemRevision(true);

				SelectVaultEntityWrapper.Settings settings = new SelectVaultEntityWrapper.Settings();
				settings.Title = Resource.AssocFileAddAttachment;
				settings.UseDefaultFilters = true;
				settings.DisplayRestrictionsFormAction = DuplicateFileUtil.DisplayRestrictionsForm;
				settings.HelpContext = "ID_ITEM_ADD_ATTACHMENT.HTM";
				settings.PersistenceKey = "AssocFileAddLink";
                settings.Parent = form;

				SelectVaultEntityWrapper selectFile = new SelectVaultEntityWrapper();
				SelectVaultEntityWrapper.Results results = selectFile.SelectVaultFiles(settings);

				PerformanceLoggingUtil.LogPerformanceMessage("SelectVaultEntityWrapper_SelectVaultFiles_Exited");

				// Stays null when the picker is cancelled, so the whole add block below is
				// skipped.
				List<Connectivity.Services.Document.File> filesToAdd = null;

				if (!results.Cancelled)
				{
					filesToAdd = results.SelectedFiles;
				}

				if (itemRevision != null && filesToAdd != null && filesToAdd.Count > 0)
				{
                    foreach (Connectivity.Services.Document.File file in filesToAdd)
                    {
                        // Each picked file is moved to its latest version before its version id,
                        // name and number are read for the new association.
                        Connectivity.Explorer.Document.RequestWrapper.UpdateToLatestFileVersionRequestWrapper(file, false);
                    }

                    // Existing attachments only hold file iteration ids, so they are turned into
                    // file versions to get master ids that can be compared with the picked files.
                    List<FileAssociation> existingAssociations = itemRevision.GetFileAssociations(ConnectionManager.Instance.Connection, FileAssociation.AssociationType.Attachment);
                    List<long> fileIterationIds = new List<long>(existingAssociations.Count);
                    foreach (FileAssociation fileAssoc in existingAssociations)
                    {
                        fileIterationIds.Add(fileAssoc.FileIterationID);
                    }

                    List<Connectivity.Services.Document.FileVersion> existingFileVersions = new List<Connectivity.Services.Document.FileVersion>();
                    // With nothing attached, the lookup is skipped and the list stays empty, so
                    // every picked file passes the duplicate test.
                    if (fileIterationIds.Count > 0)
                    {
                        existingFileVersions = Connectivity.Services.Item.FileAssociationManager.Instance.GetFileVersionsByIDs(ConnectionManager.Instance.Connection, fileIterationIds);
                    }

                    bool anyFilesAdded = false;
                    List<Connectivity.Services.Document.File> failedToAddFiles = new List<Connectivity.Services.Document.File>();

                    ShowRestrictionsSettings settingsRestrictions = new ShowRestrictionsSettings(Resource.IDS_ERROR, ShowRestrictionsSettings.IconType.ERROR);
                    settingsRestrictions.SetDescription(Resource.Error_UnableToAssociateFile, Resource.Error_UnableToAssociateFiles);

					foreach (Connectivity.Services.Document.File newFile in filesToAdd)
					{
						try
						{
                            // Duplicates are judged by master id, not version. For example, if
                            // master 42 is already attached at version 3, picking version 5 of it
                            // adds nothing and reports nothing.
                            if (!existingFileVersions.Any(existingFile => existingFile.MasterId == newFile.MasterId))
						    {
						        FileAssociation newFileToAdd = new FileAssociation(ConnectionManager.Instance.Connection, newFile.FileVersion.VersionId, newFile.FileVersion.Name, newFile.FileVersion.VersionNumber,
						                                                           FileAssociation.AssociationType.Attachment, false, ItemFileLinkType.Attachment, newFile.Cloaked);
						        itemRevision.FileAssociations.Add(newFileToAdd);
						        anyFilesAdded = true;
						    }
						}
						catch (Exception ex)
						{
							// A failure on one file does not stop the others; its name and
							// exception message go into the restrictions dialog.
							failedToAddFiles.Add(newFile);
							Restriction restriction = new Restriction(newFile.EntityName, ex.Message, false);
							settingsRestrictions.AddRestriction(restriction);
						}
					}

					ItemRevision updatedItemRevision = null;
					if (anyFilesAdded)
					{
						// Saves only when something was added. If every pick was a duplicate or
						// failed, updatedItemRevision stays null and nothing is refreshed.
						updatedItemRevision = itemDataMgr.UpdateFileAssociations(itemRevision, false, true);
					}


					if (failedToAddFiles.Count > 0)
					{
						//There was one or more files that we failed to add because of an exception.
						//So show the restrictions form with the exception messages.
						Autodesk.DataManagement.Client.Framework.Forms.Library.ShowRestrictions(settingsRestrictions);
					}

					//We should only update the form and related controls if some files were successfully added.
					if (updatedItemRevision != null)
					{
						//Update the form
						form.RefreshGeneralData(updatedItemRevision);

                        // The saved revision replaces the cached one so later reads see the new
                        // attachments.
                        itemDataMgr.AddItemRevisionToCache(updatedItemRevision, true);

						//Refresh the attachment control so the added files will show up
						control.Populate();
						// Marks the control as changed after it is repopulated with the saved
						// data.
						control.IsDirty = true;
					}
				}
			}
			catch (Exception ex)
			{
                // Any other failure in the command is passed to the shared item exception handler
                // with a fixed code.
                ItemRestrictionUtility.HandleException(ex, 19L);
			}
		}

		public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
		{
            // The command is hidden entirely while item features are turned off.
            if (!ItemCOUIEnablementCache.Instance.ItemEnabled)
            {
                commandState.Visible = false;
                return; 
            }

            commandState.Visible = true;

            // The command is visible and enabled by default, and disabled only outside edit/create
            // mode.
            commandState.Enabled = true;

            if (!IsEditCreateMode(context))
            {
                commandState.Enabled = false;
                return;
            }
		}
	}
}
