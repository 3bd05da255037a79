/*
 * Fixed English texts for the add-ins' ribbon tab, its buttons and the add-files tree's menus,
 * each returned by a static property that takes no input. The image properties build a fresh blank
 * square bitmap on every read instead of holding one, so two reads never return the same object.
 * Only two sizes occur: 32 pixels for the large ribbon images and 16 pixels for those named _16.
 */
using System.Drawing;

namespace Autodesk.Vault.EdmAddInSDK.Resources
{
    /// <summary>
    /// The texts and images the add-ins share: the ribbon tab and its buttons, and the menus of the
    /// add-files tree. The images are blank placeholders.
    /// </summary>
    public static class Resources
    {
        public static string RibbonTabName { get { return "Vault"; } }

        /// <summary>
        /// Each command has up to three texts: the button caption, a short tooltip and a longer
        /// description; Options has a tooltip but no long description, and Help only a caption.
        /// </summary>
        public static string GoToVaultRibbonBarText { get { return "Go To Vault"; } }
        public static string GoToVaultToolTip { get { return "Opens the vault client."; } }
        public static string GoToVaultLongDescription { get { return "Opens the vault client at the active document's folder."; } }

        /// <summary>
        /// The Add to Vault caption is separate from the two commands that follow, Add Files and
        /// Add Folder, which each have their own caption, tooltip and description.
        /// </summary>
        public static string AddToVaultRibbonBarText { get { return "Add to Vault"; } }
        public static string AddFilesToVaultRibbonBarText { get { return "Add Files"; } }
        public static string AddFilesToVaultToolTip { get { return "Adds files to the vault."; } }
        public static string AddFilesLongDescription { get { return "Adds the selected files, with the files they reference, to the vault."; } }
        public static string AddFolderToVaultRibbonBarText { get { return "Add Folder"; } }
        public static string AddFolderToVaultToolTip { get { return "Adds a folder to the vault."; } }
        public static string AddFolderLongDescription { get { return "Adds the files of a folder, with the files they reference, to the vault."; } }

        public static string OptionsRibbonBarText { get { return "Options"; } }
        public static string OptionsToolTip { get { return "Sets the add-in's options."; } }
        public static string HelpRibbonBarText { get { return "Help"; } }

        /// <summary>
        /// These six captions are the menu entries of the add-files tree, not of the ribbon.
        /// </summary>
        public static string Check { get { return "Check"; } }
        public static string Uncheck { get { return "Uncheck"; } }
        public static string CheckAll { get { return "Check All"; } }
        public static string UncheckAll { get { return "Uncheck All"; } }
        public static string ExpandAll { get { return "Expand All"; } }
        public static string CollapseAll { get { return "Collapse All"; } }

        /// <summary>
        /// A new bitmap is made on each get, so callers holding one get no change if another reads
        /// the property again.
        /// </summary>
        public static Bitmap VaultExplorer { get { return Blank(32); } }
        public static Bitmap OpenFromVault { get { return Blank(32); } }
        public static Bitmap Options_16 { get { return Blank(16); } }
        public static Bitmap HelpTopics_16 { get { return Blank(16); } }

        /// <summary>
        /// Builds a square bitmap of the given side with nothing drawn on it; Blank(32) gives 32 by
        /// 32, Blank(16) gives 16 by 16.
        /// </summary>
        private static Bitmap Blank(int size)
        {
            return new Bitmap(size, size);
        }
    }
}
