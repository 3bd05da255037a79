using System.Collections.Generic;

namespace Connectivity.Request.Common.Currency
{
    /// <summary> The restrictions an operation ran into, in the order they were met. </summary>
    public partial class RestrictionReasonPairs : List<RestrictionReasonPair>
    {
        public void Add(string restriction, string reason)
        {
            Add(new RestrictionReasonPair(restriction, reason));
        }
    }
}
