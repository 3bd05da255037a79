using System;

namespace Connectivity.Explorer.Framework
{
    /// <summary> The objects a command added, removed or changed, as the views are told of them. </summary>
    public class DataChangeEventArgs : EventArgs
    {
        public DataChangeEventArgs(ExplorerChangeList changeList)
        {
            ChangeList = changeList;
        }

        public ExplorerChangeList ChangeList { get; private set; }
    }

    public abstract partial class ExplorerApp
    {
        /// <summary> Raised when a command or dialog has changed data the views show. </summary>
        public event EventHandler<DataChangeEventArgs> DataChange;

        /// <summary> Tells the views of the changes. </summary>
        public void OnDataChange(ExplorerChangeList changeList)
        {
            DataChange?.Invoke(this, new DataChangeEventArgs(changeList));
        }
    }
}
