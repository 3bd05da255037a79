namespace Connectivity.Explorer.Document
{
    /// <summary> The caption of the new-custom-entity menu entry; {0} is the custom entity's display name. </summary>
    public partial class Resource
    {
        public static string newCustomEntityCaption { get { return "New {0}"; } }
    }
}
