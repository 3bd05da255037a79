namespace PSInspector
{
    /// <summary>
    /// An item whose Type may be a GUID string (see Utils.IsTypeGuid).
    /// </summary>
    public interface IItem
    {
        string Type { get; }
    }
}
