/*
 * Holds the application-wide state: a Root owns the data controller manager, the document manager
 * built on it, the shared Options and the listener that relays events from the host connector.
 * DataControllerManager keeps named controllers with one active. It falls back to a lazily created
 * default controller that shares the Root's Options, and it creates each controller by loading a
 * Vault assembly that sits beside this one. SessionCacheManager follows documents as they open and
 * close. When no open document references a file any more, it asks the active controller to
 * refresh its session for that file.
 */
using Autodesk.DataManagement.Addin.Framework.Currency;
using System;
using System.Collections.Generic;
using System.Reflection;
using Autodesk.DataManagement.Addin.Framework.Utilities;
using Autodesk.DataManagement.Addin.Framework.Configuration;
using Connectivity.Explorer.Framework;

namespace Autodesk.DataManagement.Addin.Framework.Services
{    
	public class Root 
	{
        static Root     _instance;

	    /// <summary>
	    /// The listener is created first because the AppConnector setter and EventDispatcher depend
	    /// on it. When the manager is the built-in type and has no options yet, it is given this
	    /// Root's Options, so its default controller shares them.
	    /// </summary>
	    public Root(string name = "Autodesk Addin", IDataControllerManager dataCtrlManager = null)
		{
            Name = name;
            // AssemblyVersion is null if the version cannot be read.
            Version = Utilities.Application.AssemblyVersion;
            _appListener = new AppListener(this);   // we'll always have a listener

            DataCtrlManager = dataCtrlManager ?? new DataControllerManager();
            DocManager = new DocumentManager(DataCtrlManager);
            Options = new Options();
            var ownManager = DataCtrlManager as DataControllerManager;
            if (ownManager != null && ownManager.RootOptions == null)
                ownManager.RootOptions = Options;

            Options.DialogTitle = name;

            // The library's icon is filled in only when none is set, so an icon the host
            // configured earlier is kept.
            if (Client.Framework.Forms.Library.ApplicationConfiguration.ApplicationIcon == null)
                Client.Framework.Forms.Library.ApplicationConfiguration.ApplicationIcon = Options.Icon;
        }

        public void Init(string name)
        {
            Name = name;
        }

        public void Shutdown()
        {
            // Preferences are saved before the controllers are destroyed; AnalyticsProvider is
            // optional and is skipped when unset.
            Options.Preferences.Save();
            DataCtrlManager.DestroyAll();
            if (AnalyticsProvider != null) AnalyticsProvider.Uninitialize();
        }

        /// <summary>
        /// Name and Version have no backing field here. They live in the library's static
        /// ApplicationConfiguration, so setting them on one Root changes what every Root reports.
        /// </summary>
        public string Name { 
            get { return Client.Framework.Forms.Library.ApplicationConfiguration.ApplicationName; }
            private set { Client.Framework.Forms.Library.ApplicationConfiguration.ApplicationName = value; }
        }

        public Version Version { 
            get { return Client.Framework.Forms.Library.ApplicationConfiguration.ApplicationVersion; }
            private set { Client.Framework.Forms.Library.ApplicationConfiguration.ApplicationVersion = value; }
        }

        public IDocumentManager DocManager { get; private set; }

        IAppConnector _appConnector;
        public IAppConnector AppConnector
        {
            get { return _appConnector; }
            set 
            {
                // An equal connector is ignored. Otherwise the listener is unhooked while the old
                // connector is still stored and hooked again after the new one is stored.
                if (!object.Equals(_appConnector, value))
                {
                    _appListener.UnhookEvents();
                    _appConnector = value;
                    _appListener.HookEvents();
                }
            }
        }
        
        public IAnalyticsProvider AnalyticsProvider {get; set;}

        public IDataControllerManager DataCtrlManager { get; private set; }

        public IEventDispatcher EventDispatcher
        {
	        get { return _appListener; }
        }

        public Options Options { get;  private set; }

        AppListener _appListener;
        /// <summary>
        /// The shared Root is created on first access with the constructor's default name, which
        /// Entry.Init later replaces.
        /// </summary>
        public static Root SharedInstance
        {
            get { return _instance ?? (_instance = new Root()); }
        }
    }

    public class DataControllerManager : IDataControllerManager
    {
        /// <summary>
        /// The map is created in detached mode, so Active may hold a controller that is not in the
        /// map, such as the default one.
        /// </summary>
        ObjectMapWithOneActive<string, IDataController> _controllers = new ObjectMapWithOneActive<string, IDataController>(true);

        /// <summary>
        /// The new controller is added under name and made active; it gets its own fresh Options,
        /// not the Root's.
        /// </summary>
        IDataController IDataControllerManager.CreateAndActivate(string name)
        {
            var ctrl = CreateDataController();
            if (ctrl != null)
            {
                _controllers.Add(name, ctrl);

                _controllers.Active = ctrl;
            }
            return ctrl;
        }

        bool IDataControllerManager.Destroy(string name)
        {
            // An unknown name gives null from Get, so Destroy returns false and changes nothing. A
            // known controller is removed, cleared as active if it was active, and then
            // disconnected.
            var ctrl = _controllers.Get(name);
            if (ctrl != null)
            {
                _controllers.Remove(name);
                if (_controllers.Active == ctrl)
                    _controllers.Active = null;
                ctrl.Disconnect(false);
                return true;
            }
            return false;
        }

        IDataController IDataControllerManager.Get(string name)
        {
            return _controllers.Get(name);
        }

        IDataController IDataControllerManager.Active 
        {
            // When no controller is active, the default one is created on demand, so setting
            // Active to null sends callers back to the default.
            get { return _controllers.Active ?? DefaultDataController; }
            set { _controllers.Active = value; }
        }

        void IDataControllerManager.DestroyAll()
        {
            // Every registered controller and the active one are disconnected, then the map is
            // replaced. Clearing the default controller means the next read of Active creates a
            // fresh default.
            foreach (var item in _controllers.Entries)
            {
                item.Value.Disconnect(false);
            }

            if (_controllers.Active != null)
                _controllers.Active.Disconnect(false);

            _controllers = new ObjectMapWithOneActive<string, IDataController>(true);

            if (_defaultDataController != null)
            {
                _defaultDataController.Disconnect(false);
                _defaultDataController = null;
            }
        }

        IDataController _defaultDataController;

        internal Options RootOptions;

        IDataController DefaultDataController 
        {
            get 
            { 
                if (_defaultDataController == null)
                {
                    _defaultDataController = CreateDataController();
                    // Only the default controller shares the owning Root's Options; controllers made by
                    // CreateAndActivate get their own.
                    _defaultDataController.SystemOptions = RootOptions ?? Root.SharedInstance.Options;
                }
                return _defaultDataController;
            }
        }

        IDataController CreateDataController()
        {
            // The Vault assembly is loaded from this framework assembly's folder, and the
            // controller is created through reflection by its full type name, so that DLL has to
            // sit beside this one.
            var assembly = Assembly.Load(AssemblyName.GetAssemblyName(Utilities.Application.GetFullPath("Autodesk.DataManagement.Addin.Vault.dll")));
            var ctrl = assembly.CreateInstance("Autodesk.DataManagement.Addin.Vault.DataController") as IDataController;
            // Each new controller starts with its own Options; DefaultDataController replaces them
            // with the Root's afterwards.
            ctrl.SystemOptions = new Options();
            return ctrl;
        }
    }

    public class SessionCacheManager
    {
        IDocumentManager _docMgr;
        IDataControllerManager _dataCtrlMgr;
        /// <summary>
        /// These subscriptions to docMgr are made here and are not removed anywhere in this class.
        /// </summary>
        public SessionCacheManager(IDocumentManager docMgr, IDataControllerManager dataCtrlMgr)
        {
            _docMgr = docMgr;
            _dataCtrlMgr = dataCtrlMgr;

            _docMgr.DocumentOpened += OnDocumentOpened;
            _docMgr.DocumentClosed += OnDocumentClosed;
        }

        void OnDocumentOpened(object sender, SingleEventArg<IDocument> arg)
        {
            var doc = arg.Value;
            doc.FileReferenced += FileAddedEventHandler;
            doc.FileDereferenced += FileRemovedEventHandler;
        }

        void OnDocumentClosed(object sender, SingleEventArg<IDocument> arg)
        {
            var doc = arg.Value;
            doc.FileReferenced -= FileAddedEventHandler;
            doc.FileDereferenced -= FileRemovedEventHandler;

            // Closing a document is handled as removing each of its files, so files left in no
            // open document get their session refreshed.
            foreach (var item in doc.AllFiles)
            {
                FileRemovedEventHandler(doc, new SingleEventArg<IFile>(item));
            }
        }

        void FileAddedEventHandler(object sender, SingleEventArg<IFile> arg)
        {
            var file = arg.Value;
        }

        void FileRemovedEventHandler(object sender, SingleEventArg<IFile> arg)
        {
            var doc = sender as IDocument;
            var file = arg.Value;
            // A file still referenced by another open document is left alone. Only when the last
            // reference goes is the session refreshed, with the sending document passed along.
            if (!_docMgr.IsFileReferenced(file))
                _dataCtrlMgr.Active.RefreshSession(file, doc);
        }
    }
}
