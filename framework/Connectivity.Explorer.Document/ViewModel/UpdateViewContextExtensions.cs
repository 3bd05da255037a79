using DWFGenerator;

namespace Connectivity.Explorer.Document.ViewModel
{
    public static class UpdateViewContextExtensions
    {
        /// <summary>Releases the shared DWF generator and all it holds.</summary>
        public static void ReleaseDwfGenerator()
        {
            DWFCreateCenter.Instance.Release(releaseAll: true);
        }
    }
}
