namespace Connectivity.Explorer.Framework
{
    public partial class RestrictionsDialog
    {
        /// <summary> A restriction as lists of them hold it: the object it is on and why. </summary>
        public interface IRestrictionReasonPair
        {
            string Name { get; }

            /// <summary> The restricted object, as the messages name it (its Name). </summary>
            string Restriction { get; }

            string Reason { get; }
        }
    }
}
