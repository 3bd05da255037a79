namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// The operation codes the item commands hand to the restriction display
    /// (ItemRestrictionUtility.HandleException): the ProductOperations of the operation, under the
    /// names the commands use; InvalidOperation matches none, so no operation title is set.
    /// </summary>
    public static class BlobProviderUtils
    {
        public static class BlobOperationTypes
        {
            public const long Edit = (long)ProductOperations.EditItem;
            public const long Delete = (long)ProductOperations.DeleteItem;
            public const long InvalidOperation = -1;
        }
    }
}
