namespace CaldeLio.SWDMProvider.Enums
{
    /// <summary>
    /// Values run in sequence from 0. Add new codes at the end so existing numbers stay the same.
    /// </summary>
    public enum DocumentOpenError
    {
        None = 0, //No load error
        Fail, //Load error of unknown cause
        NonSW, //Non-SolidWorks document
        NotFound, //File not found
        ReadOnly, //Read-only file
        NoLicense,    //If no license
        FutureVersion       //Document was saved in a later version of SOLIDWORKS
    }
}
