/*
 * Links Vault files to an item revision from the explorer. The files come from the constructor,
 * de-duplicated by master id, or from a file picker opened in OnExecute. OnExecute gets an
 * editable revision: the one already open in the edit dialog, or a checkout of the selected
 * revision. It then assigns each file and gathers per-file failures into one restrictions dialog.
 * Finally it refreshes along one of three paths, chosen by whether an edit dialog was open and
 * whether m_item reports itself as locked. The fields hold state for one execution only and are
 * reset in the finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Application.VaultBase;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Library;
using Autodesk.DataManagement.Client.Framework.Forms.Controls;
using Autodesk.DataManagement.Client.Framework.Forms.Settings;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// The command is offered for file, file version and item revision explorer objects.
    /// </summary>
    [AssociatedObjectType(Type = typeof(FileExplorerObject))]
    [AssociatedObjectType(Type = typeof(FileVersionExplorerObject))]
    [AssociatedObjectType(Type = typeof(ItemRevisionExplorerObject))]
    public class ItemFileAssociationCommand : ItemRevCommandBase
    {
        /// <summary>
        /// Target revision; OnExecute replaces it with the editable revision before files are
        /// assigned.
        /// </summary>
        private Connectivity.Services.Item.ItemRevision m_item;
        /// <summary>
        /// Files to link; when null or empty, OnExecute prompts the user to pick files.
        /// </summary>
        private List<Connectivity.Services.Document.File> m_files;
        /// <summary>
        /// Set at the start of OnExecute and cleared in its finally block.
        /// </summary>
        private ExplorerCommandContext m_context;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ItemFileAssociationCommand()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="vdfItem">The item revision to link the files to.</param>
        /// <param name="vdfEntities">The entities to link.</param>
        public ItemFileAssociationCommand(ItemRevision vdfItem, List<IEntity> vdfEntities)
            : base()
        {
            // Wraps the framework revision in the services type used by the association calls.
            m_item = new Connectivity.Services.Item.ItemRevision(vdfItem);

            // Save entities.
            if (vdfEntities != null)
            {
                // Keeps one file per master: two iterations of the same file (same master id)
                // yield only the first one seen.
                List<long> uniqueMasterIds = new List<long>();
                // When vdfEntities is null, m_files stays null, and an empty result here also
                // makes OnExecute show the picker.
                m_files = new List<Connectivity.Services.Document.File>();
                foreach (IEntity entity in vdfEntities)
                {
                    // Entities that are not file iterations are skipped.
                    if (entity is FileIteration && !uniqueMasterIds.Contains(entity.EntityMasterId))
                    {
                        uniqueMasterIds.Add(entity.EntityMasterId);
                        m_files.Add(new Connectivity.Services.Document.File((FileIteration)entity));

                    }
                }
            }
        }

        /// <summary>
        ///   Performs the command processing.
        /// </summary>
        /// <param name="context"></param>
        public override void OnExecute(ExplorerCommandContext context)
        {
            // Paired with the marker logged after the file picker closes, to time the selection
            // step.
            PerformanceLoggingUtil.LogPerformanceMessage("ItemFileAssociationCommand_OnExecute_Start");
            try
            {
                m_context = context;

                // Stops before any selection or checkout when editing is not allowed from this
                // context.
                if (!EditAllowedFromCurrentContext(context))
                {
                    return;
                }

                // Get Item Revision from selected item
                if (m_item == null)
                {
                    // Used when the parameterless constructor was called, so the revision comes
                    // from the single selected explorer object.
                    m_item = (context.CurrentSelectionSet.GetSingleSelection() as ItemRevisionExplorerObject).ItemRevision;
                }

                // The edit dialog, if open, is the picker's parent and later receives the
                // refreshed data.
                var editForm = GetForm(context);

                // The picker is shown only when the constructor supplied no files.
                if (m_files == null || m_files.Count == 0)
                {
                    var settings = new SelectVaultEntityWrapper.Settings
                        {
                            Title = Resource.AssocFileAddLink,
                            UseDefaultFilters = true,
                            DisplayRestrictionsFormAction = DuplicateFileUtil.DisplayRestrictionsForm,
                            HelpContext = "ID_ITEM_ADD_LINK.HTM",
                            PersistenceKey = "AssocFileAddLink",
                            Parent = editForm
                        };

                    var selFile = new SelectVaultEntityWrapper();
                    var res = selFile.SelectVaultFiles(settings);
                    
                    PerformanceLoggingUtil.LogPerformanceMessage("SelectVaultEntityWrapper_SelectVaultFiles_Exited");

                    // On cancel m_files stays null or empty, so the guard below skips all
                    // association work.
                    if (!res.Cancelled)
                    {
                        m_files = res.SelectedFiles;
                    }
                }

                if (m_item != null && m_files != null && m_files.Count > 0)
                {
                    // An open edit dialog means the association joins that editing session instead
                    // of checking the revision out here.
                    bool formExists = EditCreateForm.EditModeDialogExists;
                    ItemAssocFilesControl activeControl = null;
                    ItemDataMgr explorerDataModel = null;
                    bool hadPrimaryLink = false;
                    bool checkedOut = false;
                    if (formExists)
                    {
                        //If AssocFileControl is not the active one, switch to it
                        activeControl = context.ActiveControl as ItemAssocFilesControl;
                        explorerDataModel = editForm != null ? editForm.ExplorerDataModel as ItemDataMgr : null;
                        // Without the dialog, its file-association control or its data manager,
                        // there is nothing to update, so it exits quietly.
                        if (editForm == null || activeControl == null || explorerDataModel == null)
                        {
                            return;
                        }
                        // Targets the revision the dialog is editing, which replaces the one taken
                        // from the selection.
                        m_item = explorerDataModel.GetTargetItemRevision(true);
                    }
                    else
                    {
                        explorerDataModel = ItemDataMgr.EditModeInstance;
                        // The shared edit-mode data manager is cleared before a new checkout.
                        explorerDataModel.Clear();

                        // Get an editable version of the selected Item Revision.
                        if (!m_item.Locked)
                        {
                            // checkedOut records that this command created the editable iteration,
                            // so it can be discarded if every file fails.
                            m_item = explorerDataModel.EditItemRevision(m_item, true);
                            checkedOut = true;
                        }

                        // The check out was rejected.
                        if (m_item == null)
                        {
                            // A null result means the checkout was rejected.
                            return;
                        }
                    }
                    
                    foreach (var file in m_files)
                    {
                        // Each file is passed through the latest-version update request before it
                        // is associated.
                        RequestWrapper.UpdateToLatestFileVersionRequestWrapper(file, false);
                    }

                    var fileAssociations =
                        m_item.GetFileAssociations(ConnectionManager.Instance.Connection,
                                                   (Connectivity.Services.Item.FileAssociation.AssociationType)
                                                   FileRel.FileRelTyp.Attachment);
                    // Snapshot taken before any assignment; compared later to detect whether a
                    // primary link appeared.
                    hadPrimaryLink = fileAssociations.Any(fileAssoc => fileAssoc.FileLinkType == Connectivity.Services.Item.ItemFileLinkType.Primary);

                    Connectivity.Services.Item.ItemRevision editedItem = null;

                    // Failed files are gathered so one dialog lists every failure; the description
                    // has a singular and a plural form.
                    var errors = new List<Connectivity.Services.Document.File>();
                    var restrictionsSettings = new ShowRestrictionsSettings(Resource.IDS_ERROR, ShowRestrictionsSettings.IconType.Error);
                    restrictionsSettings.SetDescription(Resource.Error_UnableToAssociateFile, Resource.Error_UnableToAssociateFiles);
                    foreach (var file in m_files)
                    {
                        try
                        {
                            // Each call assigns to m_item. editedItem keeps the result of the last
                            // successful call, and a later failure does not reset it.
                            editedItem = Connectivity.Services.Item.ItemServices.Instance.AssignFileToItem(ConnectionManager.Instance.Connection, m_item, file);
                        }
                        catch (Exception ex)
                        {
                            // A failure is recorded and the loop continues with the remaining
                            // files.
                            errors.Add(file);
                            var errorMsg = DetermineRestrictionReason(ex);
                            var restriction = new Restriction(file.EntityName, errorMsg, false);
                            restrictionsSettings.AddRestriction(restriction);                            
                        }
                    }

                    if (errors.Count > 0)
                    {
                        Autodesk.DataManagement.Client.Framework.Forms.Library.ShowRestrictions(restrictionsSettings);

                        foreach (var error in errors)
                        {
                            // Failed files are dropped so the refresh below only touches files
                            // that were linked.
                            m_files.Remove(error);
                        }

                        //No successful assocs. Revert to original state.
                        if (m_files.Count == 0)
                        {
                            // Example: three files all fail, so m_files becomes empty. The
                            // iteration is deleted only if this command checked it out outside a
                            // dialog.
                            if (!formExists && checkedOut)
                            {
                                explorerDataModel.DeleteItemIteration(m_item, false);
                            }

                            return;
                        }
                    }

                    if (editedItem != null)
                    {
                        bool correspondentNumberChanged = false;
                        // Primary-link detection runs only when the revision had no primary link
                        // before.
                        if (!hadPrimaryLink)
                        {
                            var newFileAssociations = editedItem.GetFileAssociations(ConnectionManager.Instance.Connection,
                                                                                     (Connectivity.Services.Item
                                                                                         .
                                                                                         FileAssociation.
                                                                                         AssociationType)
                                                                                     FileRel.FileRelTyp.Attachment);
                            // True when a primary link now exists, which selects the full
                            // UpdateItemCommand path below.
                            correspondentNumberChanged =
                                newFileAssociations.Any(
                                    fileAssoc => fileAssoc.FileLinkType == Connectivity.Services.Item.ItemFileLinkType.Primary);
                        }

                        // UpdateItemCommand takes a list, so the single edited revision is wrapped
                        // here.
                        List<Connectivity.Services.Item.ItemRevision> itemRevisions = new List<Connectivity.Services.Item.ItemRevision>();
                        itemRevisions.Add(editedItem);
                        // Item has been refreshed during checkout. Update it again and commit so the changes
                        // made during the checkout are not overwritten.
                        if (formExists)
                        {
                            // Pushes the dialog's pending property edits into the editable
                            // revision before they are read back.
                            editForm.ItemPreviewTabControl.GeneralControl.UpdateItemPropertiesForEditableRev();
                            var pager = explorerDataModel.PropertyManager.GetUDPs(editedItem.EntityIterationId);
                            var propertyItems = pager.GetPropertyItemList();
                            if (propertyItems.Count > 0)
                            {
                                long[] ids;
                                long[] ptypeIds;
                                object[] values;
                                // Builds parallel arrays of ids, property types and values from
                                // the property list for the bulk update call.
                                ItemPropertyMgr.GetPropertyArrays(editedItem, propertyItems, out ids, out ptypeIds, out values);
                                List<Connectivity.Services.Item.ItemRevision> ret = 
                                    Connectivity.Services.Item.ItemServices.Instance.UpdateItemProperties(ConnectionManager.Instance.Connection, ids,
                                                                                   ptypeIds, values);
                            }


                            if (correspondentNumberChanged)
                            {
                                // The data manager is cleared before the dialog reloads, when a
                                // primary link appeared.
                                explorerDataModel.Clear();
                            }

                            // Reloads the dialog's general data from the edited revision; the next
                            // line caches that revision in the dialog's data manager.
                            editForm.RefreshGeneralData(editedItem);
                            //Update Cache

                            (editForm.ExplorerDataModel as ItemDataMgr).AddItemRevisionToCache(editedItem, true);

                            if (correspondentNumberChanged)
                            {
                                var updateCommand = new UpdateItemCommand(itemRevisions);
                                updateCommand.Execute();
                                // If the update fails, a new revision's dialog is aborted and
                                // closed, while an existing revision's view is refreshed instead.
                                if (updateCommand.LastException != null)
                                {
                                    if (editedItem.IsNew)
                                    {
                                        editForm.DialogResult = DialogResult.Abort;
                                        editForm.Close();
                                    }
                                    else
                                    {
                                        editForm.RefreshView(false);
                                    }
                                }
                            }
                            else
                            {
                                // Without a primary-link change, only the associations are copied
                                // to the dialog's target revision, and the control is marked dirty
                                // so the change is saved with the dialog.
                                var targetItem = explorerDataModel.GetTargetItemRevision(true);
                                targetItem.FileAssociations = editedItem.FileAssociations;
                                activeControl.Populate();
                                activeControl.IsDirty = true;
                            }
                        }
                        else if (!m_item.Locked)
                        {
                            // Outside a dialog with an unlocked revision, a new primary link runs
                            // the item update directly.
                            if (correspondentNumberChanged)
                            {
                                var updateItemCommand = new UpdateItemCommand(itemRevisions);
                                updateItemCommand.Execute();
                            }
                            else
                            {
                                // Otherwise the edited revision is registered as editable and
                                // opened in the edit dialog, with its BOM tab marked dirty.
                                explorerDataModel.AddItemToEditableItemRevs(editedItem);

                                EditItemCommand editCommand = new EditItemCommand(new ItemRevisionExplorerObject(editedItem));
                                editCommand.Execute();
                                var eForm = EditCreateForm.EditInstance;
                                if (eForm != null)
                                {
                                    eForm.TabControl.BomControl.IsDirty = true;
                                }
                            }
                        }
                        else
                        {
                            //Update files list, which shows the file versions associated to the item, inside the explorer and the + sign.
                            if (editedItem.IterationID != editedItem.TipCommittedIterationId)
                            {
                                // Commits only when the edited iteration is not already the tip
                                // committed iteration.
                                List<Connectivity.Services.Item.ItemRevision> resultItems = new List<Connectivity.Services.Item.ItemRevision>();
                                resultItems.Add(editedItem);
                                Connectivity.Services.Item.ItemServices.Instance.UpdateAndCommitItems(ConnectionManager.Instance.Connection, resultItems);
                            }

                            if (context != null)
                            {
                                // Tells the explorer the item changed so its file list and expand
                                // sign refresh.
                                context.ChangeList.OnUpdate(new ItemRevisionExplorerObject(editedItem), true);

                                //Refresh file versions under the file
                                var fileVersions =  
                                    Connectivity.Services.Document.DocServices.Instance.GetLatestFilesByMasterIds(ConnectionManager.Instance.Connection, m_files.Select(file => file.MasterId).ToArray());

                                // Clears cached properties of the latest file versions so the
                                // explorer rereads them.
                                Connectivity.Request.Foundation.Requests.ClearPropertyCache clearRequest = 
                                    new Connectivity.Request.Foundation.Requests.ClearPropertyCache(
                                    Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection, fileVersions, Connectivity.Request.Foundation.Shared.PropertyUtils.EClearType.All);
                                Connectivity.Common.RequestRuntimeManager.Instance.RequestExecutor.Execute(clearRequest);

                                // Lazily built; enumerated once by the loop below to notify the
                                // explorer of each file.
                                var fileExplorerObjects = 
                                    fileVersions.Select(fileVer => new FileExplorerObject(fileVer));

                                foreach (var fileExplorerObject in fileExplorerObjects)
                                {
                                    context.ChangeList.OnUpdate(fileExplorerObject, true);
                                }
                            }

                            // Shows the updated item after the changes are committed.
                            OpenItemCommand openCommand = new OpenItemCommand(new ItemRevisionExplorerObject(editedItem));
                            openCommand.Execute();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any unexpected exception, including one from a refresh step, is handed to the
                // shared item error handler.
                ItemRestrictionUtility.HandleException(e, 19);
            }
            finally
            {
                // Clearing the fields makes the next execution start fresh, so a reused instance
                // prompts for files again.
                m_context = null;
                m_item = null;
                m_files = null;
            }
        }

        /// <summary>
        /// Returns the reason from the first parsed restriction, or the exception's message when it
        /// has no restrictions.
        /// </summary>
        private static string DetermineRestrictionReason(Exception ex)
        {
            var restrictions = Autodesk.DataManagement.Client.Framework.Library.ExceptionParser.GetRestrictions(ex);
            if (restrictions.Any())
            {
                string restriction;
                string reason;
                ItemRestrictionUtility.GenerateRestrictionAndReason(restrictions.First(), out restriction, out reason);
                return reason;
            }

            return ExceptionParser.GetMessage(ex);
        }

        /// <summary>
        /// Update the context menu. 
        /// </summary>
        /// <param name="context"></param>
        /// <param name="commandState"></param>
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            // Hidden entirely when items are disabled.
            if (!ItemCOUIEnablementCache.Instance.ItemEnabled)
            {
                commandState.Visible = false;
                return;
            }

            commandState.Visible = true;
            commandState.Enabled = true;

            // Visible but disabled outside edit or create mode.
            if (!IsEditCreateMode(context))
            {
                commandState.Enabled = false;
                return;
            }
        }
    }
}
