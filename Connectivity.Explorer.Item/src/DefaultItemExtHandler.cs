/*
 * Turns an extension command name into a handler object: "item.paste" yields a new
 * ItemPasteHandler and any other name yields null.
 */
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Item
{
    public class DefaultItemExtHandler : IExtHandler
    {
        public const string ITEM_PASTE_EXT_HANDLER = "item.paste";

        public DefaultItemExtHandler() { }

        /// <summary>
        /// The filename and fileClass arguments are not used; the result depends only on command,
        /// through GetDefaultCommandHandler.
        /// </summary>
        public object GetCommandHandler(string command, string filename, string fileClass)
        {
            return GetDefaultCommandHandler(command);
        }

        public object GetDefaultCommandHandler(string command)
        {
            if (command == ITEM_PASTE_EXT_HANDLER)
            {
                return new ItemPasteHandler();
            }

            return null;
        }
    }
}
