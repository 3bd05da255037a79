// Plain stand-in for the Autodesk.Revit.* host's user-interface API: the add-in entry points, the
// running application as commands see it, and its start-up view with the ribbon.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public enum Result { Failed = -1, Succeeded = 0, Cancelled = 1 }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public interface IExternalCommandAvailability
    {
        bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories);
    }

    public class ExternalCommandData
    {
        public ExternalCommandData(UIApplication application) { Application = application; }
        public UIApplication Application { get; }
        public IDictionary<string, string> JournalData { get; } = new Dictionary<string, string>();
    }

    public class UIDocument
    {
        public UIDocument(Document document) { Document = document; }
        public Document Document { get; }

        /// <summary> Setting marks the view active="true" in the model. </summary>
        public View ActiveView
        {
            get { return Document.ActiveView; }
            set
            {
                foreach (System.Xml.Linq.XElement view in Document.Xml.Root.Elements("View"))
                {
                    view.SetAttributeValue("active", view == value.Xml ? "true" : null);
                }
            }
        }

        public Selection.Selection Selection { get; } = new Selection.Selection();
        public void SaveAs() { Document.Save(); }

        /// <summary> A type of this model can be placed. </summary>
        public bool CanPlaceElementType(ElementType elementType) { return elementType.IsValidObject && elementType.Document.PathName == Document.PathName; }

        /// <summary> Placing the type after the command: the stand-in places one instance of it. </summary>
        public void PostRequestForElementTypePlacement(ElementType elementType)
        {
            Document.AddElement("FamilyInstance", new System.Xml.Linq.XAttribute("typeId", elementType.Id.Value));
        }
    }

    /// <summary>
    /// The running host: its application, the active document and the ribbon the add-ins built.
    /// </summary>
    public class UIApplication
    {
        private readonly Ribbon _ribbon;

        public UIApplication(Application application) : this(application, new Ribbon()) { }

        internal UIApplication(Application application, Ribbon ribbon)
        {
            Application = application;
            _ribbon = ribbon;
        }

        public Application Application { get; }

        /// <summary>The most recently opened document that is still open.</summary>
        public UIDocument ActiveUIDocument
        {
            get
            {
                Document document = Application.Documents.LastOrDefault();
                return document == null ? null : new UIDocument(document);
            }
        }

        public UIDocument OpenAndActivateDocument(string fileName)
        {
            return new UIDocument(Application.OpenDocumentFile(fileName));
        }

        public UIDocument OpenAndActivateDocument(ModelPath modelPath, OpenOptions openOptions, bool detachAndPrompt)
        {
            return new UIDocument(Application.OpenDocumentFile(modelPath, openOptions));
        }

        public List<RibbonPanel> GetRibbonPanels(string tabName) { return _ribbon.GetPanels(tabName); }
    }

    /// <summary>
    /// The host as an add-in's start-up sees it.
    /// </summary>
    public class UIControlledApplication
    {
        private readonly Ribbon _ribbon = new Ribbon();

        public UIControlledApplication(Application application)
        {
            ControlledApplication = new ControlledApplication(application);
            UIApplication = new UIApplication(application, _ribbon);
        }

        public ControlledApplication ControlledApplication { get; }

        /// <summary>The running application with the same ribbon, for handing to commands.</summary>
        public UIApplication UIApplication { get; }

        public event EventHandler<Events.DialogBoxShowingEventArgs> DialogBoxShowing;
        public event EventHandler<Events.ApplicationClosingEventArgs> ApplicationClosing;

        public void CreateRibbonTab(string tabName) { _ribbon.CreateTab(tabName); }

        public RibbonPanel CreateRibbonPanel(string tabName, string panelName) { return _ribbon.CreatePanel(tabName, panelName); }

        public List<RibbonPanel> GetRibbonPanels(string tabName) { return _ribbon.GetPanels(tabName); }

        /// <summary>Lets the add-ins answer a dialog; returns the result a handler overrode with, else 0.</summary>
        public int ShowDialog(string dialogId)
        {
            var args = new Events.DialogBoxShowingEventArgs(dialogId);
            DialogBoxShowing?.Invoke(this, args);
            return args.OverriddenResult;
        }

        /// <summary>Tells the add-ins the host is closing.</summary>
        public void Close()
        {
            ApplicationClosing?.Invoke(this, new Events.ApplicationClosingEventArgs());
        }
    }

    internal class Ribbon
    {
        private readonly Dictionary<string, List<RibbonPanel>> _tabs = new Dictionary<string, List<RibbonPanel>>();

        public void CreateTab(string tabName)
        {
            if (_tabs.ContainsKey(tabName))
            {
                throw new Exceptions.ArgumentException("The tab already exists: " + tabName);
            }
            _tabs.Add(tabName, new List<RibbonPanel>());
        }

        public RibbonPanel CreatePanel(string tabName, string panelName)
        {
            List<RibbonPanel> panels;
            if (!_tabs.TryGetValue(tabName, out panels))
            {
                throw new Exceptions.ArgumentException("No such tab: " + tabName);
            }
            var panel = new RibbonPanel(panelName);
            panels.Add(panel);
            return panel;
        }

        public List<RibbonPanel> GetPanels(string tabName)
        {
            List<RibbonPanel> panels;
            return _tabs.TryGetValue(tabName, out panels) ? panels.ToList() : new List<RibbonPanel>();
        }
    }
}
