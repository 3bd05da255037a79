namespace Connectivity.Request.Foundation.Currency
{
    /// <summary> The link an entity was reached through: the entity that holds the link. </summary>
    public class LinkInfo
    {
        public IEntity Parent { get; set; }
    }
}
