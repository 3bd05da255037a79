namespace Connectivity.Request.Common.Currency
{
    /// <summary> Why an operation is restricted: the restricted object's name and the reason. </summary>
    public partial class RestrictionReasonPair
    {
        public RestrictionReasonPair(string restriction, string reason)
        {
            Restriction = restriction;
            Reason = reason;
        }

        public string Restriction { get; set; }

        public string Reason { get; set; }
    }
}
