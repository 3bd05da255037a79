namespace Connectivity.Explorer.Framework
{
    /// <summary> Gives the control that shows an object's contents in the main window. </summary>
    public interface IViewProvider
    {
        IExplorerControl Control { get; }
    }

    public class ViewProvider : IViewProvider
    {
        public ViewProvider(IExplorerControl control, bool shared)
        {
            Control = control;
            Shared = shared;
        }

        public IExplorerControl Control { get; private set; }

        public bool Shared { get; private set; }
    }
}
