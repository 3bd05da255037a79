/*
 * Wraps a Vault Explorer command context and its application in proxies that forward most members
 * to the wrapped objects. The context proxy takes a one-time copy of the current selection when it
 * is built. It creates its application proxy only when Application is first read.
 */
using Autodesk.Connectivity.Explorer.Extensibility;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using log4net;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Management.Automation;
using PropertyDefinition = Autodesk.Connectivity.WebServices.PropertyDefinition;

namespace myMenu
{
    public class CommandContextProxy : ICommandContext
    {
        private readonly ICommandContext _ctx;
        private ApplicationProxy _app;

        private readonly IEnumerable<ISelection> _currentSelectionSet;


        /// <summary>
        /// Copies the current selection into a list once, so later reads return the selection as it
        /// was at construction. A null selection becomes an empty sequence.
        /// </summary>
        public CommandContextProxy(ICommandContext ctx)
        {
            _ctx = ctx;

            _currentSelectionSet = _ctx.CurrentSelectionSet == null
                ? Enumerable.Empty<ISelection>()
                : _ctx.CurrentSelectionSet.ToList();
        }

        /// <summary>
        /// Builds the application proxy on first access and returns that same cached instance on
        /// every later access.
        /// </summary>
        public IApplication Application => _app ?? (_app = new ApplicationProxy(_ctx.Application));

        public IEnumerable<ISelection> CurrentSelectionSet => _currentSelectionSet;


        /// <summary>
        /// Unlike CurrentSelectionSet, this and the next two selection sets are read from the
        /// wrapped context on each access rather than copied.
        /// </summary>
        public IEnumerable<ISelection> ViewSelectionSet => _ctx.ViewSelectionSet;

        public IEnumerable<ISelection> NavSelectionSet => _ctx.NavSelectionSet;

        public IEnumerable<ISelection> PreviewSelectionSet => _ctx.PreviewSelectionSet;

        /// <summary>
        /// Write-only, and passed straight to the wrapped context.
        /// </summary>
        public bool ForceRefresh
        {
            set { _ctx.ForceRefresh = value; }
        }

        public LocationContext GoToLocation
        {
            set { _ctx.GoToLocation = value; }
        }
    }

    /// <summary>
    /// Forwards the icon, identity and id lists to the wrapped IApplication on each access.
    /// </summary>
    public class ApplicationProxy : IApplication
    {
        private IApplication _app;

        public ApplicationProxy(IApplication app)
        {
            _app = app;
        }

        public IntPtr GetIconAsIntPtr()
        {
            return _app.GetIconAsIntPtr();
        }

        public Connection Connection { get; private set; }


        public IEnumerable<string> CommandIds => _app.CommandIds;

        public IEnumerable<string> TabPageIds => _app.TabPageIds;

        public string Name => _app.Name;

        public string Title => _app.Title;

        public Version Version => _app.Version;

        public Icon Icon => _app.Icon;

        

        public event EventHandler<CommandBeginEventArgs> CommandBegin;
        public event EventHandler<CommandEndEventArgs> CommandEnd;
    }
}
