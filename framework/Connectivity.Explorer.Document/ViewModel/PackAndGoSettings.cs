namespace Connectivity.Explorer.Document.ViewModel
{
    /// <summary> Which visualization files a package takes. </summary>
    public enum VisualizationFilterEnum
    {
        AllVisualizationFiles,
    }

    /// <summary> The vault hierarchy a send-to destination asks a pack-and-go to follow. </summary>
    public class PackAndGoSettings
    {
        public PackAndGoSettings(RelationshipConfiguration relationshipConfiguration, VisualizationFilterEnum visualizationFilter)
        {
            RelationshipConfiguration = relationshipConfiguration;
            VisualizationFilter = visualizationFilter;
        }

        public RelationshipConfiguration RelationshipConfiguration { get; private set; }

        public VisualizationFilterEnum VisualizationFilter { get; private set; }
    }
}
