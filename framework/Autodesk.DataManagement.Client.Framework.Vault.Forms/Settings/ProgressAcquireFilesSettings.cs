using System;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Settings;

namespace Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings
{
    /// <summary> The settings of an acquisition that Library.AcquireFiles runs for a window, under a caption. </summary>
    public class ProgressAcquireFilesSettings : AcquireFilesSettings
    {
        public ProgressAcquireFilesSettings(Connection connection, IntPtr parentWindowHandle, string caption, bool useWorkingFolder)
            : base(connection, useWorkingFolder)
        {
            ParentWindowHandle = parentWindowHandle;
            Caption = caption;
        }

        public IntPtr ParentWindowHandle { get; private set; }

        public string Caption { get; private set; }
    }
}
