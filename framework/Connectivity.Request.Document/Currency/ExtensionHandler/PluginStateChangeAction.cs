namespace Connectivity.Request.Document.Currency.ExtensionHandler
{
    /// <summary> What else changes when the user changes a file's operation in a copy. </summary>
    public enum PluginStateChangeAction
    {
        None,
        ParentWithAffects,
        ActionUndoAndReattach
    }
}
