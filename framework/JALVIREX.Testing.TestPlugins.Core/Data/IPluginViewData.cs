namespace JALVIREX.Testing.TestPlugins.Core.Data
{
    /// <summary>A row that a plug-in shows: selectable.</summary>
    public interface IPluginViewData
    {
        bool IsSelected { get; set; }
    }
}
