/*
 * Holds shortcuts in insertion order and raises ShortcutsChanged after each add or actual removal.
 */
using System;
using System.Collections.Generic;

namespace Connectivity.Explorer.Framework.ShortcutMgr
{
    /// <summary> The user's shortcuts (places in the explorer) that the shortcut commands add. </summary>
    public class ShortcutManager
    {
        private readonly List<Shortcut> m_shortcuts = new List<Shortcut>();

        public IList<Shortcut> Shortcuts
        {
            // The read-only wrapper stays over the live list, so callers see later changes but
            // cannot edit it.
            get { return m_shortcuts.AsReadOnly(); }
        }

        public event EventHandler ShortcutsChanged;

        public void AddShortcutNode(Shortcut shortcut)
        {
            m_shortcuts.Add(shortcut);
            ShortcutsChanged?.Invoke(this, EventArgs.Empty);
        }

        public void RemoveShortcutNode(Shortcut shortcut)
        {
            // Removing a shortcut that is absent raises no event.
            if (m_shortcuts.Remove(shortcut))
                ShortcutsChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
