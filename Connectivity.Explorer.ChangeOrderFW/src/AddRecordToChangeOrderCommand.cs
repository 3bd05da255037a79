/*
 * Adds the selected files and items to a change order the user picks in a search dialog. OnExecute
 * opens AdvancedSearchForm for one change order and lets COAssociatedRecordUtils split the current
 * selection into restricted and valid records. It shows any restrictions and drops duplicate
 * masters from the valid records. If anything remains, it calls EditChangeOrder, writes the new
 * file and item master ids through UpdateChangeOrder, and refreshes those records in the context.
 * A failure after EditChangeOrder calls UndoEditChangeOrder, and one service error code gets a
 * formatted message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Internal;
using Connectivity.Common.Utils;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Item;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Document;
using Connectivity.Services.Item;
using Connectivity.Application.VaultBase;

namespace Connectivity.Explorer.ChangeOrderFW
{
    [AssociatedObjectType(Type = typeof(FileExplorerObject))]
    [AssociatedObjectType(Type = typeof(FileVersionExplorerObject))]
    [AssociatedObjectType(Type = typeof(ItemRevisionExplorerObject))]
    [AssociatedObjectType(Type = typeof(ItemUIObject))]
    [AssociatedObjectType(Type = typeof(CustomEntityExplorerObject), AppliesToPreviewViewOnly = true)]
    public class AddRecordToChangeOrderCommand : ExplorerCommand
    {
        /// <summary>
        /// The change order picked in the search dialog, replaced by the results of EditChangeOrder
        /// and UpdateChangeOrder. The catch block reads it for the undo call and the error text.
        /// </summary>
        private ChangeOrder m_changeOrder;
        private ChangeOrderMgr m_CODataMgr;
        private string m_originalCOnumber = string.Empty;

        public AddRecordToChangeOrderCommand()
            : base()
        {
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            // Set only after EditChangeOrder returns, so a failure inside EditChangeOrder itself
            // leads to no undo.
            bool modifiedCO = false;
            try
            {
                this.m_CODataMgr = this.GetCODataMgr();
                if (this.m_CODataMgr == null)
                {
                    throw new Exception();
                }

                AdvancedSearchForm searchForm = new AdvancedSearchForm(true, false);
                {
                    // One result only, since just the first selected object is read afterwards.
                    searchForm.MultiSelect = false;
                    searchForm.SetInitialSearchProvider(ExplorerApp.PropertyManager.GetProviderCache(typeof(ChangeOrderExplorerObject)));
                    // Double-clicking a result closes the dialog with OK, the same as pressing OK.
                    searchForm.SearchResultDblClicked +=
                        new AdvancedSearchForm.SearchResultDblClickHandler(this.OnSearchResultDoubleClicked);

                    if (searchForm.ShowDialog() == DialogResult.OK)
                    {
                        using (CurrentCursorChanger c = new CurrentCursorChanger(Cursors.WaitCursor))
                        {
                            // The find window offers OK only for a picked object; a non change
                            // order object throws here.
                            m_changeOrder = (searchForm.SelectionSet.Objects[0] as ChangeOrderExplorerObject).ChangeOrder;

                            if (m_changeOrder != null)
                            {
                                //show form with restrictions
                                ExplorerSelectionSet selected = context.CurrentSelectionSet;
                                // Splits the explorer selection into records that may be added and
                                // restriction/reason pairs for those that may not.
                                RecordSelectionInfomation selectionInfo = COAssociatedRecordUtils.GetRecordSelectionInfo(m_changeOrder, selected);

                                // The restrictions dialog only informs; after it closes, the valid
                                // records are still added.
                                if (selectionInfo.RestrictionReasonPairs.Count() != 0)
                                {
                                    var myDialog = new RestrictionsDialog(new ArrayList(selectionInfo.RestrictionReasonPairs.ToArray()));
                                    myDialog.ItemsDisplay = true;
                                    myDialog.ShowDetails = true;
                                    myDialog.SetMessagesExplicit(Resource.AddToCORestrictionTitle, Resource.COForRecordRestrictionInfo, string.Empty, string.Empty);
                                    myDialog.ShowDialog();
                                }

                                // Keeps the first version met for each file master. For example,
                                // versions with MasterId 7, 7 and 9 give two entries, so the file
                                // with master 7 is added once.
                                HashSet<long> envelopeIds = new HashSet<long>();
                                List<FileVersion> fileVersions = new List<FileVersion>();
                                foreach (FileVersion version in selectionInfo.ValidFileVersions)
                                {
                                    if (!envelopeIds.Contains(version.MasterId))
                                    {
                                        envelopeIds.Add(version.MasterId);
                                        fileVersions.Add(version);
                                    }
                                }
                                // for items
                                HashSet<long> envelopeIDs = new HashSet<long>();
                                // envelopeIDs differs from envelopeIds only by letter case and
                                // holds item master ids. For each master, the IterationID of the
                                // first revision met is kept for the context refresh.
                                List<long> itemIterationIds = new List<long>();
                                foreach (ItemRevision revision in selectionInfo.ValidItemRevisions)
                                {
                                    if (!envelopeIDs.Contains(revision.MasterId))
                                    {
                                        envelopeIDs.Add(revision.MasterId);
                                        itemIterationIds.Add(revision.IterationID);
                                    }
                                }

                                // Only show form if items are added
                                if (envelopeIds.Count > 0 || envelopeIDs.Count > 0)
                                {
                                    // Runs only when at least one file or item survived; with
                                    // nothing to add, the change order is left untouched.
                                    m_changeOrder = this.m_CODataMgr.EditChangeOrder(m_changeOrder.Id);
                                    modifiedCO = true;
                                    // Item master ids go in the sixth list and file master ids in
                                    // the tenth, and the other id and property lists are empty.
                                    // The board's NewAddServerState and a copy of its queued
                                    // e-mails are passed. The routing id is -1 when the change
                                    // order has no Routing.
                                    m_changeOrder = this.m_CODataMgr.UpdateChangeOrder(m_changeOrder.Id,
                                                                                        m_changeOrder.Number,
                                                                                        m_changeOrder.Title,
                                                                                        m_changeOrder.Description,
                                                                                        m_changeOrder.ApprovalDeadline,
                                                                                        new List<long>(envelopeIDs),
                                                                                        new List<long>(), // Reviewers deleted
                                                                                        new List<long>(), // Reviewers rejected
                                                                                        new List<long>(), // Reviewers updated
                                                                                        new List<long>(envelopeIds),
                                                                                        new List<long>(), //Removed won't exist int the context of adding
                                                                                        new List<PropertyItem>(),
                                                                                        new List<long>(), //No new watched items... Everything will be updated in the edit change order
                                                                                        new List<AssociationPropertyItem>(),
                                                                                        new List<long>(), // removed watched items... Events we are in edit are we need to reset the restrictions...
                                                                                        m_changeOrder.MsgBoard(ConnectionManager.Instance.Connection).NewAddServerState,
                                                                                        new List<MessageEmail>(m_changeOrder.MsgBoard(ConnectionManager.Instance.Connection).MessageEmails),
                                                                                        ((m_changeOrder.Routing != null) ? m_changeOrder.Routing.Id : -1),
                                                                                        new List<RoutingRoleMap>(),
                                                                                        new List<RoutingRoleMap>());

                                    // The queued e-mails were copied into the update call, so the
                                    // board's queue is cleared once the update has returned.
                                    m_changeOrder.MsgBoard(ConnectionManager.Instance.Connection).ClearMessageEmails();

                                    // Refreshes the added file versions and item iterations in the
                                    // explorer context.
                                    COAssociatedRecordUtils.UpdateFileInContext(context, fileVersions);
                                    COAssociatedRecordUtils.UpdateItemInContext(context, itemIterationIds);
                                }
                            }
                        } //end of cursor disposed
                    }// end OK from search form

                }

            }
            catch (Exception ex)
            {
                if (modifiedCO)
                {
                    // Any failure of the undo is swallowed, so the original exception is the one
                    // shown.
                    try
                    {
                        this.m_CODataMgr.UndoEditChangeOrder(m_changeOrder.Id);

                    }
                    catch
                    {

                    }
                }
                Autodesk.Connectivity.WebServices.VaultServiceErrorException vaultServiceErrorEx = ex as Autodesk.Connectivity.WebServices.VaultServiceErrorException;
                // For this error code, the parsed message is used as a format string filled with
                // the change order's Name.
                if(vaultServiceErrorEx != null && vaultServiceErrorEx.ErrorCode == 1602)
                {
                    VaultServiceErrorExceptionParser parser = new VaultServiceErrorExceptionParser();
                    string errorMessage = parser.GetMessage(ex);

                    Library.ShowError(string.Format(errorMessage, m_changeOrder.Name));
                }       
                else
                {
                    Library.ShowError(ex);
                }
            }
        }

        /// <summary>
        /// The enable state is decided entirely by COAssociatedRecordUtils.UpdateCommand.
        /// </summary>
        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            COAssociatedRecordUtils.UpdateCommand(context, ref commandState);
        }

        private ChangeOrderMgr GetCODataMgr()
        {
            // Returns the shared ChangeOrderMgr instance.
            return ChangeOrderMgr.Instance;
        }

        /// <summary>
        /// The clicked object is ignored; OnExecute reads the dialog's own selection after it
        /// closes.
        /// </summary>
        void OnSearchResultDoubleClicked(Object sender, IExplorerObject explorerObject)
        {
            ExplorerDialog dlg = sender as ExplorerDialog;
            if (dlg != null)
            {
                dlg.DialogResult = DialogResult.OK;
                dlg.Close();
            }
        }

    }
}
