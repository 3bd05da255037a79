/*
 * Drives a hidden AutoCAD COM instance to open, save and close a drawing while some application
 * settings are temporarily overridden. The App property creates the instance on first use. While
 * doing so it removes any LaunchPad.arx line from an Acadm\desktop.rx file next to the located
 * executable, then writes the original text back. CreateApplication stores six system variables in
 * m_systemVariable before overwriting them. When VaultProjectFilePath is non-empty, the first
 * FileOpenSaveAndClose also saves and replaces the active Inventor project and VIEWUPDATEAUTO.
 * CleanUp must follow use: it writes the saved values back through a fresh template document, then
 * quits the instance.
 */
using System;
using System.Runtime.InteropServices; // for call MessageFilter
using Connectivity.Request.Document.Shared.Utils;
using System.IO;
using System.Collections.Generic;

using Autodesk.AutoCAD.Interop;

namespace Connectivity.Request.ExtensionHandler.Autocad.Internal
{
    internal class AutocadApplication : IAutocadApplication
    {
        #region Members
        /// <summary>
        /// The COM class created by CreateApplication. m_acadApp below is its Application object;
        /// it stays null until App first runs and becomes null again after CleanUp.
        /// </summary>
        AcadApplicationClass m_acadAppClass;
        IAcadApplication m_acadApp;
        private const string CMDDIA = "CMDDIA";
        private const string EXPERT = "EXPERT";
        private const string FILEDIA = "FILEDIA";
        private const string SSLOCATE = "SSLOCATE";
        private const string PROXYNOTICE = "PROXYNOTICE";
        private const string BACKGROUNDPLOT = "BACKGROUNDPLOT";
        private const string VIEWUPDATEAUTO = "VIEWUPDATEAUTO";
        /// <summary>
        /// Set once the project and VIEWUPDATEAUTO overrides are applied. It stops them being
        /// reapplied and tells RollbackSynergySpecificVariables whether there is anything to undo.
        /// </summary>
        private bool m_initializedSynergySystemVariables = false;
        /// <summary>
        /// Active Inventor project as read before the override, written back on rollback.
        /// </summary>
        private string m_synergyActiveInvProject;
        /// <summary>
        /// Passed where a COM method's optional argument is left unspecified.
        /// </summary>
        private object m_missingValue = Type.Missing;
        /// <summary>
        /// Original system variable values keyed by name, filled by GetVariables and
        /// GetSynergySpecificVariables and read by the rollbacks. Dictionary.Add throws on a
        /// duplicate key, so this must be cleared, as CleanUpApplication does, before a new
        /// instance captures values again.
        /// </summary>
        private Dictionary<string, object> m_systemVariable = new Dictionary<string, object>();
        #endregion Members
        
        #region Constructor/Destructor
        public AutocadApplication()
        {
            // Empty means no project switch: InitializeSynergySpecificVariables skips the
            // overrides while the path is empty.
            this.VaultProjectFilePath = string.Empty;
        }
        #endregion

        /// <summary>
        /// Reading App launches AutoCAD as a side effect, so this returns true once an instance
        /// exists. A failure during creation surfaces as the exception thrown by App rather than as
        /// false.
        /// </summary>
        public bool IsInstalled()
        {
            try
            {
                if (App != null)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Applies the project overrides before opening so they are in effect when the drawing
        /// loads. It then opens the file writable, saves it, closes it without a second save and
        /// closes any other open documents. Exceptions go to the caller.
        /// </summary>
        public void FileOpenSaveAndClose(string fileFullPath)
        {
            FileInfo fileInfo = new FileInfo(fileFullPath);
            try
            {
                InitializeSynergySpecificVariables();

                // Clears read-only and other attributes so Save can write the file; Refresh
                // reloads the cached state after the change.
                fileInfo.Attributes = FileAttributes.Normal;
                fileInfo.IsReadOnly = false;
                fileInfo.Refresh();

                // Arguments are the path, ReadOnly false and no password.
                AcadDocument objDoc = this.App.Documents.Open(fileInfo.FullName, false, null) as AcadDocument;
                objDoc.Save();
                // SaveChanges is false because the document was just saved; the optional file name
                // is left as Type.Missing.
                objDoc.Close(false,m_missingValue);
                this.App.Documents.Close();
            }
            finally
            {
                // FileInfo keeps the path it was given, so in practice this delete only fires if
                // the full name differs from the full form of the input path.
                if (File.Exists(fileInfo.FullName) && fileInfo.FullName != Path.GetFullPath(fileFullPath))
                    File.Delete(fileInfo.FullName);
            }
        }

        public void CleanUp()
        {
            CleanUpApplication();
        }

        /// <summary>
        /// File path of Vault project to update the settings
        /// </summary>
        public string VaultProjectFilePath
        {
            get;
            set;
        }

        /// <summary>
        /// Creates the instance only when none exists. Any exception from locating the install,
        /// editing desktop.rx or creating the instance is replaced by one carrying
        /// Resource.ApplicationError. The finally block writes desktop.rx back whenever it was
        /// changed.
        /// </summary>
        private IAcadApplication App
        {
            get
            {
                if (m_acadApp != null)
                {
                    return m_acadApp;
                }

                // True only when a LaunchPad.arx line was found and desktop.rx was rewritten
                // without it; it gates the restore in finally.
                bool commentInRx = false;
                // Every line is collected here unchanged so the original file can be restored.
                string desktopContent = string.Empty;
                string rxFilePath = string.Empty;
                try
                {
                    MachineApplicationInfo m_machineInfoACADElectrical = AcadApplicationLocations.GetAutoCADMechanicalInstallInfo(null);
                    string exePath = m_machineInfoACADElectrical?.ExePath;

                    if (!string.IsNullOrEmpty(exePath))
                    {
                        // Keeps the executable's folder, including its trailing backslash: an
                        // exePath of C:\A\acad.exe gives C:\A\Acadm\desktop.rx. With no backslash
                        // LastIndexOf gives -1, so the path becomes the relative Acadm\desktop.rx.
                        rxFilePath = exePath.Substring(0, exePath.LastIndexOf("\\") + 1) + @"Acadm\desktop.rx";
                        if (File.Exists(rxFilePath))
                        {
                            string newDesktopContent = string.Empty;
                            using (StreamReader rxFileReader = new StreamReader(rxFilePath))
                            {
                                string line;
                                while ((line = rxFileReader.ReadLine()) != null)
                                {
                                    // The match is case-insensitive after trimming, so a line of "
                                    // launchpad.ARX " is also left out of the new content.
                                    if (string.Compare(line.Trim(), "LaunchPad.arx", true) != 0)
                                    {
                                        newDesktopContent += line;
                                        newDesktopContent += Environment.NewLine;
                                    }
                                    else
                                        commentInRx = true;
                                    // Lines are rejoined with Environment.NewLine, so the restored
                                    // file uses that line ending throughout.
                                    desktopContent += line;
                                    desktopContent += Environment.NewLine;
                                }
                            }

                            if (commentInRx)
                            {
                                using (StreamWriter rxFileWriter = new StreamWriter(rxFilePath, false))
                                {
                                    rxFileWriter.Write(newDesktopContent);
                                }
                            }
                        }
                    }

                    // The instance is created while the filtered desktop.rx is on disk, before
                    // finally restores it.
                    CreateApplication();
                }
                catch (Exception)
                {
                    throw new Exception(Resource.ApplicationError);
                }
                finally
                {
                    if (commentInRx)
                    {
                        using (StreamWriter rxFileWriter = new StreamWriter(rxFilePath, false))
                        {
                            rxFileWriter.Write(desktopContent);
                        }
                    }
                }

                return m_acadApp;
            }
        }

        /// <summary>
        /// Hides the instance and turns off prompts. GetVariables must run before SetVariables so
        /// the original values are stored before they are overwritten.
        /// </summary>
        private void CreateApplication()
        {
            m_acadAppClass = new AcadApplicationClass();
            m_acadApp = m_acadAppClass.Application;

            // Set the Visible property to false
            m_acadApp.Visible = false;
            m_acadApp.Preferences.System.ShowWarningMessages = false;
            m_acadApp.Preferences.System.EnableStartupDialog = false;
            m_acadApp.Preferences.Display.LayoutShowPlotSetup = false;
            m_acadApp.Preferences.Display.LayoutCreateViewport = false;
            m_acadApp.Preferences.OpenSave.ShowProxyDialogBox = false;
            m_acadApp.Preferences.OpenSave.FullCRCValidation = true;
            m_acadApp.Preferences.Files.AltFontFile = "simplex.shx"; // To fix substitute font prompt
            GetVariables();
            SetVariables();
        }

        /// <summary>
        /// Reads from ActiveDocument, so a document must be open when the instance starts.
        /// </summary>
        private void GetVariables()
        {
            m_systemVariable.Add(CMDDIA, this.m_acadApp.ActiveDocument.GetVariable(CMDDIA));
            m_systemVariable.Add(EXPERT, this.m_acadApp.ActiveDocument.GetVariable(EXPERT));
            m_systemVariable.Add(FILEDIA, this.m_acadApp.ActiveDocument.GetVariable(FILEDIA));
            m_systemVariable.Add(SSLOCATE, this.m_acadApp.ActiveDocument.GetVariable(SSLOCATE));
            m_systemVariable.Add(PROXYNOTICE, this.m_acadApp.ActiveDocument.GetVariable(PROXYNOTICE));
            m_systemVariable.Add(BACKGROUNDPLOT, this.m_acadApp.ActiveDocument.GetVariable(BACKGROUNDPLOT));
        }

        /// <summary>
        /// Skipped after the first success and whenever VaultProjectFilePath is empty; the App
        /// check may itself launch AutoCAD.
        /// </summary>
        private void InitializeSynergySpecificVariables()
        {
            if (!m_initializedSynergySystemVariables && !string.IsNullOrEmpty(VaultProjectFilePath) && App != null)
            {
                GetSynergySpecificVariables();
                SetSynergySpecificVariables();
                m_initializedSynergySystemVariables = true;
            }
        }

        private void GetSynergySpecificVariables()
        {
            try
            {
                m_synergyActiveInvProject = m_acadApp.Preferences.Files.ActiveInvProject;

                // Added only when absent, so a repeat initialization against the same dictionary
                // does not hit a duplicate key.
                if (!m_systemVariable.ContainsKey(VIEWUPDATEAUTO))
                    m_systemVariable.Add(VIEWUPDATEAUTO, this.m_acadApp.ActiveDocument.GetVariable(VIEWUPDATEAUTO));
            }
            catch (Exception)
            {
                // Any failure reading the project or the variable is reported with one generic
                // message.
                throw new Exception(Resource.InCompatibleApplicationOrUpdateProjectFailed);
            }
        }

        private void SetVariables()
        {
            this.m_acadApp.ActiveDocument.SetVariable(CMDDIA, 0);
            this.m_acadApp.ActiveDocument.SetVariable(FILEDIA, 0);
            this.m_acadApp.ActiveDocument.SetVariable(SSLOCATE, 0);
            this.m_acadApp.ActiveDocument.SetVariable(PROXYNOTICE, 0);
            this.m_acadApp.ActiveDocument.SetVariable(EXPERT, 5);
            this.m_acadApp.ActiveDocument.SetVariable(BACKGROUNDPLOT, 0);
        }

        /// <summary>
        /// Writes the project only when it differs, ignoring case, so C:\P\a.ipj against c:\p\A.IPJ
        /// causes no write. A failed write becomes the InCompatibleApplicationOrUpdateProjectFailed
        /// exception.
        /// </summary>
        private void SetSynergySpecificVariables()
        {
            //Only update if different from current value
            if (string.Compare(VaultProjectFilePath, m_synergyActiveInvProject, true) != 0)
            {
                try
                {
                    m_acadApp.Preferences.Files.ActiveInvProject = VaultProjectFilePath;
                }
                catch (Exception)
                {
                    throw new Exception(Resource.InCompatibleApplicationOrUpdateProjectFailed);
                }
            }

            this.m_acadApp.ActiveDocument.SetVariable(VIEWUPDATEAUTO, (short)1);  // Update all views on file open
        }

        /// <summary>
        /// Writes back the six values captured by GetVariables. A missing key throws, and
        /// CleanUpApplication swallows that exception.
        /// </summary>
        private void RollbackVariables()
        {
            this.m_acadApp.ActiveDocument.SetVariable(CMDDIA, m_systemVariable[CMDDIA]);
            this.m_acadApp.ActiveDocument.SetVariable(FILEDIA, m_systemVariable[FILEDIA]);
            this.m_acadApp.ActiveDocument.SetVariable(SSLOCATE, m_systemVariable[SSLOCATE]);
            this.m_acadApp.ActiveDocument.SetVariable(PROXYNOTICE, m_systemVariable[PROXYNOTICE]);
            this.m_acadApp.ActiveDocument.SetVariable(EXPERT, m_systemVariable[EXPERT]);
            this.m_acadApp.ActiveDocument.SetVariable(BACKGROUNDPLOT, m_systemVariable[BACKGROUNDPLOT]);
        }

        /// <summary>
        /// Undoes SetSynergySpecificVariables only if it completed, ignoring errors while restoring
        /// the project. Resetting the path and flag afterwards means a later assignment of
        /// VaultProjectFilePath applies the overrides again.
        /// </summary>
        private void RollbackSynergySpecificVariables()
        {
            if (m_initializedSynergySystemVariables)
            {
                this.m_acadApp.ActiveDocument.SetVariable(VIEWUPDATEAUTO, m_systemVariable[VIEWUPDATEAUTO]);
                //Only update if different from current value
                if (string.Compare(VaultProjectFilePath, m_synergyActiveInvProject, true) != 0)
                {
                    try
                    {
                        m_acadApp.Preferences.Files.ActiveInvProject = m_synergyActiveInvProject;
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            VaultProjectFilePath = string.Empty;
            m_initializedSynergySystemVariables = false;
        }

        /// <summary>
        /// Does nothing when no instance exists, and restores only when values were captured. A
        /// document is added from acad.dwt because SetVariable needs an ActiveDocument after
        /// FileOpenSaveAndClose closed all documents. Restore failures are ignored, the dictionary
        /// is always cleared, and the instance is then quit and released.
        /// </summary>
        private void CleanUpApplication()
        {
            if (m_acadApp != null)
            {
                if (m_systemVariable.Count > 0)
                {
                    try
                    {

                        this.m_acadApp.Documents.Add("acad.dwt");
                        // Set back default settings
                        RollbackVariables();
                        // Set back default settings for synergy
                        RollbackSynergySpecificVariables();
                        this.m_acadApp.Documents.Close();
                    }
                    catch
                    {
                    }
                    finally
                    {
                        m_systemVariable.Clear();
                    }
                }
                // Quit runs whether or not the restore succeeded.
                m_acadApp.Quit();
                m_acadApp = null;
            }
        }
    }
}
