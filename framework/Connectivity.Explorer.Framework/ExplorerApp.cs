using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Xml;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Common;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// The explorer application: its main window, command configuration and explorer object types.
    /// The running instance is ExplorerApp.Application.
    /// </summary>
    public abstract partial class ExplorerApp : Connectivity.Common.ApplicationClass
    {
        private static readonly List<string> s_designDocumentExtensions = new List<string>();
        private string m_title;

        public static ExplorerApp Application
        {
            get { return CommonApp.Instance as ExplorerApp; }
        }

        public static ExplorerApp Instance
        {
            get { return Application; }
        }

        /// <summary> True in the Vault Office edition. </summary>
        public static bool IsVaultOffice { get; protected set; }

        /// <summary> True in the Vault Professional edition (its application class sets it). </summary>
        public static bool IsVaultProfessional { get; protected set; }

        /// <summary>
        /// Reads the design-document extensions from an embedded XML of the assembly:
        /// &lt;ApplicationExtensionLists&gt;&lt;DesignDocument&gt;&lt;Extension&gt;.dwg&lt;/Extension&gt;...
        /// </summary>
        public static void LoadDesignDocumentExtensionList(Assembly assembly, string resourceName)
        {
            using (Stream stream = assembly.GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                    throw new ArgumentException("The extension list " + resourceName + " is not in " + assembly.GetName().Name + ".");
                XmlDocument document = new XmlDocument();
                document.Load(stream);
                foreach (XmlNode node in document.SelectNodes("/ApplicationExtensionLists/DesignDocument/Extension"))
                {
                    string extension = node.InnerText.Trim().ToLowerInvariant();
                    if (!s_designDocumentExtensions.Contains(extension))
                        s_designDocumentExtensions.Add(extension);
                }
            }
        }

        /// <summary> Whether the file name has a design-document extension. </summary>
        public static bool IsDesiginDocument(string fileName)
        {
            return s_designDocumentExtensions.Contains(Path.GetExtension(fileName ?? string.Empty).ToLowerInvariant());
        }

        protected ExplorerApp()
        {
            CommandConfiguration = new CommandConfiguration();
            ExplorerTypeManager = new ExplorerTypeManager();
        }

        public ExplorerForm ExplorerForm { get; protected set; }

        public CommandConfiguration CommandConfiguration { get; private set; }

        public ExplorerTypeManager ExplorerTypeManager { get; private set; }

        public string ProductNameNoVersion { get; set; }

        public string LandingPageURL { get; set; }

        /// <summary> The main window's title. </summary>
        public string Title
        {
            get { return m_title; }
            set
            {
                m_title = value;
                if (ExplorerForm != null)
                    ExplorerForm.Text = value;
            }
        }

        /// <summary> Raised once the main window has been created and filled. </summary>
        public event EventHandler ShellWindowLoaded;

        /// <summary> Raised when the application is about to exit; Cancel keeps it running. </summary>
        public event CancelEventHandler ApplicationExiting;

        /// <summary> The signed-in connection, or null. </summary>
        public abstract Connection GetVdfConnection();

        public abstract void ShowAboutDialog();

        /// <summary> Gives a fixed item of the main window (toolbar button) a command; null removes the item. </summary>
        public void SetFrameworkItemCommand(ExplorerForm.FrameworkItem item, ExplorerCommand command)
        {
            ExplorerForm.SetFrameworkItemCommand(item, command);
        }

        /// <summary> Reloads the navigation and the main view, e.g. after sign-in or sign-out (not once the window has closed). </summary>
        public void RefreshForm()
        {
            if (ExplorerForm != null && !ExplorerForm.IsDisposed)
                ExplorerForm.RefreshForm();
        }

        protected void OnShellWindowLoaded()
        {
            ShellWindowLoaded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary> Asks the ApplicationExiting handlers; true when none cancelled. </summary>
        protected internal bool OnApplicationExiting()
        {
            CancelEventArgs e = new CancelEventArgs();
            ApplicationExiting?.Invoke(this, e);
            return !e.Cancel;
        }
    }
}
