namespace Connectivity.Explorer.Framework
{
    /// <summary> An object shown in the explorer (a folder, a file, ...). </summary>
    public interface IExplorerObject
    {
        string Name { get; }

        /// <summary> The server object this explorer object stands for. </summary>
        object ContainedObject { get; }

        void RefreshState();
    }
}
