namespace Connectivity.Explorer.Framework
{
    public partial class ExplorerCommandContext
    {
        /// <summary> A context with no active control and an empty selection (a command run from code, such as a drop). </summary>
        public ExplorerCommandContext()
            : this(null, null)
        {
        }
    }
}
