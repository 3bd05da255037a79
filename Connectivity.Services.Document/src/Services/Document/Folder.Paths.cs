namespace Connectivity.Services.Document
{
    public partial class Folder
    {
        /// <summary> The full name of the folder's parent ("$/Designs" for "$/Designs/Parts"); the root's own name for the root. </summary>
        public string FullNameWithoutSelf
        {
            get
            {
                int slash = FullName.LastIndexOf('/');
                return slash <= 0 ? FullName : FullName.Substring(0, slash);
            }
        }
    }
}
