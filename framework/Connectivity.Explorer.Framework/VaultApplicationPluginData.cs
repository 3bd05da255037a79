namespace Connectivity.Explorer.Framework
{
    /// <summary> A plug-in to load: its type string ("Namespace.Type, Assembly") and whether the application needs it. </summary>
    public class VaultApplicationPluginData
    {
        public VaultApplicationPluginData(string typeName, bool required)
        {
            TypeName = typeName;
            Required = required;
        }

        public string TypeName { get; private set; }

        public bool Required { get; private set; }
    }
}
