namespace Connectivity.Services.ChangeOrder
{
    public partial class Routing
    {
        /// <summary> A new routing, filled in by the routing form before it is added. </summary>
        public Routing()
        {
        }

        /// <summary> Some change order uses the routing, so it cannot be deleted. </summary>
        public bool IsInUse { get; set; }
    }
}
