namespace Connectivity.Services.ChangeOrder
{
    /// <summary>
    /// Where markups of change-order files are kept: a folder the user picks, beside the source
    /// file, or one folder configured by the administrator. The screens name the latter two by
    /// more than one name.
    /// </summary>
    public enum ChangeOrderMarkupFolderConfig
    {
        None = 0,
        UserSelected = 1,
        SourceFile = 2,
        MappedMarkupFolder = SourceFile,
        Configure = 3,
        SINGLE_FOLDER = Configure,
        Changeorder = Configure,
    }
}
