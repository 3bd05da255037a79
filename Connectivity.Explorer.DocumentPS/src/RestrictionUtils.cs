/*
 * Turns a server exception into the list of restriction/reason pairs that the restrictions dialog
 * shows. GetRestrictionReasonPairList reads the error code and restriction list through
 * ExceptionParser and hands each restriction to GenerateRestrictionAndReasons. That method maps
 * the restriction's numeric code through the DocumentRestrictionCodes enum to display text. Only
 * restrictions for which both texts come back non-empty are kept. Null is returned whenever
 * nothing displayable remains, so callers must treat null as "nothing to show" rather than expect
 * an empty list.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Library;

using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.DocumentPS
{
    /// <summary>
    /// Holds only static members and the nested enum, and keeps no state between calls.
    /// </summary>
    public class RestrictionUtils
    {

        #region public static method

        /// <summary>
        /// This function used to generate the restriction reason list which can be accept by the restriction dialog.
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        public static ArrayList GetRestrictionReasonPairList(Exception ex)
        {
            // Both the error code and a non-empty restriction list are required. An exception that
            // carries restrictions but no error code yields null.
            string ErrorCode = ExceptionParser.GetErrorCode(ex);
            IList<ExceptionRestriction> restrictions = ExceptionParser.GetRestrictions(ex);

            if (!Common.StringUtils.IsNullOrEmpty(ErrorCode) && restrictions != null && restrictions.Count > 0)
            {
                // gether the restriction details
                ArrayList reasonsList = new ArrayList();
                // These are reused as out targets on every pass. The out parameters are always
                // assigned, so no value carries over from one restriction to the next.
                string restrictionRef = null;
                string reasonRef = null;
                foreach (ExceptionRestriction resObj in restrictions)
                {
                    GenerateRestrictionAndReasons(resObj, out restrictionRef, out reasonRef);
                    // A restriction whose code has no text mapping comes back with nulls and is
                    // dropped here rather than shown as a blank row.
                    if (!Common.StringUtils.IsNullOrEmpty(restrictionRef) && !Common.StringUtils.IsNullOrEmpty(reasonRef))
                    {
                        reasonsList.Add(new Explorer.Framework.RestrictionsDialog.RestrictionReasonPair(restrictionRef, reasonRef));
                    }
                }

                // A non-empty input whose restrictions were all dropped is reported the same way
                // as having no restrictions at all.
                if (reasonsList.Count == 0)
                {
                    return null;
                }
                return reasonsList;
            }
            return null;
        }

        #endregion

        #region private methods
        /// <summary>
        /// Generates the restriction and reasons.
        /// </summary>
        /// <param name="resObj">The res obj.</param>
        /// <param name="restrictionRef">The restriction ref.</param>
        /// <param name="reasonRef">The reason ref.</param>
        private static void GenerateRestrictionAndReasons(ExceptionRestriction resObj, out string restrictionRef, out string reasonRef)
        {
            // Both start null, and a code produces output only if its case assigns both; only
            // FileCheckedOut does. Codes listed with a bare break, and codes outside the enum,
            // reach the end still null.
            string restriction = null;
            string reason = null;
            // The cast does not check that the number is defined in the enum, so an undefined code
            // simply matches no case.
            switch ((DocumentRestrictionCodes)resObj.RestrictionCode)
            {
                case DocumentRestrictionCodes.FileCheckedOut:
                    // Assumes a FileCheckedOut restriction carries at least one parameter. The
                    // first parameter becomes the restriction text shown beside the resource
                    // reason.
                    restriction = resObj.Params[0];
                    reason = Resource.ChangeCategory_Restric_FileCheckedOut;
                    break;

                case DocumentRestrictionCodes.FileDependantParents:
                    break;

                case DocumentRestrictionCodes.FileOldVersion:
                    break;

                case DocumentRestrictionCodes.FileLinkedToItem:
                    break;

                case DocumentRestrictionCodes.FileAttachedToItem:
                    break;

                case DocumentRestrictionCodes.FileInvalidFileName:
                    break;

                case DocumentRestrictionCodes.FileParentSameName:
                    break;

                case DocumentRestrictionCodes.FolderIsRoot:
                    break;

                case DocumentRestrictionCodes.DuplicateFolderPath:
                    break;

                case DocumentRestrictionCodes.BadFolderId:
                    break;

                case DocumentRestrictionCodes.MoveFolderExists:
                    break;

                case DocumentRestrictionCodes.MoveFolderDescendentCheckedOut:
                    break;

                case DocumentRestrictionCodes.MoveFolderChildRootInvalid:
                    break;

                case DocumentRestrictionCodes.MoveFolderLibraryRelationshipInvalid:
                    break;

                case DocumentRestrictionCodes.MoveFolderConcurrent:
                    break;

                case DocumentRestrictionCodes.ImportFolderInvalidVirtualRenamed:
                    break;

                case DocumentRestrictionCodes.FileStatusTrackingDisabled:
                    break;

                case DocumentRestrictionCodes.FileStatusChildNotUpToDate:
                    break;
                
                case DocumentRestrictionCodes.MoveFolderDestinationIsDescendant:
                    break;

                case DocumentRestrictionCodes.MoveFolderDestinationIsSelf:
                    break;

                case DocumentRestrictionCodes.MoveFolderFolderFileNameCollision:
                    break;
                case DocumentRestrictionCodes.UnitOfMeasureSystemCannotBeChanged:
                    break;

                case DocumentRestrictionCodes.UnitOfMeasureInUse:
                    break;

                case DocumentRestrictionCodes.UnitOfMeasureBaseUnitConversionFactorMustBe1:
                    break;

                case DocumentRestrictionCodes.UnitOfMeasureNameConflictInFamily:
                    break;

                case DocumentRestrictionCodes.UnitOfMeasureAbbreviationConflictInFamily:
                    break;

                case DocumentRestrictionCodes.UnitOfMeasureInvalidBase:
                    break;
            }
            restrictionRef = restriction;
            reasonRef = reason;
        }

        #endregion

        #region public enum
        /// <summary>
        /// The values are explicit because incoming RestrictionCode integers are cast straight to
        /// this enum. Changing a number would change which case a server code reaches.
        /// </summary>
        public enum DocumentRestrictionCodes
        {
            FileDependantParents = 1000,
            FileCheckedOut = 1001,
            FileOldVersion = 1002,
            FileLinkedToItem = 1003,
            FileAttachedToItem = 1004,
            FileInvalidFileName = 1005,
            FileParentSameName = 1006,
            FolderIsRoot = 1007,
            DuplicateFolderPath = 1008,
            BadFolderId = 1009,
            MoveFolderExists = 1010,
            MoveFolderDescendentCheckedOut = 1011,
            MoveFolderChildRootInvalid = 1012,
            MoveFolderLibraryRelationshipInvalid = 1013,
            MoveFolderConcurrent = 1014,
            ImportFolderInvalidVirtualRenamed = 1015,
            FileStatusTrackingDisabled = 1016,
            FileStatusChildNotUpToDate = 1017,
            MoveFolderDestinationIsDescendant = 1018,
            MoveFolderDestinationIsSelf = 1019,
            MoveFolderFolderFileNameCollision = 1020,
            UnitOfMeasureSystemCannotBeChanged = 1100,
            UnitOfMeasureInUse = 1101,
            UnitOfMeasureBaseUnitConversionFactorMustBe1 = 1102,
            UnitOfMeasureNameConflictInFamily = 1103,
            UnitOfMeasureAbbreviationConflictInFamily = 1104,
            UnitOfMeasureInvalidBase = 1105
            
        }

        #endregion
    }
}
