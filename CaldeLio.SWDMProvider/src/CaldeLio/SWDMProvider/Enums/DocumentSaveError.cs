namespace CaldeLio.SWDMProvider.Enums
{
    /// <summary>
    /// Values run in sequence from 0. Keep new codes at the end.
    /// </summary>
    public enum DocumentSaveError
    {
        None = 0,       //No save error
        ReadOnly,       //The file is readonly
        Fail           //Load error of unknown cause
    }
}
