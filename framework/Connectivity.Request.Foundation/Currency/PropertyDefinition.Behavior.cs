namespace Connectivity.Request.Foundation.Currency
{
    /// <summary>
    /// The behavior data type (a property whose value drives an entity's behavior, not a value to
    /// show), beside EDataType, which lists the value types. No server type maps to it in
    /// ToDataType, so the definitions read here never carry it.
    /// </summary>
    public static class PropertyDefinitionDataTypes
    {
        extension(PropertyDefinition.EDataType)
        {
            public static PropertyDefinition.EDataType Behavior
            {
                get { return (PropertyDefinition.EDataType)100; }
            }
        }
    }
}
