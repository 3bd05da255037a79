namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// Shows the properties dialog of the selected object for one kind of entity; the plug-in of
    /// the entity kind registers it for the properties command.
    /// </summary>
    public interface IPropertiesCommandService
    {
        void OnExecute(ExplorerCommandContext context);
    }
}
