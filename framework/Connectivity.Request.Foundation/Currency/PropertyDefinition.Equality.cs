namespace Connectivity.Request.Foundation.Currency
{
    public partial class PropertyDefinition
    {
        /// <summary> Definitions read from the server at different times are the same definition: same id and system name. </summary>
        public override bool Equals(object obj)
        {
            PropertyDefinition other = obj as PropertyDefinition;
            return other != null && other.Id == Id && other.SystemName == SystemName;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode() ^ (SystemName == null ? 0 : SystemName.GetHashCode());
        }
    }
}
