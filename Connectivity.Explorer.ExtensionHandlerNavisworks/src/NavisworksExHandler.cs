/*
 * Hands out command handlers for this extension: GetCommandHandler answers only the
 * document.rename command, returning a new RenameExtensionHandler, and returns null for every
 * other command whatever the file name or class.
 */
using System;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using PluginDbOpNode = Connectivity.Explorer.Document.PluginOperationNode;


namespace Connectivity.Explorer.ExtensionHandlerNavisworks
{
    public class NavisworksExHandler : IExtHandler
    {
        public NavisworksExHandler() { }

        public Object GetCommandHandler(string command, string filename, string fileClass)
        {
            if (command == "document.rename")
                return new RenameExtensionHandler();

            return null;
        }

        public Object GetDefaultCommandHandler(string command)
        {
            return ((IExtHandler)new DefaultExtHandler()).GetDefaultCommandHandler(command);
        }
    }
}
