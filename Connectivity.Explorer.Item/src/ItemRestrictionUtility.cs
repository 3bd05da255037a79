/*
 * Turns failed item operations into dialogs for the user. Exceptions are parsed into restriction
 * records, and each record becomes a text pair of label and reason. Pairs that share a label are
 * merged, and a RestrictionsDialog lists them under texts chosen by an operation code.
 * HandleException sends one exception to the client error form, the generic error box or such a
 * dialog. The two batch handlers do the same for a dictionary of per-object failures and pick
 * singular or plural texts by how many objects failed. CheckItemRestriction builds a restriction
 * record for a revision held by a change order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using APICore = Autodesk.DataManagement.Client.Framework;

using Connectivity.Explorer.Framework;
using RestrictionReasonPair = Connectivity.Explorer.Framework.RestrictionsDialog.RestrictionReasonPair;
using Connectivity.Explorer.Document;
using Connectivity.Application.VaultBase;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// Every member is static. An instance carries no state, so each method is called on the class
    /// itself.
    /// </summary>
    public class ItemRestrictionUtility
    {
        public ItemRestrictionUtility()
        {
            //nothing to do
        }

        /// <summary> Operation codes of failures with no item operation of their own: the general texts. </summary>
        public enum RestrictionLevel : long
        {
            /// <summary>
            /// ERROR and ERROR_EXIT both carry the editing-exception code, so they are equal
            /// values. Passed as an opCode, they select the same dialog texts in
            /// SetMessagesByOperation.
            /// </summary>
            ERROR = (long)ItemRestriction.EditingRestrictionReason.Exception,
            ERROR_EXIT = (long)ItemRestriction.EditingRestrictionReason.Exception,
        }

        /// <summary> Operation codes of the edit dialog's save commands. </summary>
        public enum ItemCommandEnum : long
        {
            /// <summary>
            /// Save reuses the EditItem operation code, so a save failure handed to
            /// HandleException(ex, opCode) gets the edit-item restriction title and texts.
            /// </summary>
            Save = (long)ProductOperations.EditItem,
            /// <summary>
            /// SaveAs carries the editing-exception code, the same value that the one-argument
            /// HandleException passes.
            /// </summary>
            SaveAs = (long)ItemRestriction.EditingRestrictionReason.Exception,
        }

        /// <summary> Operation codes of the change-number dialog's failures. </summary>
        public enum ApplicationExceptionCode : long
        {
            /// <summary>
            /// The value is the ChangeItemNumber operation, so failures reported with it get the
            /// change-number restriction title and info.
            /// </summary>
            ItemNumberDoesNotExistOrHasBeenUsed = (long)ProductOperations.ChangeItemNumber,
        }

        /// <summary>
        /// Each dictionary entry is one object whose operation failed. An entry whose exception
        /// parses into restrictions adds the merged pairs for that exception. Any other entry adds
        /// one pair made of its prefixed name and the exception itself. Merging runs per entry, so
        /// identical labels from two different objects stay as separate rows.
        /// </summary>
        public static void HandleItemUIObjectToMultiSelectionOperationFailuresException(
            ItemUIObjectToMultiSelectionOperationFailuresException ex,
            string titleSingular,
            string infoSingular,
            string titleMultiple,
            string infoMultiple,
            string questionText = null,
            string listText = null)
        {
            // Collects RestrictionReasonPair rows from all failed objects, in dictionary
            // enumeration order, before the dialog is built.
            ArrayList al = new ArrayList();
            foreach (KeyValuePair<ItemUIObject, Exception> kvp in ex.ExceptionsDictionary)
            {
                // ExceptionParser returns the restriction records carried by the exception. A null
                // or empty result means it holds none, and the entry falls back to a single
                // raw-exception row.
                IList<ExceptionRestriction> itemExceptions = APICore.Library.ExceptionParser.GetRestrictions(kvp.Value);/* in item UI for example: delete failed, update failed, promote failed*/

                if (itemExceptions != null && itemExceptions.Count != 0)
                {
                    ArrayList restrReasonPairs = GetRestrictionReasonPairs(itemExceptions);
                    foreach (RestrictionReasonPair p in restrReasonPairs)
                    {
                        al.Add(p);
                    }
                    // Skips the fallback row, so an object whose restrictions were listed is not
                    // also shown as a raw exception.
                    continue;
                }

                // Resource.MultiObjectOperationNamePrefix serves as a format string with the
                // object's name as argument {0}; the exception object itself becomes the reason.
                al.Add(new RestrictionReasonPair(string.Format(Resource.MultiObjectOperationNamePrefix, kvp.Key.Name), kvp.Value));
            }

            using (RestrictionsDialog resDlg = new RestrictionsDialog(al))
            {
                string title = titleSingular;
                string info = infoSingular;
                
                // The singular or plural wording depends on how many objects failed, not on how
                // many rows were produced. Three failed objects pick the plural texts even if only
                // one of them yields restrictions, and one object with five restrictions keeps the
                // singular texts.
                if (ex.ExceptionsDictionary.Count > 1)
                {
                    title = titleMultiple;
                    info = infoMultiple;
                }

                // questionText and listText default to null and are passed through as given.
                resDlg.SetMessagesExplicit(title, info, questionText, listText);
                resDlg.ShowDetails = true;
                // The dialog is modal, so the method returns only after the user closes it, and
                // the using block then disposes it.
                resDlg.ShowDialog();
            }
        }

        /// <summary>
        /// Shows every failed revision of a commit in one restriction dialog. Returns the committed
        /// root explorer object stored in the exception's Properties, or null when that entry is
        /// missing or is not an ItemRevisionExplorerObject.
        /// </summary>
        public static ItemRevisionExplorerObject HandleItemRevisionToCommitFailuresException(ItemRevisionToCommitFailuresException dEx)
        {
            ItemRevisionExplorerObject rootExObj = null;

            object rootObj = null;
            // The root object is read before the dialog is built, so it is ready to return once
            // the dialog closes.
            if (dEx.Properties.TryGetValue("CommittedRootItemRevExpObj", out rootObj))
            {
                rootExObj = rootObj as ItemRevisionExplorerObject;
            }

            ArrayList al = new ArrayList();
            // Keys are service-level ItemRevision objects; a key's Name becomes the fallback row
            // label.
            foreach (KeyValuePair<Connectivity.Services.Item.ItemRevision, Exception> kvp in dEx.ExceptionsDictionary)
            {
                IList<ExceptionRestriction> docExceptions = APICore.Library.ExceptionParser.GetRestrictions(kvp.Value);
                if (docExceptions != null && docExceptions.Count != 0)
                {
                    ArrayList restrReasonPairs = GetRestrictionReasonPairs(docExceptions);
                    foreach (RestrictionReasonPair p in restrReasonPairs)
                    {
                        al.Add(p);
                    }
                    continue;
                }

                // Unlike the multi-selection handler, the fallback row uses the bare revision name
                // without the prefix format.
                al.Add(new RestrictionReasonPair(kvp.Key.Name, kvp.Value));
            }

            using (RestrictionsDialog resDlg = new RestrictionsDialog(al))
            {
                string title = Resource.CommitFailureDialogTitleSingular;
                string info = Resource.CommitFailureSingleInfoText;
                // As in the multi-selection handler, more than one failed revision switches to the
                // plural title and info. The second info line and the list header are fixed commit
                // texts either way.
                if (dEx.ExceptionsDictionary.Count > 1)
                {
                    title = Resource.CommitFailureDialogTitlePlural;
                    info = Resource.CommitFailureMultipleInfoText;
                }
                resDlg.SetMessagesExplicit(title, info, Resource.CommitFailureInfo2Text, Resource.CommitFailureListHeaderText);
                resDlg.ShowDetails = true;
                resDlg.ShowDialog();

                // The return sits inside the using block, so the dialog is disposed after the
                // modal call ends and before the caller receives the root object.
                return rootExObj;
            }
        }

        /// <summary>
        /// Sends an exception to one of three displays: the client error form, the generic error
        /// box, or a restriction dialog titled for opCode.
        /// </summary>
        /// <summary> HandleException for a failure of no particular operation: the general texts. </summary>
        public static void HandleException(Exception ex)
        {
            // The editing-exception code is later cast to ProductOperations in
            // SetMessagesByOperation to choose the dialog texts.
            HandleException(ex, (long)ItemRestriction.EditingRestrictionReason.Exception);
        }

        /// <summary>
        /// The exception is parsed before the type check. An ItemClientException still goes to
        /// ShowErrorForm whatever the parse found, so its restriction records are not listed.
        /// </summary>
        public static void HandleException(Exception ex, long opCode)
        {
            IList<ExceptionRestriction> restrictions = APICore.Library.ExceptionParser.GetRestrictions(ex);

            if (ex is ItemClientException)
            {
                ShowErrorForm((ItemClientException)ex, opCode);
                return;
            }

            // A null or empty restriction list falls back to the generic error box.
            if (restrictions == null || restrictions.Count == 0)
            {
                // The generic box is used whenever the exception carries no restriction records;
                // null is passed as the second argument.
                APICore.Forms.Library.ShowError(ex, null);
                return;
            }

            // Both flags are true, so rows are displayed and details start expanded. The checks
            // above leave a non-empty list, so GenerateRestrictionForm returns a dialog here
            // rather than null.
            RestrictionsDialog resForm = GenerateRestrictionForm(restrictions, opCode, true, true);
            resForm.ShowDialog();
        }

        /// <summary>
        /// Maps the two known client codes to reason text. Any other code yields String.Empty, so
        /// an empty result means the code is not one of the mapped two.
        /// </summary>
        public static string GetItemClientExceptionMessage(ItemClientException ex)
        {
            switch (ex.Code)
            {
                case ItemClientException.ClientRestrictionCode.GENERIC_CLIENT_ERROR:
                    return Resource.IDS_PR_UNKNOWN_REASON;
                case ItemClientException.ClientRestrictionCode.FILE_CLOAKED_ERROR:
                    return Resource.IDS_FILE_CLOAKED_DIALOG_REASON;
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Only GENERIC_CLIENT_ERROR and FILE_CLOAKED_ERROR display anything. For any other code no
        /// case matches and no window appears.
        /// </summary>
        public static void ShowErrorForm(ItemClientException ex, long opCode)
        {
            switch (ex.Code)
            {
                case ItemClientException.ClientRestrictionCode.GENERIC_CLIENT_ERROR:
                    {
                        // The generic client error borrows the promote-restrictions title and is
                        // shown as a message with a single OK button. The cloaked-file case below
                        // uses the error box instead.
                        string title = Resource.IDS_PROMOTE_RESTRICTIONS_DIALOG_TITLE;
                        string message = Resource.IDS_PR_UNKNOWN_REASON;
                        APICore.Forms.Library.ShowMessage(message, title, Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.OK);
                    }
                    break;
                case ItemClientException.ClientRestrictionCode.FILE_CLOAKED_ERROR:
                    {
                        string title = Resource.IDS_FILE_CLOAKED_DIALOG_TITLE;
                        string message = Resource.IDS_FILE_CLOAKED_DIALOG_REASON;
                        APICore.Forms.Library.ShowError(message, title);
                    }
                    break;
            }
        }

        #region Base function
        /// <summary>
        /// Builds a restriction dialog but does not show it. Null is returned for a null or empty
        /// list, so a caller that may pass an empty list checks the result before calling
        /// ShowDialog.
        /// </summary>
        public static RestrictionsDialog GenerateRestrictionForm(IList<ExceptionRestriction> restrictions, long opCode, bool forceDisplay, bool showDetailsOnLoad)
        {
            //restricted list is empty
            if (restrictions == null)
                return null;
            if (restrictions.Count == 0)
                return null;

            ArrayList restrReasonPairs = ItemRestrictionUtility.GetRestrictionReasonPairs(restrictions);
            RestrictionsDialog resForm = new RestrictionsDialog(restrReasonPairs);
            resForm.ItemsDisplay = forceDisplay;
            resForm.ShowDetails = showDetailsOnLoad;
            // Texts are applied after the rows and flags. When opCode is the delete operation,
            // this call may also set HasOverride.
            SetMessagesByOperation(resForm, opCode);

            return resForm;
        }

        /// <summary>
        /// Translates each restriction into a label and reason through
        /// GenerateRestrictionAndReason, then merges entries that share a label, so one row lists
        /// all the distinct reasons for that label. A null list gives an empty ArrayList, not null.
        /// </summary>
        public static ArrayList GetRestrictionReasonPairs(IList<ExceptionRestriction> restrictions)
        {
            ArrayList al = new ArrayList();

            if (restrictions == null)
                return al;

            // The reasons may share the restriction name... build a dictionary to consolidate them
            Dictionary<string, string> restFinalMessage = new Dictionary<string, string>();

            // Called once per call, before any restriction is translated.
            ItemUI.RefreshLifecycleCache();
            foreach (ExceptionRestriction re in restrictions)
            {
                bool alreadyIn = false;
                string recordValue, recordKey;
                ItemRestrictionUtility.GenerateRestrictionAndReason(re, out recordKey, out recordValue);
                // Example with labels and reasons: ("Item A", R1) stores "Item A" -> R1. A second
                // ("Item A", R1) splits the stored text into the single segment R1, finds a match
                // and keeps the text unchanged. A later ("Item A", R2) finds no match and stores
                // R1, a blank line, then R2.
                if (restFinalMessage.ContainsKey(recordKey))
                {
                    string value = restFinalMessage[recordKey];
                    // The old entry is removed first because Dictionary.Add throws on a key that
                    // already exists; the merged text is re-added below.
                    restFinalMessage.Remove(recordKey);
                    string[] reasons = value.Split('\n');
                    foreach (string reason in reasons)
                    {
                        // Each '\n'-separated segment of the stored text is compared
                        // case-sensitively with the new reason. The reason counts as already
                        // present when it equals the segment, or the segment followed by '\r'.
                        if (recordValue.Equals(reason) || (recordValue.Equals(reason + '\r')))
                        {
                            alreadyIn = true;
                            break;
                        }
                    }
                    if (alreadyIn)
                    {
	                    recordValue = value;
                    }
                    else
                    {
					    // Distinct reasons are joined by two NewLine sequences, which leaves a
					    // blank line between reasons in the dialog.
					    recordValue = value + System.Environment.NewLine + System.Environment.NewLine + recordValue;
                    }
                }
                // The key is re-added with either the unchanged text or the merged text, so each
                // label appears only once in the dictionary.
                restFinalMessage.Add(recordKey, recordValue);
            }
            IDictionaryEnumerator enumer = restFinalMessage.GetEnumerator();
            while (enumer.MoveNext())
            {
                // Each merged entry becomes one RestrictionReasonPair of label and combined reason
                // text.
                al.Add(new RestrictionReasonPair((String)enumer.Key, (String)enumer.Value));
            }
            return al;
        }

        /// <summary>
        /// Maps a restriction's code to display texts. restrictionRef is the row label, usually a
        /// resource pattern formatted with Params[0], and reasonRef is the explanation.
        /// GetRestrictionReasonPairs keys on the label, so restrictions that produce the same label
        /// merge into one row.
        /// </summary>
        public static void GenerateRestrictionAndReason(ExceptionRestriction res, out string restrictionRef, out string reasonRef)
        {
            string restriction = null;
            string reason = null;

            // RestrictionCode is cast to ProductRestrictionCodes. A value with no case lands in
            // default and gets the unknown-restriction texts instead of throwing.
            switch ((ProductRestrictionCodes)res.RestrictionCode)
            {
                //FILE RESTRICTIONS
                case ProductRestrictionCodes.FileCheckedOut:
                    restriction = Resource.IDS_PR_FILE;
                    // IDS_PR_FILE is a pattern, and Params[0] fills it, so this code needs at
                    // least one parameter.
                    restriction = string.Format(restriction, res.Params[0]);
                    reason = Resource.IDS_PR_CHECKED_OUT;
                    break;
                case ProductRestrictionCodes.FileOldVersion:
                    restriction = Resource.IDS_PR_FILE;
                    restriction = string.Format(restriction, res.Params[0]);
                    reason = Resource.IDS_PR_OLD_VERSION;
                    break;

                //ITEM RESTRICTIONS
                case ProductRestrictionCodes.ItemChildPreventsState:
                    restriction = Resource.IDS_PR_ITEM;
                    restriction = string.Format(restriction, res.Params[0]);
                    reason = Resource.IDS_PR_CHILD_STATE;
                    break;
                case ProductRestrictionCodes.ItemChangeOrderLinkPreventsDeletion:
                    restriction = Resource.IDS_PR_ITEM;
                    restriction = string.Format(restriction, res.Params[0]);
                    reason = Resource.IDS_PR_CO_PREVENTS_DELETE;
                    break;
                case ProductRestrictionCodes.ItemInvalidStateTransition:
                    restriction = Resource.IDS_PR_ITEM;
                    restriction = string.Format(restriction, res.Params[0]);
                    reason = Resource.IDS_PR_INVALID_TRANSITION;
                    break;
                case ProductRestrictionCodes.ItemInvalidUnitOfMeasure:
                    restriction = Resource.IDS_PR_ITEM;
                    restriction = string.Format(restriction, res.Params[0]);
                    reason = Resource.IDS_PR_UNIT_INVALID;
                    break;
                case ProductRestrictionCodes.ItemLinkPreventsDeletion:
                    restriction = Resource.IDS_PR_ITEM;
                    restriction = string.Format(restriction, res.Params[0]);
                    reason = Resource.IDS_PR_LINK_PREVENTS;
                    // This reason pattern takes Params[2], so restrictions with this code need at
                    // least three parameters, although Params[1] is not read.
                    reason = string.Format(reason, res.Params[2]);
                    break;
                case ProductRestrictionCodes.ItemLocked:
                    restriction = Resource.IDS_PR_ITEM;
                    restriction = string.Format(restriction, res.Params[0]);
                    reason = Resource.IDS_PR_ITEM_LOCKED;
                    // As with the link case above, the reason is formatted with Params[2] while
                    // the label uses Params[0].
                    reason = string.Format(reason, res.Params[2]);
                    break;
                case ProductRestrictionCodes.ItemParentPreventsState:
                    restriction = Resource.IDS_PR_ITEM;
                    restriction = string.Format(restriction, res.Params[0]);
                    reason = Resource.IDS_PR_PARENT_STATE;
                    break;
                case ProductRestrictionCodes.ItemPartOfOngoingPromoteOrUpdate:
                    restriction = Resource.IDS_PR_ITEM;
                    restriction = string.Format(restriction, res.Params[0]);
                    reason = Resource.IDS_PR_PROMOTE_OR_UPDATE;
                    reason = string.Format(reason, res.Params[2]);
                    break;
                case ProductRestrictionCodes.ItemPreviouslyReleased:
                    restriction = Resource.IDS_PR_ITEM;
                    restriction = string.Format(restriction, res.Params[0]);
                    reason = Resource.IDS_PR_PREV_RELEASED;
                    break;
                case ProductRestrictionCodes.ItemRevisionFormatAlreadyInUse:
                    // Revision-format restrictions use the fixed format label with no parameter.
                    // All of them in one list therefore merge into a single row that holds each
                    // distinct reason.
                    restriction = Resource.IDS_PR_FORMAT;
                    reason = Resource.IDS_PR_REV_FORMAT_IN_USE;
                    break;
                case ProductRestrictionCodes.ItemRevisionFormatCurrentAndNewTheSame:
                    restriction = Resource.IDS_PR_FORMAT;
                    reason = Resource.IDS_PR_REV_FORMAT_SAME;
                    break;
                case ProductRestrictionCodes.ItemRevisionFormatDoesNotExist:
                    restriction = Resource.IDS_PR_FORMAT;
                    reason = Resource.IDS_PR_REV_FORMAT_NON_EXISTENT;
                    break;
                case ProductRestrictionCodes.ItemControlledByChangeOrder:
                    restriction = Resource.IDS_PR_ITEM;
                    restriction = string.Format(restriction, res.Params[0]);
                    // The reason takes Params[1], while the label takes Params[0].
                    reason = string.Format(Resource.IDS_PR_ITEM_CONTROLLED_BY_CO, res.Params[1]);
                    break;
                case ProductRestrictionCodes.ItemNotControlledByThisChangeOrder:
                    restriction = Resource.IDS_PR_ITEM;
                    restriction = string.Format(restriction, res.Params[0]);
                    reason = string.Format(Resource.IDS_PR_ITEM_NOT_CONTROLLED_BY_THIS_CO);
                    break;
                case ProductRestrictionCodes.ItemNotRestorable:
                    restriction = Resource.IDS_ITEM_RESTORE_ITEM;
                    restriction = string.Format(restriction, res.Params[0]);
                    reason = Resource.IDS_ITEM_NOT_RESTORABLE;
                    break;
                case ProductRestrictionCodes.ItemEquivalencyConflict:
                    restriction = Resource.IDS_ITEM_RESTORE_ITEM;
                    restriction = string.Format(restriction, res.Params[0]);
                    reason = Resource.IDS_ITEM_EQUIVALENCY_CONFLICT;
                    break;

                case ProductRestrictionCodes.ItemDestinationWasSource:
                    // The label is Params[0] itself, with no resource pattern around it.
                    restriction = res.Params[0];
                    reason = Resource.IDS_ITEM_REPLACEMENT_ERROR_INFO;
                    break;

                // ITEM RESTRICTION (OR EDIT / NEW BOM LINK) 
                case ProductRestrictionCodes.ItemBOMLinkCircularReference:
                    // Example: Params ["P-1", ""] gives the label "P-1", and ["P-1", "C-2"] gives
                    // "C-2". A null or empty Params[1] falls back to Params[0].
                    restriction = String.IsNullOrEmpty(res.Params[1]) ? res.Params[0] : res.Params[1];
                    reason = Resource.IDS_ITEMCIRCULARDEPENDENCY_RESTRICTION_INFO;
                    break;

                case ProductRestrictionCodes.DuplicateItemNumber:
                    restriction = Resource.IDS_PR_ITEM;
                    restriction = string.Format(restriction, res.Params[0]);
                    reason = Resource.IDS_EDITITEMNUMBERFORM_ITEMNUMBEREXIST_MESSAGE_INFO;
                    break;

                case ProductRestrictionCodes.AutoFieldNumberUsedUp:
                    restriction = Resource.IDS_PR_ITEM;
                    restriction = string.Format(restriction, res.Params[0]);
                    reason = Resource.IDS_EDITITEMNUMBERFORM_RANGEUSEDUP_MESSAGE_INFO;
                    break;

                case ProductRestrictionCodes.GenerateNumberFailed:
                    restriction = Resource.IDS_PR_ITEM;
                    restriction = string.Format(restriction, res.Params[0]);
                    reason = Resource.IDS_ERROR_NUMBER_GENERATION_FAILED;
                    break;

                case ProductRestrictionCodes.BadNumberingSchemeId:
                    restriction = Resource.IDS_PR_ITEM;
                    restriction = string.Format(restriction, res.Params[0]);
                    reason = Resource.IDS_EDITITEMNUMBERFORM_SCHEMENOTSUPPORT_MESSAGE_INFO;
                    break;

                case ProductRestrictionCodes.NumberingSchemeNotActive:
                    restriction = Resource.IDS_PR_ITEM;
                    restriction = string.Format(restriction, res.Params[0]);
                    reason = Resource.IDS_EDITITEMNUMBERFORM_SCHEMENOTACTIVE_MESSAGE_INFO;
                    break;

                case ProductRestrictionCodes.ItemPromoteOfPhantomOrReference:
                    restriction = Resource.IDS_PR_FILE;
                    restriction = string.Format(restriction, res.Params[0]);
                    reason = Resource.IDS_PR_PROMOTE_PHANTOM_OR_REF;
                    break;
                case ProductRestrictionCodes.ItemRootItemRevisionCantBeInsertedToBom:
                    restriction = Resource.IDS_PR_ITEM;
                    restriction = string.Format(restriction, res.Params[0]);
                    reason = Resource.IDS_ROOTITEMREVISION_NOT_INSERT;
                    break;
                case ProductRestrictionCodes.ItemRootParentCantBeInsertedToBom:
                    restriction = Resource.IDS_PR_ITEM;
                    restriction = string.Format(restriction, res.Params[0]);
                    reason = Resource.IDS_ROOTPARENT_NOT_INSERT;
                    break;
                case ProductRestrictionCodes.ItemRootDirectChildCantBeInsertedToBom:
                    restriction = Resource.IDS_PR_ITEM;
                    restriction = string.Format(restriction, res.Params[0]);
                    reason = Resource.IDS_ROOT_DIRECTCHILD_NOT_INSERT;
                    break;

                case ProductRestrictionCodes.FileLinkedWithItemCantBeDatach:
                    restriction = Resource.IDS_PR_FILE;
                    restriction = string.Format(restriction, res.Params[0]);
                    reason = Resource.IDS_FILEDETACH_ITEMLINK_PREVENTS;
                    break;

                case ProductRestrictionCodes.ItemExistingPropertyCantBeAdded:
                    restriction = Resource.IDS_PR_ITEM;
                    restriction = string.Format(restriction, res.Params[0]);
                    reason = Resource.IDS_ADD_EXISTING_PROPERTY_WARNING_MSG;
                    break;

                case ProductRestrictionCodes.ItemNoStateToRollbackTo:
                    restriction = Resource.IDS_PR_ITEM;
                    restriction = string.Format(restriction, res.Params[0]);
                    reason = Resource.IDS_NO_VALID_STATE_TO_ROLLBACK_TO;
                    break;
                case ProductRestrictionCodes.ItemRollbackTargetStateIsNull:
                // Both rollback codes share one branch and produce the same label and reason.
                case ProductRestrictionCodes.ItemRollbackTargetNotControlled:
                    restriction = string.Format(Resource.IDS_PR_ITEM, res.Params[0]);
                    reason = Resource.IDS_NO_VALID_STATE_TO_ROLLBACK_TO;
                    break;
                case ProductRestrictionCodes.RollbackItemLifeCycleStatesFailedWrongTarget:
                    restriction = string.Format(Resource.IDS_PR_ITEM, res.Params[0]);
                    reason = Resource.IDS_ROLLBACK_FAILED_WRONG_TARGET;
                    break;
                case ProductRestrictionCodes.ItemRollbackCurrentStateIsNull:
                    restriction = string.Format(Resource.IDS_PR_ITEM, res.Params[0]);
                    reason = Resource.IDS_ROLLBACK_CURRENT_STATE_IS_NULL;
                    break;

                case ProductRestrictionCodes.ItemNoRollbackBecauseOfAssociatedCO:
                    restriction = Resource.IDS_PR_ITEM;
                    restriction = string.Format(restriction, res.Params[0]);
                    reason = Resource.IDS_CLOSED_CANCELED_CHANGEORDER_RESTRICTION_INFO;
                    break;
                case ProductRestrictionCodes.ItemNoRollbackBeforeCO:
                    restriction = Resource.IDS_PR_ITEM;
                    restriction = string.Format(restriction, res.Params[0]);
                    reason = Resource.IDS_NO_ROLLBACK_BEFORE_CO;
                    break;
                case ProductRestrictionCodes.FileMissingBom:
                    restriction = Resource.IDS_PR_FILE;
                    restriction = string.Format(restriction, res.Params[0]);
                    reason = Resource.IDS_FILE_MISSING_BOM;
                    break;

                // Absolute circular dependency restrictions, but also in the WarnLifecycleState dialog for traffic lights
                case ProductRestrictionCodes.ItemCircularDependency:
                    restriction = res.Params[0];
                    reason = Resource.IDS_ITEMCIRCULARDEPENDENCY_RESTRICTION_INFO;
                    break;

                case ProductRestrictionCodes.ItemOpenForEditting:
                    restriction = res.Params[0];
                    reason = Resource.IDS_ITEMWASOPEN_RESTRICTION_INFO;
                    break;
                case ProductRestrictionCodes.ItemCantPromoteConfigurationFactory:
                    restriction = Resource.IDS_PR_FILE;
                    restriction = string.Format(restriction, res.Params[0]);
                    reason = Resource.IDS_ITEMCANTPROMOTECONFIGURATIONFACTORY_RESTRICTION_INFO;
                    break;
                case ProductRestrictionCodes.BOMCompareCircularDependency:
                    restriction = Resource.IDS_PR_ITEM;
                    restriction = string.Format(restriction, res.Params[0]);
                    reason = Resource.IDS_BOM_COMPARE_CIRCULAR;
                    // The reason pattern is formatted with Params[1] as {0} and Params[0] as {1},
                    // the reverse of their order in Params.
                    reason = string.Format(reason, res.Params[1], res.Params[0]);
                    break;
                case ProductRestrictionCodes.ItemCantPromoteDesignDocument:
                    restriction = Resource.IDS_BLANK;
                    restriction = string.Format(restriction, res.Params[0]);
                    reason = Resource.IDS_CANT_PROMOTE_DESIGN_DOCUMENT;
                    break;

                case ProductRestrictionCodes.ItemNotEditable:
                    restriction = Resource.IDS_PR_ITEM;
                    restriction = string.Format(restriction, res.Params[0]);
                    reason = Resource.IDS_ITEM_NOT_EDITABLE;
                    break;
                case ProductRestrictionCodes.ItemStandardComponentsMustHaveEquivalenceValue:
                    restriction = Resource.IDS_PR_COMPONENT;
                    // This label is built from Params[2], not Params[0], so the restriction needs
                    // at least three parameters.
                    restriction = string.Format(restriction, res.Params[2]);
                    reason = Resource.IDS_STANDARD_COMPONENT_EQUIVALENCE_VALUE;
                    break;

                case ProductRestrictionCodes.LifecyleControlledByCO:
                    restriction = Resource.IDS_PR_ITEM;
                    restriction = string.Format(restriction, res.Params[0]);
                    reason = Resource.IDS_LIFECYCLE_CO_CONTROLLED;
                    break;
                case ProductRestrictionCodes.ItemWasDeleted:
                    restriction = string.Format(Resource.IDS_PR_ITEM, res.Params[0]);
                    reason = Resource.IDS_REPLACEDITEM_NOTEXISTS;
                    break;
                case ProductRestrictionCodes.ProjectLinkDeleteRestriction:
                // Project and custom-entity link restrictions share one branch, and the reason is
                // formatted with Params[2].
                case ProductRestrictionCodes.CustomEntityLinkDeleteRestriction:
                    restriction = string.Format(Resource.IDS_PR_ITEM, res.Params[0]);
                    reason = string.Format(Resource.deleteItemHasLinkRestriction, res.Params[2]);
                    break;
                case ProductRestrictionCodes.RevisionNumberUsedUp:
                    restriction = string.Format(Resource.IDS_PR_ITEM, res.Params[0]);
                    reason = Resource.IDS_RevisionNumberUsedUp;
                    break;
                case ProductRestrictionCodes.CustomRestriction:
                    // Both texts come straight from the restriction's parameters with no resource
                    // text, so the sender supplies the wording.
                    restriction = res.Params[0];
                    reason = res.Params[1];
                    break;

                //UNKNOWN
                default:
                    // Codes without a case still produce a row. Every such restriction gets the
                    // same label, so GetRestrictionReasonPairs merges them into one row.
                    restriction = Resource.IDS_PR_UNKNOWN_RESTRICTION;
                    reason = Resource.IDS_PR_UNKNOWN_REASON;
                    break;
            }

            restrictionRef = restriction;
            reasonRef = reason;
        }

        /// <summary>
        /// Picks title, first info, second info and list header by casting opCode to
        /// ProductOperations. Codes with no case get the general title and list texts. Every case
        /// sets info2 to an empty string.
        /// </summary>
        private static void SetMessagesByOperation(Connectivity.Explorer.Framework.RestrictionsDialog resForm, long opCode)
        {
            string title = null;
            string info = null;
            string info2 = null;
            string listInfo = null;
            // data1 and data2 are the override text and override question. They stay empty except
            // in the delete case.
            string data1 = string.Empty;
            string data2 = string.Empty;

            switch ((ProductOperations)opCode)
            {
                case ProductOperations.ChangeItemNumber:
                    title = Resource.IDS_CHANGE_NUMBER_RESTRICTION_TITLE;
                    info = Resource.IDS_CHANGE_NUMBER_RESTRICTION_INFO;
                    info2 = string.Empty;
                    listInfo = Resource.IDS_BULK_RESTRICTION_LISTING;
                    break;
                case ProductOperations.ChangeItemRevisionNumber:
                    title = Resource.IDS_CHANGE_REVISION_NUMBER_RESTRICTION_TITLE;
                    info = Resource.IDS_CHANGE_REVISION_NUMBER_RESTRICTION_INFO;
                    info2 = string.Empty;
                    listInfo = Resource.IDS_BULK_RESTRICTION_LISTING;
                    break;
                case ProductOperations.DeleteItem:
                    title = Resource.IDS_DELETE_RESTRICTIONS_DIALOG_TITLE;
                    info = Resource.IDS_DELETE_RESTRICTION_INFO;
                    info2 = string.Empty;
                    listInfo = Resource.IDS_UPDATE_ITEM_LIST;

                    // Override texts and HasOverride are set only for DeleteItem, and only when
                    // this permission check passes. Otherwise the delete dialog has no override.
                    if (RequestWrapper.IsUserAllowed(223L))
                    {
                        data1 = Resource.IDS_DELETE_OVERRIDE_TEXT;
                        data2 = Resource.IDS_DELETE_OVERRIDE_QUESTION;
                        resForm.HasOverride = true;
                    }
                    break;
                case ProductOperations.EditItem:
                    title = Resource.IDS_EDIT_ITEM_RESTRICTION_TITLE;
                    info = Resource.IDS_EDIT_ITEM_RESTRICTION_INFO;
                    info2 = string.Empty;
                    listInfo = Resource.IDS_BULK_RESTRICTION_LISTING;
                    break;
                case ProductOperations.UpdateItem:
                    title = Resource.IDS_UPDATE_RESTRICTIONS_DIALOG_TITLE;
                    info = Resource.IDS_UPDATE_RESTRICTION_INFO;
                    info2 = string.Empty;
                    listInfo = Resource.IDS_UPDATE_ITEM_LIST;
                    break;
                case ProductOperations.PromoteItem:
                    title = Resource.IDS_PROMOTE_RESTRICTIONS_DIALOG_TITLE;
                    info = Resource.IDS_PROMOTE_RESTRICTION_INFO;
                    info2 = string.Empty;
                    listInfo = Resource.IDS_PROMOTE_FILE_LIST;
                    break;
                case ProductOperations.DeletePropertyDefinition:
                    title = Resource.IDS_GLOBALPROPERTYDIALOG_DELETE_RESTRICTION_TITLE;
                    info = Resource.IDS_GLOBALPROPERTYDIALOG_DELETE_RESTRICTION_TEXT;
                    info2 = string.Empty;
                    listInfo = Resource.IDS_GLOBALPROPERTYDIALOG_RESTRICTION_WARNING_TITLE;
                    break;
                case ProductOperations.AddPropertyDefinition:
                    title = Resource.IDS_GLOBALPROPERTYDIALOG_ADD_RESTRICTION_TITLE;
                    info = Resource.IDS_ADD_EXISTING_PROPERTY_WARNING_MSG;
                    info2 = string.Empty;
                    listInfo = Resource.IDS_GLOBALPROPERTYDIALOG_RESTRICTION_WARNING_TITLE;
                    break;
                case ProductOperations.MapPropertyDefinition:
                    title = Resource.IDS_MAPFROMCADDIALOG_RESTRICITON_TITLE;
                    info = Resource.IDS_MAPFROMCADDIALOG_RESTRICITON_TEXT;
                    info2 = string.Empty;
                    listInfo = Resource.IDS_MAPFROMCADDIALOG_RESTRICITON_WARNING_TITLE;
                    break;
                case ProductOperations.UpdateItemType:
                    title = Resource.IDS_MAPTOITEMTYPEDIALOG_RESTRICITON_TITLE;
                    info = Resource.IDS_MAPTOITEMTYPEDIALOG_RESTRICITON_TEXT;
                    info2 = string.Empty;
                    listInfo = Resource.IDS_MAPTOITEMTYPEDIALOG_RESTRICITON_TEXT;
                    break;
                case ProductOperations.ChangeItemLifeCycle:
                    title = Resource.IDS_BULK_RESTRICTION_TITLE;
                    info = Resource.IDS_BULK_RESTRICTION_INFO;
                    info2 = string.Empty;
                    listInfo = Resource.IDS_BULK_RESTRICTION_LISTING;
                    break;
                case ProductOperations.WarnLifeCycle:
                    title = Resource.IDS_BULK_WARNING_TITLE;
                    info = Resource.IDS_BULK_WARNING_INFO;
                    info2 = string.Empty;
                    listInfo = Resource.IDS_BULK_WARNING_LISTING;
                    break;
                case ProductOperations.CreateChangeOrder:
                    title = Resource.IDS_ADD_ITEM_TITLE;
                    info = Resource.IDS_EDIT_CHANGEORDER_RESTRICTION_INFO;
                    info2 = string.Empty;
                    listInfo = Resource.IDS_GENERAL_OP_LIST;
                    break;
                case ProductOperations.InsertBoms:
                    title = Resource.IDS_ADD_ITEM_TITLE;
                    info = Resource.IDS_EDIT_ITEM_RESTRICTION_INFO;
                    info2 = string.Empty;
                    listInfo = Resource.IDS_GENERAL_OP_LIST;
                    break;
                case ProductOperations.RestoreItem:
                    title = Resource.IDS_ITEM_RESTORE_RESTRICTION_CAPTION;
                    info = Resource.IDS_RESTORE_ITEM_RESTRICTION_INFO;
                    info2 = string.Empty;
                    listInfo = Resource.IDS_GENERAL_OP_LIST;
                    break;
                case ProductOperations.DetachFiles:
                    title = Resource.IDS_DETACH_FILE_TITLE;
                    info = Resource.IDS_EDIT_CHANGEORDER_RESTRICTION_INFO;
                    info2 = string.Empty;
                    listInfo = Resource.IDS_GENERAL_OP_LIST;
                    break;
                case ProductOperations.RollbackItem:
                    title = Resource.IDS_ROLLBACK_ITEM_TITLE;
                    info = Resource.IDS_EDIT_CHANGEORDER_RESTRICTION_INFO;
                    info2 = string.Empty;
                    listInfo = Resource.IDS_GENERAL_OP_LIST;
                    break;
                case ProductOperations.AttachItem:
                    title = Resource.IDS_ATTACH_ITEM_RESTRICTION_TITLE;
                    info = Resource.IDS_EDIT_ITEM_RESTRICTION_INFO;
                    info2 = string.Empty;
                    listInfo = Resource.IDS_BULK_RESTRICTION_LISTING;
                    break;
                case ProductOperations.SelectReplacementItem:
                    title = Resource.IDS_SELECT_REPLACEMENTITEM_TITLE;
                    info = Resource.IDS_REPLACE_ITEM_RESTRICTION_INFO;
                    info2 = string.Empty;
                    listInfo = Resource.IDS_GENERAL_OP_LIST;
                    break;
                case ProductOperations.BOMCompare:
                    title = Resource.BOM_COMPARE_RESTRICTION_TITLE;
                    info = Resource.BOM_COMPARE_RESTRICTION_INFO;
                    info2 = string.Empty;
                    listInfo = Resource.IDS_ITEM_OP_LIST;
                    break;
                case ProductOperations.AddOrRemoveProperty:
                    title = Resource.ITEM_ADD_REMOVE_PROP_RESTRICTION__TITLE;
                    info = Resource.ITEM_ADD_REMOVE_PROP_RESTRICTION_INFO;
                    info2 = string.Empty;
                    listInfo = Resource.IDS_BULK_RESTRICTION_LISTING;
                    break;
                default:
                    title = Resource.IDS_GENERAL_OP_TITLE;
                    info = Resource.IDS_EDIT_CHANGEORDER_RESTRICTION_INFO;
                    info2 = string.Empty;
                    listInfo = Resource.IDS_GENERAL_OP_LIST;
                    break;
            }
            // All six texts are applied in one call, including the empty override strings for
            // operations other than delete.
            resForm.SetMessagesExplicitWithOverride(title, info, info2, listInfo, data1, data2);
        }

        #endregion  Base function

        /// <summary>
        /// Check of item revision restrictions
        /// </summary>
        /// <param name="itemRev">ItemRevision object</param>
        public static ExceptionRestriction CheckItemRestriction(Connectivity.Services.Item.ItemRevision itemRev)
        {
            // Returns null when the revision is not controlled by a change order. Otherwise it
            // returns a new restriction with code 2016 whose parameters are the item number, then
            // the change-order number.
            ExceptionRestriction rest = null;
            if (itemRev.ControlledByChangeOrder)
            {
                // Fetches the change-order links by the item's master id over the current
                // connection. A null result leaves the change-order number empty.
                List<Connectivity.Services.ChangeOrder.ChangeOrderItemRevision> listCOItemRev = Connectivity.Services.ChangeOrder.COServices.Instance.GetChangeOrderItemRevisionsByItemId(ConnectionManager.Instance.Connection, itemRev.MasterID);
                string coNum = string.Empty;
                if (listCOItemRev != null)
                {
                    foreach (Connectivity.Services.ChangeOrder.ChangeOrderItemRevision coItemRev in listCOItemRev)
                    {
                        // The first linked change order whose state name is neither "Cancelled"
                        // nor "Closed" supplies the number; the match is exact and case-sensitive.
                        // If every link is cancelled or closed, coNum stays empty, but the
                        // restriction is still created.
                        if (coItemRev.ChangeOrder.StateName != "Cancelled" && coItemRev.ChangeOrder.StateName != "Closed")
                        {
                            coNum = coItemRev.ChangeOrder.Number;
                            break;
                        }
                    }
                }

                // The parameter order is fixed: index 0 is the item number and index 1 the
                // change-order number, which may be an empty string.
                List<string> param = new List<string>();
                param.Add(itemRev.ItemNumber);
                param.Add(coNum);
                rest = new ExceptionRestriction(2016L, param);
            }
            return rest;
        }
    }
}
