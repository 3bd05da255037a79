using Autodesk.Connectivity.WebServices;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties
{
    /// <summary> A property of the vault's entities: its system name (the key) and display name. </summary>
    public partial class PropertyDefinition
    {
        /// <summary> The kind of entity a definition belongs to. </summary>
        public enum EntityClassification
        {
            File
        }

        public PropertyDefinition(PropDef propDef)
        {
            Id = propDef.Id;
            SystemName = propDef.SysName;
            DisplayName = propDef.DispName;
            DataType = (PropertyDataType)propDef.Typ;
            IsSystem = propDef.IsSys;
            IsActive = propDef.IsAct;
        }

        public long Id { get; private set; }
        public string SystemName { get; private set; }
        public string DisplayName { get; private set; }

        public override string ToString()
        {
            return DisplayName;
        }
    }

    /// <summary> Which definitions GetPropertyDefinitions gives; IncludeNonDisplayed gives them all, the others combine. </summary>
    [System.Flags]
    public enum PropertyDefinitionFilter
    {
        IncludeNonDisplayed = 0,
        IncludeSystem = 1,
        IncludeUserDefined = 2,
        OnlyActive = 4,
        IncludeUser = IncludeUserDefined
    }
}
