using System.Collections.Generic;

namespace Autodesk.DataManagement.Addin.Framework.Currency
{
    public delegate bool ApplicationEventHander();
    public delegate IDocument DocumentCreateEventHandler(IDocumentId id, IFile file);
    public delegate bool DocumentEventHandler(IDocument doc);
    public delegate bool FileEventHandler(IDocument doc, IFile file);
    public delegate bool AssociationEventHander(IDocument doc, IAssociation ass);
    public delegate void SystemEventHandler(object sender, IDocument doc, IFile file);

    /// <summary>
    /// The host side of an add-in: it raises the host's events and unlocks and reloads the files
    /// the host holds open. Each add-in hands its own to Entry.AppConnector.
    /// </summary>
    public interface IAppConnector
    {
        event ApplicationEventHander ApplicationStarted;
        event ApplicationEventHander ApplicationShuttingDown;
        event DocumentCreateEventHandler DocumentOpened;
        event DocumentEventHandler DocumentClosing;
        event DocumentEventHandler DocumentActivated;
        event FileEventHandler FileModified;
        event FileEventHandler FileSaved;
        event AssociationEventHander AssociationAdded;
        event AssociationEventHander AssociationRemoved;

        bool UnlockFile(IFile file);
        void ReloadFiles(IList<IFile> files);
        void ReloadFileAttributes(IFile file);
    }

    /// <summary> The framework's own events (Services.AppListener). </summary>
    public interface IEventDispatcher
    {
        event SystemEventHandler SystemStarted;
        event SystemEventHandler SystemShuttingDown;
        event SystemEventHandler FileModified;
    }

    /// <summary> Usage reporting of the add-in; shut down with the framework. </summary>
    public interface IAnalyticsProvider
    {
        void Uninitialize();
    }
}
