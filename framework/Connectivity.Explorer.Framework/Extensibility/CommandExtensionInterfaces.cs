using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Connectivity.Explorer.Framework
{
    /// <summary> Told when an explorer command begins and ends (registered as a service by the extension runtime). </summary>
    public interface ICommandEvents
    {
        void FireCommandBeginEvent(string commandName);
        void FireCommandEndEvent(string commandName);
    }

    /// <summary> Takes over adding and deleting custom entities; false: the explorer's own behaviour runs. </summary>
    public interface ICustomEntityHandler
    {
        bool AddCustomEntityCommand(string custonEntityType, ExplorerCommandContext context);
        bool DeleteCustomEntityCommand(string custonEntityType, ExplorerCommandContext context);
    }

    /// <summary> Receives the selection changes of extension tabs. </summary>
    public interface ICommandExtensionTabEventDispatcher
    {
        void SendSelectionChanged(string id, UserControl userControlInstance, IExplorerObject selectedObject);
    }

    /// <summary> A detail pane that takes extension tabs. </summary>
    public interface ICommandExtensionTabHost
    {
        string HostName { get; }
        string[] ExistingTabNames { get; }
        string[] HiddenEntityTypes { get; set; }
        void AddTabPage(string id, string label, Type userControlType, string entityClassSubType, ICommandExtensionTabEventDispatcher dispatcher);
        void ReplaceTabPage(string replaces, string id, string label, Type userControlType, ICommandExtensionTabEventDispatcher dispatcher);
    }

    /// <summary> The detail panes that take extension tabs, by the name of the type they show ("File", "Folder", ...). </summary>
    public static partial class TabManager
    {
        private static readonly Dictionary<string, ICommandExtensionTabHost> s_tabHosts = new Dictionary<string, ICommandExtensionTabHost>();

        public static Dictionary<string, ICommandExtensionTabHost> TabHosts
        {
            get { return s_tabHosts; }
        }
    }

    /// <summary> An explorer object that tells extensions its type, label and id. </summary>
    public interface ICommandExtensionSelectionIdProvider
    {
        string TypeName { get; }
        string SubTypeName { get; }
        string Label { get; }
        long Id { get; }
    }
}
