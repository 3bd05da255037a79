/*
 * Turns exceptions from change-order operations into a restrictions dialog. HandleException asks
 * ExceptionParser for the restrictions an exception carries. With none, it shows the plain error;
 * otherwise it builds and shows a modal dialog. GenerateRestrictionForm maps each restriction
 * through GenerateRestrictionAndReason to a display text (the restriction) and an explanation (the
 * reason), and merges reasons that share a display text. It then picks the title and message texts
 * for the operation code and hands the pairs to a RestrictionsDialog. The item lifecycle cache is
 * refreshed before mapping because some reasons look up lifecycle state names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

//Change Order Common Class Library
using Connectivity.Common;
using Connectivity.Common.Windows;
using Autodesk.Connectivity.WebServicesTools;
using Connectivity.Application.VaultBase;
using Connectivity.Services.Item;
using Connectivity.Services.ChangeOrder;
using Connectivity.Explorer.Item;
using Connectivity.Services.Document;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Foundation;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Request.Foundation.Currency;


//DM UI Framework
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Currency;

//DM Common Framework
using Autodesk.DataManagement.Client.Framework.Library;

//Explorer Common Class Libraries
using Connectivity.Explorer.Framework;

//Explorer Object Types 
using Connectivity.Explorer.ChangeOrderObjects;

//Explorer UI
using Connectivity.Explorer.Document.Objects;

namespace Connectivity.Explorer.ChangeOrderFW
{
	/// <summary>
	/// Holds only static helpers; the public constructor creates an instance with no state.
	/// </summary>
	public class CORestrictionUtility
	{
		public CORestrictionUtility()
		{
		}

		/// <summary>
		/// Reports an exception using the GeneralOperation code, which selects the dialog's title
		/// and message texts.
		/// </summary>
		public static void HandleException(Exception ex)
		{
			HandleException(ex, (long)ChangeOrderOperations.GeneralOperation);
		}

		public static void HandleException(Exception ex, long opCode)
		{
			// Count is read without a null check, so the parser must return an empty list rather
			// than null when the exception carries no restrictions.
			IList<ExceptionRestriction> restrictions = ExceptionParser.GetRestrictions(ex);
			if (restrictions.Count == 0)
			{
				Library.ShowError(ex);
			}
			else
			{                
                // Both flags are true here, so the dialog gets ItemsDisplay and ShowDetails set;
                // ShowDialog is modal and its result is not used.
                RestrictionsDialog dlg = GenerateRestrictionForm(restrictions, opCode, true, true);                
                dlg.ShowDialog();
			}
		}

        /// <summary>
        /// Returns null for a null or empty list, so a caller must check the result before showing
        /// it; HandleException never hits that case because it only calls with at least one
        /// restriction.
        /// </summary>
        public static RestrictionsDialog GenerateRestrictionForm(IList<ExceptionRestriction> restrictions, long opCode, bool forceDisplay, bool showDetailsOnLoad)
		{
			if (restrictions == null)
			{
				return null;
			}
			if (restrictions.Count == 0)
			{
				return null;
			}

			// Refreshed before the mapping loop, because the allowed-state codes turn lifecycle
			// state ids into names through ItemUI.
			ItemUI.RefreshLifecycleCache();

			Dictionary<string, string> restrictionReasonPair = new Dictionary<string, string>();
			foreach (ExceptionRestriction res in restrictions)
			{
				string restriction;
				string reason;
				GenerateRestrictionAndReason(res, out restriction, out reason);
				// Restrictions that produce the same display text become one row: the earlier
				// reason, a newline, then the new one. For example, FileCheckedOut and
				// FileOldVersion for the same file name both format IDS_CO_FILE with that name, so
				// they give one row holding both reasons on separate lines.
				if (restrictionReasonPair.ContainsKey(restriction))
				{
					string priorEntry = restrictionReasonPair[restriction];
					// The old entry is removed before the merged reason is added, because Add
					// throws on a key that is still present.
					restrictionReasonPair.Remove(restriction);
					reason = priorEntry + Environment.NewLine + reason;
				}
				restrictionReasonPair.Add(restriction, reason);

			}
			string title;
			string information;
			string question;
			string listText;
			// All four texts start empty and are then overwritten, because every branch of
			// SetMessagesByOperation assigns all four.
			title = string.Empty;
			information = string.Empty;
			question = string.Empty;
			listText = string.Empty;
			SetMessagesByOperation(opCode, ref title, ref information, ref question, ref listText);

            return GenerateRestrictionForm(title, information, question, listText, restrictionReasonPair, forceDisplay, showDetailsOnLoad);

		}


        /// <summary>
        /// Copies the merged pairs into the dialog's own pair type in the dictionary's enumeration
        /// order, then applies the display flags and messages; the dialog is returned without being
        /// shown.
        /// </summary>
        private static RestrictionsDialog GenerateRestrictionForm(string title, string information, string question, string listText, Dictionary<string, string> restrictionReasonPair, bool forceDisplay, bool showDetailsOnLoad)
		{
			if (restrictionReasonPair == null)
			{
				return null;
			}
			if (restrictionReasonPair.Count == 0)
			{
				return null;
			}

			ArrayList list = new ArrayList();
            foreach (KeyValuePair<string, string> restrictionReason in restrictionReasonPair)
            {
                list.Add(new RestrictionsDialog.RestrictionReasonPair(restrictionReason.Key, restrictionReason.Value));
            }
        
            RestrictionsDialog dlg = new RestrictionsDialog(list);
            dlg.ItemsDisplay = forceDisplay;
            dlg.ShowDetails = showDetailsOnLoad;
			dlg.SetMessagesExplicit(title,	information, question, listText);

            return dlg;

        }
	    /// <summary>
	    /// Maps one restriction to a display pair by its code. Params is read by position: for most
	    /// codes Params[0] is the name filled into a name template, and some codes also format
	    /// Params[2] (or Params[3] for ItemStateMustBeWIP) into the reason. Reading a position
	    /// beyond the array throws, so each payload must carry every position its case reads.
	    /// </summary>
	    public static void GenerateRestrictionAndReason(ExceptionRestriction res, out string restrictionRef, out string reasonRef)
		{
			string restriction = null;
			string reason = null;

			// The numeric code is cast without a range check; a value with no matching case falls
			// to the default branch and gets the unknown texts.
			ChangeOrderRestrictionCodes changeOrderRestriction = (ChangeOrderRestrictionCodes)res.RestrictionCode;
			switch (changeOrderRestriction)
			{
				case ChangeOrderRestrictionCodes.CONumberAlreadyUsed:
					// Params[0] is used directly as the display text, with no template.
					restriction = res.Params[0];
					reason = Resource.IDS_CO_NUMBER_ALREADY_USED;
					break;
				case ChangeOrderRestrictionCodes.FileCheckedOut:
					restriction = Resource.IDS_CO_FILE;
					restriction = string.Format(restriction, res.Params[0]);
					reason = Resource.IDS_CO_CHECKED_OUT;
					break;
				case ChangeOrderRestrictionCodes.FileOldVersion:
					restriction = Resource.IDS_CO_FILE;
					restriction = string.Format(restriction, res.Params[0]);
					reason = Resource.IDS_CO_OLD_VERSION;
					break;
				case ChangeOrderRestrictionCodes.ItemChildPreventsState:
					restriction = Resource.IDS_CO_ITEM;
					restriction = string.Format(restriction, res.Params[0]);
					reason = Resource.IDS_CO_CHILD_STATE;
					break;
				case ChangeOrderRestrictionCodes.ItemInvalidStateTransition:
					restriction = Resource.IDS_CO_ITEM;
					restriction = string.Format(restriction, res.Params[0]);
					reason = Resource.IDS_CO_INVALID_TRANSITION;
					break;
				case ChangeOrderRestrictionCodes.ItemInvalidUnitOfMeasure:
					restriction = Resource.IDS_CO_ITEM;
					restriction = string.Format(restriction, res.Params[0]);
					reason = Resource.IDS_CO_UNIT_INVALID;
					break;
				case ChangeOrderRestrictionCodes.ItemLinkPreventsDeletion:
					restriction = Resource.IDS_CO_ITEM;
					restriction = string.Format(restriction, res.Params[0]);
					reason = Resource.IDS_CO_LINK_PREVENTS;
					reason = string.Format(reason, res.Params[2]);
					break;
				case ChangeOrderRestrictionCodes.ItemLocked:
					restriction = Resource.IDS_CO_ITEM;
					restriction = string.Format(restriction, res.Params[0]);
					reason = Resource.IDS_CO_LOCKED;
					break;
				case ChangeOrderRestrictionCodes.ItemParentPreventsState:
					restriction = Resource.IDS_CO_ITEM;
					restriction = string.Format(restriction, res.Params[0]);
					reason = Resource.IDS_CO_PARENT_STATE;
					break;
				case ChangeOrderRestrictionCodes.ItemPartOfOngoingPromoteOrUpdate:
					restriction = Resource.IDS_CO_ITEM;
					restriction = string.Format(restriction, res.Params[0]);
					reason = Resource.IDS_CO_PROMOTE_OR_UPDATE;
					reason = string.Format(reason, res.Params[2]);
					break;
				case ChangeOrderRestrictionCodes.ItemPreviouslyReleased:
					restriction = Resource.IDS_CO_ITEM;
					restriction = string.Format(restriction, res.Params[0]);
					reason = Resource.IDS_CO_PREV_RELEASED;
					break;
				// The revision format codes use a fixed display text and read no Params.
				case ChangeOrderRestrictionCodes.ItemRevisionFormatAlreadyInUse:
					restriction = Resource.IDS_CO_FORMAT;
					reason = Resource.IDS_CO_REV_FORMAT_IN_USE;
					break;
				case ChangeOrderRestrictionCodes.ItemRevisionFormatCurrentAndNewTheSame:
					restriction = Resource.IDS_CO_FORMAT;
					reason = Resource.IDS_CO_REV_FORMAT_SAME;
					break;
				case ChangeOrderRestrictionCodes.ItemRevisionFormatDoesNotExist:
					restriction = Resource.IDS_CO_FORMAT;
					reason = Resource.IDS_CO_REV_FORMAT_NON_EXISTENT;
					break;
				case ChangeOrderRestrictionCodes.ItemStateMustBeWIP:
					restriction = Resource.IDS_CO_ITEM;
					restriction = string.Format(restriction, res.Params[0]);
					reason = Resource.IDS_CHANGEORDER_SPECIFICSTATE_ITEM;
					reason = string.Format(reason, res.Params[3]);
					break;
				case ChangeOrderRestrictionCodes.ItemControlledByChangeOrder:
					restriction = Resource.IDS_CO_ITEM;
					restriction = string.Format(restriction, res.Params[0]);
					reason = string.Format(Resource.IDS_CO_CONTROLLED_BY_CO, res.Params[2]);
					break;
				case ChangeOrderRestrictionCodes.ItemNoItemToReplaceAfterExpiration:
					restriction = Resource.IDS_CO_ITEM;
					restriction = string.Format(restriction, res.Params[0]);
					reason = Resource.IDS_CO_NO_ITEM_REPLACEMENT;
					break;
				case ChangeOrderRestrictionCodes.ItemNotRestorable:
					restriction = Resource.IDS_CO_ITEM;
					restriction = string.Format(restriction, res.Params[0]);
					reason = Resource.IDS_CO_ITEM_NOT_RESTORABLE;
					break;
				case ChangeOrderRestrictionCodes.ItemEquivalencyConflict:
					restriction = Resource.IDS_CO_ITEM;
					restriction = string.Format(restriction, res.Params[0]);
					reason = Resource.IDS_CO_ITEM_EQUIVALENCY_CONFLICT;
					break;
				case ChangeOrderRestrictionCodes.ItemBOMLinkCircularReference:
					restriction = Resource.IDS_CO_FILE;
					restriction = string.Format(restriction, res.Params[0]);
					reason = Resource.IDS_CO_CIRCULAR_BOM_REF;
					break;
				case ChangeOrderRestrictionCodes.ChangeOrderLocked:
					restriction = Resource.IDS_CHANGE_ORDER;
					restriction = string.Format(restriction, res.Params[0]);
					reason = Resource.IDS_CO_LOCKED_RESTRICTION;
					reason = string.Format(reason, res.Params[2]);
					break;
				case ChangeOrderRestrictionCodes.ChangeOrderInStateDeleteNotAllowed:
					restriction = Resource.IDS_CHANGE_ORDER;
					restriction = string.Format(restriction, res.Params[0]);
					reason = Resource.IDS_CO_STATE_NO_DELETE_RESTRICTION;
					break;
				case ChangeOrderRestrictionCodes.ChangeOrderRejected:
					restriction = Resource.IDS_CHANGE_ORDER;
					restriction = string.Format(restriction, res.Params[0]);
					reason = Resource.IDS_CO_REJECTED;
					break;
				case ChangeOrderRestrictionCodes.ChangeOrderActivityRequiresItemToBeInAllowedState:
                    // Params[1] must be a decimal lifecycle state id, because long.Parse throws
                    // FormatException otherwise. The id is turned into a name through ItemUI,
                    // whose cache GenerateRestrictionForm refreshes before calling here.
                    restriction = string.Format(Resource.IDS_CO_ITEM, res.Params[0]);
					reason = string.Format(Resource.IDS_CHANGEORDER_SPECIFICSTATE_ITEM, ItemUI.LifecycleStateName(long.Parse(res.Params[1])));
					break;
				case ChangeOrderRestrictionCodes.ChangeOrderActivityRequiresFileToBeInAllowedState:
					restriction = string.Format(Resource.IDS_CO_FILE, res.Params[0]);
					reason = string.Format(Resource.IDS_CHANGEORDER_SPECIFICSTATE_FILE, ItemUI.LifecycleStateName(long.Parse(res.Params[1])));
					break;
				case ChangeOrderRestrictionCodes.ChangeOrderNoUserPrivDeleteNotAllowed:
					restriction = Resource.IDS_CHANGE_ORDER;
					restriction = string.Format(restriction, res.Params[0]);
					reason = Resource.IDS_DELETE_RES_REASON;
					break;
				// Both link-delete codes share one branch: the change order name comes from
				// Params[0], and Params[2] is formatted into the reason.
				case ChangeOrderRestrictionCodes.ProjectLinkDeleteRestriction:
				case ChangeOrderRestrictionCodes.CustomObjectLinkDeleteRestriction:
					restriction = Resource.IDS_CHANGE_ORDER;
					restriction = string.Format(restriction, res.Params[0]);
					reason = Resource.deleteCoHasLinkRestriction;
					reason = string.Format(reason, res.Params[2]);
					break;
				// Params[0] must parse as an item master id. The reason is rebuilt from the item's
				// current constraint failures, fetched from the service, rather than from the
				// payload.
				case ChangeOrderRestrictionCodes.PropertyConstraintFailure:
					{
						// defIdsUsed records which property definitions already have a heading, so
						// each property's heading is written once and later constraints are added
						// as indented lines.
						List<long> defIdsUsed = new List<long>();
						Dictionary<long, string> defDisplayNames = new Dictionary<long, string>();
						string eol = Environment.NewLine;
						string constraintText = string.Empty;
						reason = string.Empty;
						restriction = string.Empty;
						List<long> objs = new List<long>(1);
						objs.Add(long.Parse(res.Params[0]));
						// Display names come from the item definitions first and then the
						// user-defined ones; a duplicate id keeps the first name seen.
						foreach (PropertyDefinition propDef in Connectivity.Explorer.Item.ItemPropertyMgr.Instance.GetItemPropertyDefinitions())
						{
							if (!defDisplayNames.ContainsKey(propDef.Id))
							{
								defDisplayNames.Add(propDef.Id, propDef.DisplayName);
							}
						}
						foreach (PropertyDefinition propDef in Connectivity.Explorer.Item.ItemPropertyMgr.Instance.GetUserDefinedPropertyDefinitions())
						{
							if (!defDisplayNames.ContainsKey(propDef.Id))
							{
								defDisplayNames.Add(propDef.Id, propDef.DisplayName);
							}
						}

						// Failures whose constraint id PropConstraintMgr does not know are
						// skipped. Example: failures for constraints c1 and c2 on property A, then
						// c3 on B, give "heading A", "    c1", "    c2", "heading B", "    c3",
						// joined by newlines in failure order.
						foreach (Connectivity.Services.Item.ConstraintFailure failedConstraint in ItemServices.Instance.GetPropConstraintFailuresByMasterIds(ConnectionManager.Instance.Connection, objs))
						{
							PropertyConstraint constraint = PropConstraintMgr.Instance.GetConstraintById(failedConstraint.PropConstraintID);
							if (constraint != null)
							{
								long defId = constraint.PropDefID;
								constraintText = ItemUI.ConstraintDisplay(constraint);
								if (!defIdsUsed.Contains(defId))
								{
									defIdsUsed.Add(defId);
									// Falls back to the numeric definition id as text when neither
									// definition list supplies a display name.
									string propDisplayName = defId.ToString();
									if (defDisplayNames.ContainsKey(defId))
									{
										propDisplayName = defDisplayNames[defId];
									}

									string newReasonHeading = Resource.IDS_NOT_COMPLIANCE_POLICY;
									newReasonHeading = string.Format(newReasonHeading, propDisplayName);
									if (reason.Length == 0)
									{
										StringBuilder sb = new StringBuilder();
										sb.Append(newReasonHeading);
										sb.Append(eol);
										sb.Append("    ");
										sb.Append(constraintText);
										reason = sb.ToString();
									}
									else
									{
										StringBuilder sb = new StringBuilder();
										sb.Append(reason);
										sb.Append(eol);
										sb.Append(newReasonHeading);
										sb.Append(eol);
										sb.Append("    ");
										sb.Append(constraintText);
										reason = sb.ToString();
									}
								}
								else
								{
									StringBuilder sb = new StringBuilder();
									sb.Append(reason);
									sb.Append(eol);
									sb.Append("    ");
									sb.Append(constraintText);
									reason = sb.ToString();
								}

								// Each recognised failure rewrites restriction from its item
								// number, so the last one decides it. If no failure is recognised,
								// both restriction and reason stay empty strings.
								restriction = Resource.IDS_CO_ITEM;
								restriction = string.Format(restriction, failedConstraint.ItemNum);
							}
						}

						break;
					}

				// Custom restrictions carry their own display text and reason in Params[0] and
				// Params[1].
				case ChangeOrderRestrictionCodes.CustomRestriction:
										
					restriction = res.Params[0];
					reason = res.Params[1];
					break;

				// Unlisted codes still yield a non-null pair, so the merge dictionary in
				// GenerateRestrictionForm always gets a usable key.
				default:
					restriction = Resource.IDS_CO_UNKNOWN_RESTRICTION;
					reason = Resource.IDS_CO_UNKNOWN_REASON;
					break;


			}


			restrictionRef = restriction;
			reasonRef = reason;
		}


		/// <summary>
		/// Fills the dialog's title, information text, question and list heading for the operation
		/// code; the question is empty for every code, and codes without a case get the
		/// general-operation texts.
		/// </summary>
		private static void SetMessagesByOperation(long opCode, ref string title, ref string info, ref string question, ref string list)
        {            
			ChangeOrderOperations changeOrderOperations = (ChangeOrderOperations)opCode;
			switch (changeOrderOperations)
			{
				case ChangeOrderOperations.AllowEdit:
					title = Resource.IDS_ALLOW_EDIT_TITLE;
					info = Resource.IDS_ALLOW_EDIT_INFO;
					question = string.Empty;
					list = Resource.IDS_ALLOW_EDIT_WARNING;
					break;
				case ChangeOrderOperations.Delete:
					title = Resource.IDS_DELETE_CO_TITLE;
					info = Resource.IDS_DELETE_CO_INFO;
					question = string.Empty;
					list = Resource.IDS_DELETE_CO_LIST;
					break;
				case ChangeOrderOperations.Create:
					title = Resource.IDS_CREATE_CO_TITLE;
					info = Resource.IDS_CREATE_CO_INFO;
					question = string.Empty;
					list = Resource.IDS_DELETE_CO_LIST;
					break;
				default:
					title = Resource.IDS_GENERAL_OP_TITLE;
					info = Resource.IDS_GENERAL_OP_INFO;
					question = string.Empty;
					list = Resource.IDS_GENERAL_OP_LIST;
					break;
			}

			return;
		}


	}
}
