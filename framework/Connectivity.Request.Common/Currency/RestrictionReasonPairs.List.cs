using System.Collections.Generic;

namespace Connectivity.Request.Common.Currency
{
    /// <summary> The restrictions of a list that an earlier step gave. </summary>
    public partial class RestrictionReasonPairs
    {
        public RestrictionReasonPairs()
        {
        }

        public RestrictionReasonPairs(IEnumerable<RestrictionReasonPair> restrictions)
            : base(restrictions)
        {
        }
    }
}
