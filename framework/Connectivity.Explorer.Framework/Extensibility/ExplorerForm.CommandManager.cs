namespace Connectivity.Explorer.Framework
{
    public partial class ExplorerForm
    {
        /// <summary> The commands of the application's command configuration. </summary>
        public CommandManager CommandManager
        {
            get { return new CommandManager(m_app.CommandConfiguration); }
        }
    }
}
