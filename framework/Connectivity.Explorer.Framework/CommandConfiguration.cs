using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// The commands and menus of a window, read from command-configuration XML:
    /// &lt;CommandConfiguration&gt;
    ///   &lt;Commands&gt;&lt;Command ID=".." Text=".." Hint=".." Handler="Assembly,Namespace.Type" Param=".."/&gt;&lt;/Commands&gt;
    ///   &lt;Menus&gt;&lt;MenuItem ID="MainMenu"&gt;&lt;MenuItem ID="FileHeader" Header="File"&gt;&lt;MenuItem CommandID=".."/&gt;...
    /// &lt;/CommandConfiguration&gt;
    /// A later configuration adds to the loaded ones: a command with a known ID replaces the old
    /// one, menu items with a known ID take the new items after their own.
    /// </summary>
    [XmlRoot("CommandConfiguration")]
    public partial class CommandConfiguration
    {
        private static readonly XmlSerializer s_serializer = new XmlSerializer(typeof(CommandConfiguration));

        [XmlArrayItem("Command")]
        public List<Command> Commands { get; set; } = new List<Command>();

        [XmlArrayItem("MenuItem")]
        public List<MenuItem> Menus { get; set; } = new List<MenuItem>();

        public Command FindCommand(string commandId)
        {
            return Commands.Find(c => c.ID == commandId);
        }

        public MenuItem FindMenu(string menuId)
        {
            return Menus.Find(m => m.ID == menuId);
        }

        /// <summary> Reads an embedded command-configuration XML of the assembly and adds it to this configuration. </summary>
        public void LoadResourceConfiguration(Assembly assembly, string resourceName)
        {
            using (Stream stream = assembly.GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                    throw new ArgumentException("The command configuration " + resourceName + " is not in " + assembly.GetName().Name + ".");
                LoadConfiguration((CommandConfiguration)s_serializer.Deserialize(stream));
            }
        }

        public void LoadConfiguration(CommandConfiguration configuration)
        {
            foreach (Command command in configuration.Commands)
            {
                Commands.RemoveAll(c => c.ID == command.ID);
                Commands.Add(command);
            }
            MergeItems(Menus, configuration.Menus);
            ApplyMergeBlocks(configuration);
        }

        /// <summary>
        /// Copies the header headerId of menu sourceMenuId in source into menu targetMenuId of this
        /// configuration, replacing a header of the same ID there.
        /// </summary>
        public void CopyHeaderConfiguration(CommandConfiguration source, string sourceMenuId, string targetMenuId, string headerId)
        {
            MenuItem sourceMenu = source.FindMenu(sourceMenuId);
            MenuItem header = sourceMenu == null ? null : sourceMenu.MenuItems.Find(m => m.ID == headerId);
            if (header == null)
                return;
            MenuItem target = FindMenu(targetMenuId);
            if (target == null)
            {
                target = new MenuItem { ID = targetMenuId };
                Menus.Add(target);
            }
            int index = target.MenuItems.FindIndex(m => m.ID == headerId);
            if (index >= 0)
                target.MenuItems[index] = header;
            else
                target.MenuItems.Add(header);
        }

        private static void MergeItems(List<MenuItem> target, List<MenuItem> added)
        {
            foreach (MenuItem item in added)
            {
                MenuItem existing = item.ID == null ? null : target.Find(m => m.ID == item.ID);
                if (existing == null)
                    target.Add(item);
                else
                    MergeItems(existing.MenuItems, item.MenuItems);
            }
        }

        public partial class Command
        {
            [XmlAttribute]
            public string ID { get; set; }

            [XmlAttribute]
            public string Text { get; set; }

            [XmlAttribute]
            public string Hint { get; set; }

            /// <summary> "AssemblyName,Namespace.TypeName" of the ExplorerCommand that runs the command. </summary>
            [XmlAttribute]
            public string Handler { get; set; }

            /// <summary> Given to the handler's constructor taking a string, when set. </summary>
            [XmlAttribute]
            public string Param { get; set; }

            /// <summary> "ComboBox" for a command shown on a dialog's bar as a box, whose list the dialog fills. </summary>
            [XmlAttribute]
            public string Editor { get; set; }

            /// <summary> The type of the handler command. </summary>
            [XmlIgnore]
            public Type HandlerType
            {
                get
                {
                    string[] parts = Handler.Split(new[] { ',' }, 2);
                    return Assembly.Load(parts[0].Trim()).GetType(parts[1].Trim(), true);
                }
            }

            /// <summary> Creates the handler command. </summary>
            public ExplorerCommand CreateHandler()
            {
                Type type = HandlerType;
                return (ExplorerCommand)(Param == null ? Activator.CreateInstance(type) : Activator.CreateInstance(type, Param));
            }
        }

        /// <summary> A menu, a header within it, or an entry running the command CommandID. </summary>
        public partial class MenuItem
        {
            [XmlAttribute]
            public string ID { get; set; }

            [XmlAttribute]
            public string Header { get; set; }

            [XmlAttribute]
            public string CommandID { get; set; }

            [XmlElement("MenuItem")]
            public List<MenuItem> MenuItems { get; set; } = new List<MenuItem>();
        }
    }
}
