namespace Autodesk.DataManagement.Client.Framework.Vault.SolidModel
{
    public static class CopyDesignUtils
    {
        /// <summary> The path a copy gives a reference whose link to its configuration must be broken. </summary>
        public const string BreakLinkString = "<BreakLink>";
    }
}
