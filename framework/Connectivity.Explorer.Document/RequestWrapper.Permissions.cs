namespace Connectivity.Explorer.Document
{
    public static partial class RequestWrapper
    {
        /// <summary> Whether the signed-in user may carry out the action. </summary>
        public static bool IsUserAllowed(AccessControlledActionEnum action)
        {
            return IsUserAllowed((long)action);
        }
    }
}
