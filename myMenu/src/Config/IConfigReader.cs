/*
 * Contract for supplying configured command sites and the command identifiers to hide from menus.
 */
using System.Collections.Generic;

namespace myMenu.Config
{
    public interface IConfigReader
    {
        IEnumerable<CommandSite> GetSitesAndCommandsFromMenuConfig();
        IEnumerable<string> GetCommandsToHideFromMenuConfig();
    }
}
