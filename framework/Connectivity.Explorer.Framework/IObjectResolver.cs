using System.Collections.Generic;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// Turns the addresses of one kind of explorer object (its URI schemes) into objects and back,
    /// for links, shortcuts and automation.
    /// </summary>
    public interface IObjectResolver
    {
        string[] URISchemes { get; }

        IExplorerObject ResolveObject(string uri);

        string GetObjectURI(IExplorerObject current, IExplorerObject container);

        ImageInfo ResolveObjectImage(string uri, string metaData);
    }

    /// <summary> An object that can be kept as a shortcut. </summary>
    public interface IExplorerShortcut
    {
        ImageInfo GetImage();

        bool CanCreateShortcut(IExplorerTreenode source, IExplorerObject explorerObject);

        ShortcutMgr.Shortcut CreateShortcut(IExplorerTreenode source, IExplorerObject explorerObject);
    }

    /// <summary> One request from outside the program to show an object, by its number. </summary>
    public class AutomationOperation
    {
        public AutomationOperation(string objectId)
        {
            ObjectID = objectId;
        }

        public string ObjectID { get; private set; }
    }

    /// <summary> Carries out automation requests for one kind of object. </summary>
    public interface IAutomationHandler
    {
        void Execute(AutomationOperation operation);
    }

    /// <summary> The automation handlers by name, as the plug-ins register them. </summary>
    public static class AutomationOperations
    {
        private static readonly Dictionary<string, IAutomationHandler> s_handlers = new Dictionary<string, IAutomationHandler>();

        public static void RegisterHandler(string name, IAutomationHandler handler)
        {
            s_handlers[name] = handler;
        }
    }

    /// <summary> The data a control works on, of one kind (the item data, the change orders, …). </summary>
    public interface IExplorerDataModel
    {
    }

    /// <summary> A view that hands out the data models it works on. </summary>
    public interface IExplorerDataProvider
    {
        IExplorerDataModel DataModel(System.Type dataModelType);
    }
}
