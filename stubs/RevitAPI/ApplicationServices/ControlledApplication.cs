// Plain stand-in for the Autodesk.Revit.* host API: the application as an add-in sees it during
// start-up; its events are the stand-in Application's events.
using System;
using Autodesk.Revit.DB.Events;

namespace Autodesk.Revit.ApplicationServices
{
    public class ControlledApplication
    {
        private readonly Application _application;

        /// <summary>
        /// This constructor is public and wraps a given Application, whereas in Revit the host
        /// builds the ControlledApplication and hands it to an add-in at start-up.
        /// </summary>
        public ControlledApplication(Application application) { _application = application; }

        public string VersionNumber { get { return _application.VersionNumber; } }

        public event EventHandler<DocumentOpenedEventArgs> DocumentOpened { add { _application.DocumentOpened += value; } remove { _application.DocumentOpened -= value; } }
        public event EventHandler<DocumentCreatedEventArgs> DocumentCreated { add { _application.DocumentCreated += value; } remove { _application.DocumentCreated -= value; } }
        public event EventHandler<DocumentClosingEventArgs> DocumentClosing { add { _application.DocumentClosing += value; } remove { _application.DocumentClosing -= value; } }
        public event EventHandler<DocumentClosedEventArgs> DocumentClosed { add { _application.DocumentClosed += value; } remove { _application.DocumentClosed -= value; } }
        public event EventHandler<DocumentSavedEventArgs> DocumentSaved { add { _application.DocumentSaved += value; } remove { _application.DocumentSaved -= value; } }
        public event EventHandler<DocumentSavingAsEventArgs> DocumentSavingAs { add { _application.DocumentSavingAs += value; } remove { _application.DocumentSavingAs -= value; } }
        public event EventHandler<DocumentSavedAsEventArgs> DocumentSavedAs { add { _application.DocumentSavedAs += value; } remove { _application.DocumentSavedAs -= value; } }
        public event EventHandler<DocumentChangedEventArgs> DocumentChanged { add { _application.DocumentChanged += value; } remove { _application.DocumentChanged -= value; } }
        public event EventHandler<DocumentSynchronizedWithCentralEventArgs> DocumentSynchronizedWithCentral { add { _application.DocumentSynchronizedWithCentral += value; } remove { _application.DocumentSynchronizedWithCentral -= value; } }
    }
}
