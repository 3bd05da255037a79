namespace Autodesk.Connectivity.Explorer.Extensibility
{
    public enum CommandSiteLocationType
    {
        Menu,
        ContextMenu,
        Toolbar
    }

    /// <summary>
    /// Where a command site goes: a menu header, context menu or toolbar of the explorer, named by
    /// its id in the explorer's command configuration, or the context menu of a custom entity.
    /// </summary>
    public class CommandSiteLocation
    {
        public static readonly CommandSiteLocation FileMenu = new CommandSiteLocation("FileHeader", CommandSiteLocationType.Menu, null, null);
        public static readonly CommandSiteLocation ActionsMenu = new CommandSiteLocation("ActionsHeader", CommandSiteLocationType.Menu, null, null);
        public static readonly CommandSiteLocation HelpMenu = new CommandSiteLocation("HelpHeader", CommandSiteLocationType.Menu, null, null);

        /// <summary>The context menu of the custom entities named customEntityName.</summary>
        public CommandSiteLocation(string customEntityName, CommandSiteLocationType type)
            : this(customEntityName, type, "CUSTENT", customEntityName)
        {
        }

        private CommandSiteLocation(string name, CommandSiteLocationType type, string entityClassId, string entityClassSubType)
        {
            Name = name;
            Type = type;
            EntityClassId = entityClassId;
            EntityClassSubType = entityClassSubType;
        }

        public string Name { get; private set; }
        public CommandSiteLocationType Type { get; private set; }
        public string EntityClassId { get; private set; }
        public string EntityClassSubType { get; private set; }
    }
}
