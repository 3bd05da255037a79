namespace Connectivity.Request.Document.Currency.ExtensionHandler
{
    /// <summary> Whether a file is opened for editing (checked out to the user) or to read. </summary>
    public enum EditAbility
    {
        None,
        Editable
    }
}
