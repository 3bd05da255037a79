namespace Connectivity.Explorer.Document
{
    /// <summary> The property set of custom objects: the server's custom-object property definitions, values shown as they are. </summary>
    public class CustomEntityObjectTypePropertyProvider : EntityClassPropertyProvider
    {
        public CustomEntityObjectTypePropertyProvider(string name)
            : base(name, typeof(CustomEntityExplorerObject), "CUSTENT")
        {
        }
    }
}
