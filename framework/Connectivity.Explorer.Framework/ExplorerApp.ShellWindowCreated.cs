using System;

namespace Connectivity.Explorer.Framework
{
    public abstract partial class ExplorerApp
    {
        /// <summary> Raised once the main window has been created, before it is loaded. </summary>
        public event EventHandler ShellWindowCreated;

        protected void OnShellWindowCreated()
        {
            ShellWindowCreated?.Invoke(this, EventArgs.Empty);
        }
    }
}
