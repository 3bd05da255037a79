namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// The mode an item view is shown in: the preview pane, editing an item, a new item, read-only,
    /// or picking items for a change order.
    /// </summary>
    public enum ComponentMode
    {
        NotSet = 0,
        PREVIEW_MODE = 1,
        EDIT_MODE = 2,
        NEW_MODE = 3,
        OPEN_READONLY_MODE = 4,
        ADD_FROM_CO_MODE = 5,
        // The mode a control placed by the designer starts in (its holder sets the real one on load).
        Active = PREVIEW_MODE
    }

    /// <summary> Whether the assign/update wizard promotes new items or updates existing ones. </summary>
    public enum PromoteWizarMode
    {
        PROMOTE_MODE,
        UPDATE_MODE
    }

    /// <summary> Which files a pack-and-go of items takes: all files or only the linked ones. </summary>
    public enum PackAndGoFileOptions
    {
        LinkedFiles,
        AllFiles
    }

    /// <summary> Whether a pack-and-go of items takes visualization files, leaves them out, or takes only them. </summary>
    public enum PackAndGoVisualizationOptions
    {
        Include,
        Exclude,
        Only
    }
}
