namespace Autodesk.DataManagement.Client.Framework.Forms.Currency
{
    /// <summary> The buttons of a message (Library.ShowMessage); Error shows OK with an error icon. </summary>
    public enum ButtonConfiguration
    {
        Ok,
        OK = Ok,
        OkCancel,
        YesNo,
        YesNoCancel,
        Error,
        RetryCancel,
        AbortRetryIgnore
    }
}
