// Members of the generated document service proxy that its other files call and no file holds.
namespace Connectivity.Proxies.Document.DocumentServiceProxy
{
    public partial class DocumentServiceWse
    {
        /// <summary>
        /// The completion delegate is created on the first call and kept in the field, so later
        /// calls reuse it. The result comes back through the GetFoldersByIdsCompleted event, and
        /// userState is handed back with it so the caller can tell overlapping calls apart.
        /// </summary>
        public void GetFoldersByIdsAsync(long[] folderIds, object userState)
        {
            if ((this.GetFoldersByIdsOperationCompleted == null))
            {
                this.GetFoldersByIdsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetFoldersByIdsOperationCompleted);
            }
            this.InvokeAsync("GetFoldersByIds", new object[] {
                        folderIds}, this.GetFoldersByIdsOperationCompleted, userState);
        }

        private void OnGetFoldersByIdsOperationCompleted(object arg)
        {
            // If no handler is subscribed when the call finishes, the result and any error are not
            // passed on to anyone.
            if ((this.GetFoldersByIdsCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetFoldersByIdsCompleted(this, new GetFoldersByIdsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        private bool IsLocalFileSystemWebService(string url)
        {
            if (((url == null)
                        || (url == string.Empty)))
            {
                return false;
            }
            // A null or empty url returns false before this point. A relative or malformed string
            // makes the Uri constructor throw.
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024)
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0)))
            {
                return true;
            }
            return false;
        }
    }
}
