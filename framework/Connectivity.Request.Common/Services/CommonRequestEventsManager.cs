using System;

namespace Connectivity.Request.Common.Services
{
    /// <summary> Tells the views of the objects that requests added, updated or removed on the server. </summary>
    public static class CommonRequestEventsManager
    {
        public static event EventHandler<RequestCurrencyChangeListEventArgs> RequestCurrencyChanges;

        /// <summary> Raised by a request once its changes are on the server. </summary>
        public static void OnRequestCurrencyChanges(object sender, RequestCurrencyChangeList changeList)
        {
            EventHandler<RequestCurrencyChangeListEventArgs> handler = RequestCurrencyChanges;
            if (handler != null)
                handler(sender, new RequestCurrencyChangeListEventArgs(changeList));
        }
    }
}
