/*
 * Holds one static shortcut manager, created when the class initializes, so every caller of the
 * property shares the same instance.
 */
namespace Connectivity.Explorer.Framework
{
    public abstract partial class ExplorerApp
    {
        private static readonly ShortcutMgr.ShortcutManager s_shortcutMgr = new ShortcutMgr.ShortcutManager();

        /// <summary> The user's shortcuts. </summary>
        public static ShortcutMgr.ShortcutManager ShortcutMgr
        {
            get { return s_shortcutMgr; }
        }
    }
}
