namespace Connectivity.Request.Common.Currency
{
    /// <summary> A message of a request: a short form (a title or a name) and a long one (the reason). </summary>
    public partial class RequestStringInformation
    {
        public RequestStringInformation(string shortMsg, string longMsg)
        {
            ShortMsg = shortMsg;
            LongMsg = longMsg;
        }

        public string ShortMsg { get; set; }

        public string LongMsg { get; set; }
    }
}
