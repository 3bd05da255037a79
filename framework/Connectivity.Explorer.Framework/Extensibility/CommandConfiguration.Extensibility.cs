/*
 * Adds settings to the command configuration that the XML serializer skips (each is marked
 * XmlIgnore) and merges another loaded configuration's commands and blocks into this one's Menus.
 * ApplyMergeBlocks works in two passes: it first strips items bound to the other configuration's
 * None-override commands, and only then adds the merge blocks. Because of that order, a block item
 * that names such a command is added after the strip and stays in the menus.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// Merge blocks and hidden commands, as the explorer extension runtime loads them: a menu merge
    /// block adds its items under the header HeaderID of menu MenuID; context-menu and toolbar
    /// blocks add theirs under the menu of their id. A command loaded with Override None is taken
    /// out of every menu.
    /// </summary>
    public partial class CommandConfiguration
    {
        [XmlIgnore]
        public IEnumerable<string> CommandIds
        {
            // Projects each command's ID in list order; duplicate IDs appear once per command.
            get { return Commands.ConvertAll(c => c.ID); }
        }

        [XmlIgnore]
        public List<CommandGroup> CommandGroups { get; set; }

        /// <summary>
        /// When this is null, ApplyMergeBlocks runs only the removal pass.
        /// </summary>
        [XmlIgnore]
        public ConfigurationMergeBlocks MergeBlocks { get; set; }

        /// <summary>
        /// The configuration passed in is the source; only this instance's Menus change.
        /// </summary>
        private void ApplyMergeBlocks(CommandConfiguration configuration)
        {
            foreach (Command command in configuration.Commands)
            {
                if (command.Override == Command.EOverrideStyle.None)
                    RemoveCommandItems(Menus, command.ID);
            }
            if (configuration.MergeBlocks == null)
                return;
            foreach (MenuMergeBlock block in configuration.MergeBlocks.MenuMergeBlocks)
            {
                // A menu ID that matches nothing yet becomes a new top-level entry appended to
                // Menus.
                MenuItem menu = FindMenu(block.MenuID);
                if (menu == null)
                {
                    menu = new MenuItem { ID = block.MenuID };
                    Menus.Add(menu);
                }
                // The header is looked up only among the menu's direct items; a missing one is
                // created with its ID as its header text.
                MenuItem header = menu.MenuItems.Find(m => m.ID == block.HeaderID);
                if (header == null)
                {
                    header = new MenuItem { ID = block.HeaderID, Header = block.HeaderID };
                    menu.MenuItems.Add(header);
                }
                // Two blocks with the same menu and header append to one header, in block order.
                header.MenuItems.AddRange(block.MenuItems);
            }
            // Each context-menu block, and each toolbar block below, is wrapped as a one-item list
            // keyed by its ID, so MergeItems receives it in the same shape as Menus.
            foreach (ContextMenuMergeBlock block in configuration.MergeBlocks.ContextMenuMergeBlocks)
                MergeItems(Menus, new List<MenuItem> { new MenuItem { ID = block.ContextMenuID, MenuItems = block.MenuItems } });
            foreach (ToolbarMergeBlock block in configuration.MergeBlocks.ToolbarMergeBlocks)
                MergeItems(Menus, new List<MenuItem> { new MenuItem { ID = block.ToolbarID, MenuItems = block.MenuItems } });
        }

        /// <summary>
        /// Matching items go first at each level, together with their children; then each remaining
        /// item's children are searched. For example, with File{Open, Print} and command Print,
        /// File keeps Open only.
        /// </summary>
        private static void RemoveCommandItems(List<MenuItem> items, string commandId)
        {
            items.RemoveAll(m => m.CommandID == commandId);
            foreach (MenuItem item in items)
                RemoveCommandItems(item.MenuItems, commandId);
        }

        public partial class Command
        {
            public enum EOverrideStyle
            {
                Default,
                None,
                /// <summary> The configured command replaces the view's own handling altogether. </summary>
                Type2,
                /// <summary> The command is turned off: the view's own handling of it does not run either. </summary>
                Disable
            }

            /// <summary>
            /// These settings are never read from the XML, so they hold only what code assigns
            /// after loading.
            /// </summary>
            [XmlIgnore]
            public CommandManager.Source Source { get; set; }

            [XmlIgnore]
            public EOverrideStyle Override { get; set; }

            [XmlIgnore]
            public System.Drawing.Image Image { get; set; }

            [XmlIgnore]
            public string ImageName { get; set; }

            [XmlIgnore]
            public string ImageNameLight { get; set; }

            [XmlIgnore]
            public string ImageNameDark { get; set; }

            [XmlIgnore]
            public string GroupName { get; set; }

            /// <summary> "GlyphOnly", "TextOnly" or "TextAndGlyph". </summary>
            [XmlIgnore]
            public string PaintStyle { get; set; }
        }

        public partial class MenuItem
        {
            [XmlIgnore]
            public CommandManager.Source Source { get; set; }
        }

        public class CommandGroup
        {
            public string ID { get; set; }
            /// <summary>
            /// Starts empty, so a new group never has null IDs.
            /// </summary>
            public List<string> CommandIDs { get; set; } = new List<string>();
        }

        public class ConfigurationMergeBlocks
        {
            /// <summary>
            /// All three lists start empty, so a block kind that is never filled adds nothing.
            /// </summary>
            public List<MenuMergeBlock> MenuMergeBlocks { get; set; } = new List<MenuMergeBlock>();
            public List<ContextMenuMergeBlock> ContextMenuMergeBlocks { get; set; } = new List<ContextMenuMergeBlock>();
            public List<ToolbarMergeBlock> ToolbarMergeBlocks { get; set; } = new List<ToolbarMergeBlock>();
        }

        public class MenuMergeBlock
        {
            public string MenuID { get; set; }
            public string HeaderID { get; set; }
            /// <summary>
            /// This list has no initializer; while it is null, AddRange in ApplyMergeBlocks throws
            /// ArgumentNullException.
            /// </summary>
            public List<MenuItem> MenuItems { get; set; }
        }

        public class ContextMenuMergeBlock
        {
            public string ContextMenuID { get; set; }
            public List<MenuItem> MenuItems { get; set; }
        }

        public class ToolbarMergeBlock
        {
            public string ToolbarID { get; set; }
            public List<MenuItem> MenuItems { get; set; }
        }
    }
}
