namespace CaldeLio.SWDMProvider.Enums
{
    /// <summary>
    /// Unknown is 0, so the default value means not loaded.
    /// </summary>
    public enum DocumentType
    {
        Unknown=0, //Not loaded or unable to determine document
        Part=1,
        Assembly=2,
        Drawing=3
    }
}
