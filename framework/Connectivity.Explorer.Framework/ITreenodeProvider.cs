namespace Connectivity.Explorer.Framework
{
    /// <summary> Gives the root node of a navigation tree. </summary>
    public interface ITreenodeProvider
    {
        /// <summary> The root node, or null when there is nothing to show (e.g. not signed in). </summary>
        IExplorerTreenode GetRootnode();
    }
}
