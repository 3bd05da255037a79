namespace Autodesk.DataManagement.Client.Framework.Vault
{
    /// <summary> Strings of the client framework's vault library that callers compare against. </summary>
    public static partial class Resource
    {
        /// <summary> The progress header of the local-file status pass of a file acquisition. </summary>
        public static string ComputeLocalFileStatusProgressCaption
        {
            get { return "Computing local file status"; }
        }
    }
}
