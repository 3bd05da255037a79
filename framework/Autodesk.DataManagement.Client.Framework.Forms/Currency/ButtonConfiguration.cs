namespace Autodesk.DataManagement.Client.Framework.Forms.Currency
{
    /// <summary> The buttons of a message (Library.ShowMessage); Error shows OK with an error icon. </summary>
    public enum ButtonConfiguration
    {
        Ok,
        OK = Ok,
        OkCancel,
        OKCancel = OkCancel,
        OKOnly = Ok,
        OkOnly = Ok,
        YesNo = OkCancel + 1,
        YesNoCancel,
        Error,
        RetryCancel,
        AbortRetryIgnore
    }
}
