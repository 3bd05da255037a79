using System.Collections.Generic;

namespace Autodesk.Connectivity.Explorer.Extensibility
{
    /// <summary>A group of an extension's commands placed in one menu, context menu or toolbar of the explorer.</summary>
    public class CommandSite
    {
        private readonly List<CommandItem> m_commandItems = new List<CommandItem>();

        public CommandSite(string id, string label)
        {
            Id = id;
            Label = label;
        }

        public string Id { get; private set; }
        public string Label { get; private set; }
        /// <summary>True: the items sit in one submenu headed by Label; false: they are placed inline.</summary>
        public bool DeployAsPulldownMenu { get; set; }
        public CommandSiteLocation Location { get; set; }

        public IEnumerable<CommandItem> CommandItems
        {
            get { return m_commandItems; }
        }

        public void AddCommand(CommandItem commandItem)
        {
            m_commandItems.Add(commandItem);
        }
    }
}
