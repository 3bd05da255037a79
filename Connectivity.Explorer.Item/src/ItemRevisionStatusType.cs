namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// The standing of an item iteration as the BOM view reads it from ItemRevision.Status: the
    /// store keeps one committed tip per revision, so a committed iteration is its revision's
    /// latest.
    /// </summary>
    [System.Flags]
    public enum ItemRevisionStatusType
    {
        None = 0,
        Latest = Connectivity.Services.Item.ItemRevision.EItemState.Committed,
    }
}
