namespace Connectivity.Explorer.Document
{
    /// <summary> The application service that holds the provider of the update-view behaviour (set by the document plug-in). </summary>
    public interface IUpdateViewProviderService
    {
        IUpdateViewProvider Provider { get; set; }
    }

    public class UpdateViewProviderService : IUpdateViewProviderService
    {
        public IUpdateViewProvider Provider { get; set; }
    }
}
