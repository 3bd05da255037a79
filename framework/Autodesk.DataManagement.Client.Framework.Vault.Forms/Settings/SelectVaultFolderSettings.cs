using System;
using System.Collections.Generic;
using System.Drawing;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings
{
    /// <summary> Settings of the vault folder picker. </summary>
    public class SelectVaultFolderSettings
    {
        public SelectVaultFolderSettings(Connection connection)
        {
            Connection = connection;
            RootFolders = new List<Folder>();
            OptionsExtensibility = new ExtensibilityOptions();
        }

        public Connection Connection { get; private set; }

        /// <summary> The folders the tree starts from. </summary>
        public List<Folder> RootFolders { get; set; }

        public bool AllowNewFolderCreation { get; set; }

        /// <summary> How many levels below the roots are open at first. </summary>
        public int InitialLevelsOfTreeExpansion { get; set; }

        /// <summary> The key the picker's layout is kept under. </summary>
        public string PersistenceKey { get; set; }

        public string HelpContext { get; set; }

        public bool ShowLinkedFolders { get; set; }

        public ExtensibilityOptions OptionsExtensibility { get; private set; }

        /// <summary> The style of a row of the tree. </summary>
        public class RowStyle
        {
            public Color BackColor { get; set; }
            public Color ForeColor { get; set; }
        }

        /// <summary> The caller's say in what may be picked and how rows look. </summary>
        public class ExtensibilityOptions
        {
            /// <summary> Whether the folder (at its path) may be picked; null allows every folder. </summary>
            public Func<Folder, string, bool> CanSelectFolderHandler { get; set; }

            /// <summary> Styles the row of an entity. </summary>
            public Action<RowStyle, IEntity> GetRowStyleHandler { get; set; }
        }
    }
}
