namespace Connectivity.Request.Foundation.Currency
{
    public partial class PropertyDefinition
    {
        /// <summary> Whether the property is one of a reference designator (a BOM row's occurrence): named "RefDes..." or of the REFDES class. </summary>
        public bool IsRefDesPropDef()
        {
            if (SystemName != null && SystemName.StartsWith("RefDes"))
                return true;
            return AssociatedEntityClasses != null
                && AssociatedEntityClasses.Exists(a => a.EntityClass != null && a.EntityClass.Id == "REFDES");
        }
    }
}
