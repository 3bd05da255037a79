using System.Collections;

namespace Connectivity.Explorer.Framework
{
    /// <summary> An explorer object shown as a node of a navigation tree. </summary>
    public interface IExplorerTreenode : IExplorerObject
    {
        string DisplayName { get; }

        bool HasChildren { get; }

        IExplorerTreenode GetParent();

        /// <summary> The child nodes (IExplorerTreenode). </summary>
        ArrayList GetChildren();

        /// <summary> The objects listed in the main grid when the node is open. </summary>
        ArrayList GetContainedObjects();
    }
}
