using System;

namespace JALVIREX.SDK.Common
{
    /// <summary>
    /// Where a provider property's outcome goes in the result properties of an operation.
    /// </summary>
    [Serializable]
    public class ProviderPropertyResultDefinition
    {
        public ProviderPropertyResultDefinition(string name, Enum dataType, bool isGlobal)
        {
            Name = name;
            DataType = dataType;
            IsGlobal = isGlobal;
        }

        public string Name { get; }
        public Enum DataType { get; }
        public bool IsGlobal { get; }
    }
}
