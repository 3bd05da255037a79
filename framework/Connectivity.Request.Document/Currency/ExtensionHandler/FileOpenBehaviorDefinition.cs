namespace Connectivity.Request.Document.Currency.ExtensionHandler
{
    /// <summary> A way an open handler can pick the versions of the references it downloads. </summary>
    public class FileOpenBehaviorDefinition
    {
        /// <summary> The behavior every open handler offers: the files as the vault resolves them, in the program the system picks. </summary>
        public static readonly FileOpenBehaviorDefinition Default = new FileOpenBehaviorDefinition
        {
            Key = "Default",
            DisplayName = "Default",
            ExpectsSpecificVersion = false
        };

        public string Key { get; set; }

        public string DisplayName { get; set; }

        /// <summary> Whether the behavior opens the selected version rather than the latest. </summary>
        public bool ExpectsSpecificVersion { get; set; }
    }
}
