/*
 * Contract for a menu configuration reader, which XmlConfigReader initializes with Init before
 * each query.
 */
using System.Collections.Generic;

namespace myMenu.Config
{
    public interface IContextMenuXmlReader
    {
        IEnumerable<CommandSite> GetCommandSites();

        List<string> GetSuppressMenuItems();

        void Init();
    }
}
