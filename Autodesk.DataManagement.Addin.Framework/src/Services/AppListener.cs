/*
 * Connects the host application's events, reached through the root's AppConnector, to the
 * framework services held by the root. HookEvents must run before any of the handlers can fire,
 * and UnhookEvents detaches the same set; both do nothing when the root has no connector.
 * Application start, shutdown and file modification are raised again as SystemEventHandler events
 * with the root as sender. Document open, close and activation go straight to the document
 * manager, and association changes go to the document itself.
 */
using Autodesk.DataManagement.Addin.Framework.Currency;

namespace Autodesk.DataManagement.Addin.Framework.Services
{
    public class AppListener : IEventDispatcher
    {
        Root _root;
        public AppListener(Root root)
        {
            _root = root;
        }
        public event SystemEventHandler SystemStarted;
        public event SystemEventHandler SystemShuttingDown;
        public event SystemEventHandler FileModified;

        public void HookEvents()
        {
            if (AppConnector == null)
                return;
            AppConnector.ApplicationStarted += new ApplicationEventHander(OnApplicationStarted);
            AppConnector.ApplicationShuttingDown += new ApplicationEventHander(OnApplicationShuttingDown);
            AppConnector.DocumentOpened += new DocumentCreateEventHandler(OnDocumentOpened);
            AppConnector.DocumentClosing += new DocumentEventHandler(OnDocumentClosing);
            AppConnector.FileModified += new FileEventHandler(OnFileModified);
            AppConnector.FileSaved += new FileEventHandler(OnFileSaved);
            AppConnector.DocumentActivated += new DocumentEventHandler(OnDocumentActivated);
            AppConnector.AssociationAdded += new AssociationEventHander(OnAssoicationAdded);
            AppConnector.AssociationRemoved += new AssociationEventHander(OnAssociationRemoved);
        }
        /// <summary>
        /// Removing freshly built delegates still detaches the handlers added in HookEvents,
        /// because delegates compare equal when they wrap the same method on the same instance.
        /// </summary>
        public void UnhookEvents()
        {
            if (AppConnector == null)
                return;
            AppConnector.ApplicationStarted -= new ApplicationEventHander(OnApplicationStarted);
            AppConnector.ApplicationShuttingDown -= new ApplicationEventHander(OnApplicationShuttingDown);
            AppConnector.DocumentOpened -= new DocumentCreateEventHandler(OnDocumentOpened);
            AppConnector.DocumentClosing -= new DocumentEventHandler(OnDocumentClosing);
            AppConnector.FileModified -= new FileEventHandler(OnFileModified);
            AppConnector.FileSaved -= new FileEventHandler(OnFileSaved);
            AppConnector.DocumentActivated -= new DocumentEventHandler(OnDocumentActivated);
            AppConnector.AssociationAdded -= new AssociationEventHander(OnAssoicationAdded);
            AppConnector.AssociationRemoved -= new AssociationEventHander(OnAssociationRemoved);
        }
        bool OnApplicationStarted()
        {
            if (SystemStarted != null)
                SystemStarted(_root, null, null);

            return true;
        }
        /// <summary>
        /// Subscribers to SystemShuttingDown run before _root.Shutdown is called.
        /// </summary>
        bool OnApplicationShuttingDown()
        {
            if (SystemShuttingDown != null)
                SystemShuttingDown(_root, null, null);

            _root.Shutdown();
            return true;
        }

        /// <summary>
        /// Returns whatever DocManager.Open returns, which may be a document already held for this
        /// id rather than a new one.
        /// </summary>
        IDocument OnDocumentOpened(IDocumentId id, IFile file)
        {
            return DocManager.Open(id, file);
        }

        bool OnDocumentClosing(IDocument doc)
        {
            return DocManager.Close(doc);
        }

        bool OnDocumentActivated(IDocument doc)
        {
            return DocManager.Activate(doc);
        }

        bool OnAssoicationAdded(IDocument doc, IAssociation ass)
        {
            return doc.AddAssociation(ass);
        }
        bool OnAssociationRemoved(IDocument doc, IAssociation ass)
        {
            return doc.RemoveAssociation(ass);
        }
        bool OnFileModified(IDocument doc, IFile file)
        {
            if (FileModified != null)
                FileModified(_root, doc, file);

            return true;
        }
        /// <summary>
        /// The session is refreshed through whichever data controller is active at the moment of
        /// the save, since DataController is looked up on the root on every access.
        /// </summary>
        bool OnFileSaved(IDocument doc, IFile file)
        {
            DataController.RefreshSession(file, doc);
            return true;
        }
        /// <summary>
        /// These properties read from _root on each access instead of caching, so the handlers
        /// reach the root's current services.
        /// </summary>
        IDocumentManager DocManager { get { return _root.DocManager; } }
        IDataController DataController { get { return _root.DataCtrlManager.Active; } }
        IAppConnector AppConnector { get { return _root.AppConnector; } }
    }
}
