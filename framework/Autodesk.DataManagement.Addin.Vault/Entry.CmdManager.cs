namespace Autodesk.DataManagement.Addin.Vault
{
    public static partial class Entry
    {
        private static readonly Command.CommandList s_cmdManager = new Command.CommandList();

        /// <summary> The commands the add-ins show. </summary>
        public static Command.CommandList CmdManager
        {
            get { return s_cmdManager; }
        }

        /// <summary> The font of the add-in's dialogs (the host's). </summary>
        public static System.Drawing.Font AppFont
        {
            get { return Autodesk.DataManagement.Addin.Framework.Entry.AppFont; }
            set { Autodesk.DataManagement.Addin.Framework.Entry.AppFont = value; }
        }
    }
}
