namespace Autodesk.DataManagement.Client.Framework.Vault
{
    public static partial class Resource
    {
        /// <summary> How a file with no revision shows its revision. </summary>
        public static string NullRevisionDisplayName
        {
            get { return "-"; }
        }
    }
}
