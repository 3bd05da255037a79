// Stand-in for the .dwg host's automation interop (Autodesk.AutoCAD.Interop): the application
// object the request handlers start to open, save and close a drawing. No host is rebuilt here: the
// application is a plain object that keeps its system variables and preferences, opens a drawing
// file as a document, and saves it back unchanged (the file is rewritten as it is).
using System;
using System.Collections.Generic;
using System.IO;

namespace Autodesk.AutoCAD.Interop
{
    public interface IAcadApplication
    {
        bool Visible { get; set; }
        AcadPreferences Preferences { get; }
        AcadDocument ActiveDocument { get; }
        AcadDocuments Documents { get; }
        void Quit();
    }

    /// <summary> The host's application object, as the automation client creates it. </summary>
    public class AcadApplicationClass : IAcadApplication
    {
        private readonly AcadDocuments m_documents;

        public AcadApplicationClass()
        {
            Preferences = new AcadPreferences();
            m_documents = new AcadDocuments(this);
            m_documents.Add("acad.dwt");
        }

        public IAcadApplication Application
        {
            get { return this; }
        }

        public bool Visible { get; set; }

        public AcadPreferences Preferences { get; private set; }

        public AcadDocument ActiveDocument
        {
            get { return m_documents.Active; }
        }

        public AcadDocuments Documents
        {
            get { return m_documents; }
        }

        /// <summary> The system variables, shared by the documents of the session. </summary>
        internal Dictionary<string, object> Variables { get; } = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public void Quit()
        {
            m_documents.Close();
        }
    }

    public class AcadDocuments
    {
        private readonly AcadApplicationClass m_application;
        private readonly List<AcadDocument> m_open = new List<AcadDocument>();

        internal AcadDocuments(AcadApplicationClass application)
        {
            m_application = application;
        }

        internal AcadDocument Active
        {
            get { return m_open.Count == 0 ? null : m_open[m_open.Count - 1]; }
        }

        /// <summary> A new drawing from the template (a drawing not yet saved). </summary>
        public AcadDocument Add(object template)
        {
            AcadDocument document = new AcadDocument(m_application, null);
            m_open.Add(document);
            return document;
        }

        /// <summary> Opens the drawing file; a missing file fails as the host does. </summary>
        public AcadDocument Open(string name, object readOnly, object password)
        {
            if (!File.Exists(name))
                throw new FileNotFoundException("The drawing can't be opened.", name);
            AcadDocument document = new AcadDocument(m_application, name);
            m_open.Add(document);
            return document;
        }

        /// <summary> Closes every open document without saving. </summary>
        public void Close()
        {
            m_open.Clear();
        }

        internal void Remove(AcadDocument document)
        {
            m_open.Remove(document);
        }
    }

    public partial class AcadDocument
    {
        private readonly AcadApplicationClass m_application;
        private readonly byte[] m_content;

        internal AcadDocument(AcadApplicationClass application, string fullName)
        {
            m_application = application;
            FullName = fullName;
            m_content = fullName == null ? null : File.ReadAllBytes(fullName);
        }

        public string FullName { get; private set; }

        public object GetVariable(string name)
        {
            object value;
            return m_application.Variables.TryGetValue(name, out value) ? value : (short)0;
        }

        public void SetVariable(string name, object value)
        {
            m_application.Variables[name] = value;
        }

        /// <summary> Writes the drawing back to its file (a new drawing has none to write to). </summary>
        public void Save()
        {
            if (FullName == null)
                throw new InvalidOperationException("The drawing has no file name.");
            File.WriteAllBytes(FullName, m_content);
        }

        public void Close(object saveChanges, object fileName)
        {
            if (saveChanges is bool && (bool)saveChanges)
                Save();
            m_application.Documents.Remove(this);
        }
    }

    public class AcadPreferences
    {
        public AcadPreferencesSystem System { get; } = new AcadPreferencesSystem();
        public AcadPreferencesDisplay Display { get; } = new AcadPreferencesDisplay();
        public AcadPreferencesOpenSave OpenSave { get; } = new AcadPreferencesOpenSave();
        public AcadPreferencesFiles Files { get; } = new AcadPreferencesFiles();
    }

    public class AcadPreferencesSystem
    {
        public bool ShowWarningMessages { get; set; } = true;
        public bool EnableStartupDialog { get; set; } = true;
    }

    public class AcadPreferencesDisplay
    {
        public bool LayoutShowPlotSetup { get; set; } = true;
        public bool LayoutCreateViewport { get; set; } = true;
    }

    public class AcadPreferencesOpenSave
    {
        public bool ShowProxyDialogBox { get; set; } = true;
        public bool FullCRCValidation { get; set; }
    }

    public class AcadPreferencesFiles
    {
        public string AltFontFile { get; set; }
        public string ActiveInvProject { get; set; }
    }
}
