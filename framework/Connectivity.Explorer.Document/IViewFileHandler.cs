using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document
{
    /// <summary> A tab page beside a file list that shows the focused file (viewer, associated items). </summary>
    public interface IViewFileHandler
    {
        /// <summary> Whether the page is shown for the object. </summary>
        bool Visible(IExplorerObject explorerObj);

        void ViewFile(IExplorerObject explorerObj);

        void Activate();

        void Deactivate();
    }
}
