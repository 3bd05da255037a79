namespace Connectivity.Services.Document
{
    /// <summary>
    /// The design-file list of an add or check-in command with the provider groups it offers.
    /// </summary>
    public class DesignFileListModel
    {
        public SystemGroup SystemDefinedGroup { get; set; }
    }
}
