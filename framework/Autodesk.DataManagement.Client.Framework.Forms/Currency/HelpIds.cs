namespace Autodesk.DataManagement.Client.Framework.Forms.Currency
{
    /// <summary>The help ids of the framework's dialogs.</summary>
    public static class HelpIds
    {
        public const string CommonMessageBox = "ADCF_CommonMessageBox";
    }
}
