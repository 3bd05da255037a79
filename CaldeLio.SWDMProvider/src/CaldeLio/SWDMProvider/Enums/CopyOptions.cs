namespace CaldeLio.SWDMProvider.Enums
{
    /// <summary>
    /// Flag-style values, 1 and 2, that can be combined with bitwise OR.
    /// </summary>
    public enum CopyOptions
    {
        OverwriteExistingDocs = 1, // option is clear: do not overwrite any documents during copy
        CreateNewFolder = 2
    }
}
