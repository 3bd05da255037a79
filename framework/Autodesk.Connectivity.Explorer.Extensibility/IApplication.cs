/*
 * Defines what the running explorer exposes to an extension: its signed-in connection, name, title
 * and icon, its version, the ids of its commands and tab pages, and events around command runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Autodesk.Connectivity.Explorer.Extensibility
{
    /// <summary>The running explorer as an extension sees it.</summary>
    public interface IApplication
    {
        Connection Connection { get; }
        string Name { get; }
        string Title { get; }
        Icon Icon { get; }
        IntPtr GetIconAsIntPtr();
        Version Version { get; }
        IEnumerable<string> CommandIds { get; }
        IEnumerable<string> TabPageIds { get; }
        event EventHandler<CommandBeginEventArgs> CommandBegin;
        event EventHandler<CommandEndEventArgs> CommandEnd;
    }
}
