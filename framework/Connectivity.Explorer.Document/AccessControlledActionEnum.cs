namespace Connectivity.Explorer.Document
{
    /// <summary> Actions that need a permission of the signed-in user (the value is the permission's id). </summary>
    public enum AccessControlledActionEnum : long
    {
        /// <summary> Deleting change orders that rules would keep (the administrator's override). </summary>
        CO_FORCE_DELETE = 100,
    }
}
