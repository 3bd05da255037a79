namespace Connectivity.Request.Foundation.Currency
{
    /// <summary> Why the server refuses to delete a lifecycle definition or revision scheme. </summary>
    public class BehaviorDeleteRestriction
    {
        /// <summary> The restriction codes. </summary>
        public static class CODE
        {
            /// <summary> In use as the master (tip) definition of entities. </summary>
            public const int MASTER_REV_DEF = 1;

            /// <summary> In use by older revisions of entities. </summary>
            public const int SECONDARY_REV_DEF = 2;

            /// <summary> Assigned to a category. </summary>
            public const int ASSIGNED_TO_CATEGORY = 3;
        }

        public BehaviorDeleteRestriction(int code)
        {
            Code = code;
        }

        public int Code { get; private set; }
    }
}
