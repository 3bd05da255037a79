/*
 * Names the server's restriction codes as long constants, so lifecycle code can compare a
 * restriction's code with a name instead of a bare number.
 */
namespace Connectivity.Request.Foundation.Shared
{
    /// <summary>
    /// The server's restriction codes that a lifecycle state change reports (ExceptionRestriction.RestrictionCode).
    /// The checked-out codes are the document server's fault codes; the 4000 and 5000 ranges are the lifecycle service's.
    /// </summary>
    public static class ENErrorCode
    {
        public const long ERR_FILE_CHECKEDOUT = 104;
        public const long ERR_FILE_NOT_CHECKEDOUT = 105;
        /// <summary>
        /// Two constants carry the maximum-revision name with different values, this one and
        /// ERROR_MAXIMUM_REVISION below; a check against only one of them does not match the other
        /// code.
        /// </summary>
        public const long ERR_MAXIMUM_REVISION = 4004;
        public const long ERR_ACTIONNOTPERMITTED = 5001;
        public const long ERR_FINALTOSTATENOTREACHABLE = 5002;
        public const long ERR_CRITERIANOTMET = 5003;
        /// <summary>
        /// 5004 has no constant here, so the listed 5000 codes are not contiguous.
        /// </summary>
        public const long ERR_CHILD_NOTINSYNC = 5005;
        public const long ERR_FOLDER_CHILD_NOTRELEASED = 5006;
        public const long ERR_FOLDERHASLINK = 5007;
        public const long ERR_FOLDER_LINK_NOTRELEASED = 5008;
        public const long ERR_FOLDER_CUSTOMENTITYHASLINK = 5009;
        public const long ERR_FILEITEM_NOTRELEASED = 5010;
        public const long ERR_FILEITEM_LINKED_NOTRELEASED = 5011;
        public const long ERR_FILE_ASSOCITEM_VERSION_NOTUPTODATE = 5012;
        public const long ERR_CHILDFILE_WAS_RELEASED = 5013;
        public const long ERR_CHILDFOLDER_WAS_RELEASED = 5014;
        public const long ERR_CHILDITEM_WAS_RELEASED = 5015;
        public const long ERR_FILEITEM_LINKED_WAS_RELEASED = 5016;
        public const long ERR_CHILDITEM_HAS_NOT_BEEN_RELEASED = 5017;
        public const long ERR_PEER_REVIEW = 5018;
        /// <summary>
        /// From here on the names use the ERROR_ prefix rather than ERR_; the values continue the
        /// same range.
        /// </summary>
        public const long ERROR_MANUAL_STATE_CHANGE_NOTALLOWED = 5019;
        public const long ERROR_FILE_CONTROLLED_BY_CHANGE_ORDER = 5020;
        public const long ERROR_FILE_NOT_CONTROLLED_BY_THIS_CHANGE_ORDER = 5021;
        public const long ERROR_MAXIMUM_REVISION = 5022;
    }
}
