namespace Autodesk.Connectivity.VaultConnect
{
    /// <summary>
    /// Describes whether the user is an entitled Vault subscriber or not.
    /// </summary>
    public enum EntitlementStatus
    {
        /// <summary>
        ///  The user is a non-subscriber.
        /// </summary>
        NonSubscriber,

        /// <summary>
        ///  The user is a Vault subscriber, but is not assigned any role.
        /// </summary>
        NotAssignedAccess,

        /// <summary>
        ///  The user is an entitled Vault subscriber.
        /// </summary>
        Entitled,

        /// <summary>
        ///  The user has no entitlement to the service.
        /// </summary>
        NotEntitled,

        /// <summary>
        ///  The user is a subscriber (reported without the entitlement check).
        /// </summary>
        Subscribed,
    }
}
