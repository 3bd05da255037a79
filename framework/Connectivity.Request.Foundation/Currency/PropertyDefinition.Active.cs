namespace Connectivity.Request.Foundation.Currency
{
    public partial class PropertyDefinition
    {
        /// <summary> Whether the property is in use; an inactive one is shown in no grid. </summary>
        public bool Active { get; set; } = true;
    }
}
