/*
 * Lists the tree view states. None comes first, so it is the default value.
 */
namespace JALVIREX.Testing.TestPlugins.ReferencesTree
{
    public enum TreeViewState
    {
        None,
        All,
        UplineOnly,
        DownlineOnly,
        FullTree
    }
}
