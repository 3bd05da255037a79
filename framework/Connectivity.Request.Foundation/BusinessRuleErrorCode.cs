namespace Connectivity.Request.Foundation
{
    /// <summary> The codes of the server's business-rule restrictions that the client treats specially. </summary>
    public enum BusinessRuleErrorCode
    {
        /// <summary> The user may not see the contents of a record on the change order. </summary>
        ContentView = 4001,

        /// <summary> A property that the change order needs a value of is not defined. </summary>
        DefaultPropertyMissing = 4002,
    }
}
