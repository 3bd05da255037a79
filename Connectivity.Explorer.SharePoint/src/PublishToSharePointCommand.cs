using System.IO;
using System.Net;
using System.Windows.Forms;

using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;

using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.ViewModel;
using Connectivity.Explorer.SharePoint.Admin;
using Connectivity.Explorer.SharePoint.Util;

namespace Connectivity.Explorer.SharePoint
{
    /// <summary>
    /// The command used to publish files to SharePoint.
    /// It is a command started from menu separately, can't be regarded as a plug-in of "SendTo".
    /// </summary>
    [AssociatedObjectType(Type = typeof(FileExplorerObject))]
    [AssociatedObjectType(Type = typeof(FileVersionExplorerObject))]
    [AssociatedObjectType(Type = typeof(CustomEntityExplorerObject), AppliesToPreviewViewOnly = true)]
    public class PublishToSharePointCommand: PackAndGoFilesCommand
    {
        #region Invalid filename prompt definition
        /// <summary>
        /// Prompt definition for Errors
        /// </summary>
        public static PromptDefinition CONFIRM_AUTORENAME_INVALID_FILENAME_PROMPT { get; private set; }
        #endregion

        #region Public method

        /// <summary>
        /// Makes sure the prompt has been registered.
        /// </summary>
        public static void Initialize()
        {
        }

        /// <summary>
        /// Override the OnExecute method of base and change the default plug-in to SharePoint,
        /// then can reuse all other code in base method.
        /// </summary>
        public override void OnExecute(ExplorerCommandContext context)
        {
            IPackAndGoSendToService sendToService = CommonApp.Instance.Services.Get<IPackAndGoSendToService>();

            IPackAndGoSendToPlugin original = sendToService.DefaultPlugin;
            IPackAndGoSendToPlugin packPlugin = null;

            foreach (var plugin in sendToService.AllPlugin)
            {
                if (plugin.GetType() == typeof(SendToSharePointPlugin))
                {
                    packPlugin = plugin;
                    break;
                }
            }

            try
            {
                sendToService.DefaultPlugin = packPlugin;
                base.OnExecute(context);
            }
            finally
            {
                sendToService.DefaultPlugin = original;
            }
        }

        /// <summary>
        /// Update command state
        /// </summary>
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            commandState.Visible = true;
            commandState.Enabled = this.Validate(context);
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Register prompt.
        /// </summary>
        static PublishToSharePointCommand()
        {
            CONFIRM_AUTORENAME_INVALID_FILENAME_PROMPT = new PromptDefinition("fileOrfoldersnameContainsInvalidCharacters", Resource.fileOrfoldersnameContainsInvalidCharacters,
                                                                               Resource.fileOrfoldersnameContainsInvalidCharactersContext, PromptStyle.Info, PromptAnswer.Yes,
                                                                               Resource.fileOrfoldersnameContainsInvalidCharactersTitle, PromptAnswer.No, PromptInstruction.None);
            Library.PromptService.RegisterPrompt(CONFIRM_AUTORENAME_INVALID_FILENAME_PROMPT, false);
        }

        #endregion
    }

    /// <summary>
    /// Provide the functionality to upload files to SharePoint as context menu.
    /// </summary>
    public class SendToSharePointPlugin : IPackAndGoSendToPlugin
    {
        #region Private members

        // Local path for pack operation.
        private string m_localPath = string.Empty;

        // Package type from pack dialog.
        private PackageEnum m_packageType = PackageEnum.DWF;

        // SharePoint path from select SharePoint dialog.
        private string m_sharePointFolder = string.Empty;

        // Credentials used if required to upload files to SharePoint.
        private ICredentials m_credentials;

        #endregion

        #region Private methods

        /// <summary>
        /// Reset file attributes.
        /// If file is readonly attribute, the file will fail to delete.
        /// </summary>
        /// <param name="dir">Need reset file attributes in this folder.</param>
        private void ResetFileAttributes(string dir)
        {
            foreach (string file in Directory.GetFiles(dir, "*.*", SearchOption.AllDirectories))
            {
                File.SetAttributes(file, FileAttributes.Normal);
            }
        }

        #endregion

        #region Plug-in interface methods

        /// <summary>
        /// The system name of plug-in.
        /// </summary>
        public const string SYSTEM_NAME = "SendTo SharePoint Plugin";

        /// <summary>
        /// Display name in this plug-in.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return Resource.SendToSharePointPlugin_DisplayName;
            }
        }

        /// <summary>
        /// This property is called by delivery plugin by framework after plugin.Configure has been called.
        /// The local path is the packaged file in temporary vault folder.
        /// E.g: If the package type is ZIP, this property will return the ZIP file path.
        /// </summary>
        public string LocalPath
        {
            get
            {
                return m_localPath;
            }
        }

        /// <summary>
        /// This property is called by delivery plugin by framework after plugin.Configure has been called.
        /// </summary>
        public string Destination
        {
            get
            {
                return m_sharePointFolder;
            }
        }

        /// <summary>
        /// This property let plugin indicate to framework if this plugin requires that the output structure
        /// be maintained by the process that assembles the output structure before the output structure is
        /// transmitted.
        /// For example: If this property is true and package type is zip, the output is zip root folder.
        /// </summary>
        public bool OutputStructureAvailable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// This property let plugin indicate to framework what vault hierarchy settings (if any)
        /// should be configured on the pack settings view (right side) of the dialog.
        /// </summary>
        public PackAndGoSettings VaultHierachySettings
        {
            //Currently use all child relationship options to make sure all dependent files have been delivered.
            get
            {
                RelationshipOptions relationsOptions = RelationshipOptions.IncludeAttachments | RelationshipOptions.IncludeXrefs | RelationshipOptions.IncludeWeakXrefs
                    | RelationshipOptions.IncludeLIDrawings | RelationshipOptions.IncludePresentationFiles | RelationshipOptions.IncludeSubstitutes;

                return new PackAndGoSettings(new RelationshipConfiguration(relationsOptions), VisualizationFilterEnum.AllVisualizationFiles);
            }
        }

        /// <summary>
        /// The Send To confirmation dialog sets up the folder structure, options and stores
        /// all user choices in a config object.  This object contains the local path and/or
        /// destination choices.
        /// </summary>
        /// <param name="packageType">the type of package the user selected to save to</param>
        /// <param name="defaultPackageName">the default name of the user defined package</param>
        /// <returns>whether or not the user made choices and user did not cancel</returns>
        public bool Configure(PackageEnum packageType, string defaultPackageName)
        {
            if (new SharePointFolderController().GetAllFolders().Count == 0)
            {
                Library.ShowMessage(Resource.NoSharePointDirectoriesConfiguredMessage, Resource.NoSharePointDirectoriesConfiguredTitle, ButtonConfiguration.OK);
                return false;
            }

            m_packageType = packageType;

            var temp = RequestWrapper.GetTemporaryDirectoryRequestWrapper(System.Guid.NewGuid().ToString());

            if (packageType == PackageEnum.Directory)
            {
                m_localPath = temp.FullName;
            }
            else
            {
                m_localPath = temp.FullName + Path.DirectorySeparatorChar + defaultPackageName;
                if (packageType == PackageEnum.ZIP)
                {
                    m_localPath = m_localPath + ".zip";
                }
                else if (packageType == PackageEnum.DWF)
                {
                    m_localPath = m_localPath + ".dwf";
                }
                else if (packageType == PackageEnum.DWFx)
                {
                    m_localPath = m_localPath + ".dwfx";
                }
            }
            using (SelectSharePointFolderDialog selectSharePointFolderDialog = new SelectSharePointFolderDialog(new SharePointFolderController()))
            {
                if (DialogResult.OK == selectSharePointFolderDialog.ShowDialog())
                {
                    m_sharePointFolder = selectSharePointFolderDialog.SelectedSharePointFolder;
                    m_credentials = selectSharePointFolderDialog.UsedCredentials;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The Framework tells the plugin to copy to the destination.
        /// </summary>
        public bool Deliver()
        {
            try
            {
                string localFolder = null;

                if (File.Exists(m_localPath))
                {
                    localFolder = new FileInfo(m_localPath).DirectoryName;
                }
                else
                {
                    localFolder = m_localPath;
                }

                var failures = SharePointHelper.UploadLocalFolderToSharePoint(localFolder, m_sharePointFolder, m_credentials);
                if (failures != null && failures.Count > 0)
                {
                    var restrictions = new System.Collections.ArrayList();
                    foreach (var file in failures.Keys)
                    {
                        restrictions.Add(new RestrictionsDialog.RestrictionReasonPair(file, failures[file].Message));
                    }

                    RestrictionsDialog restrictionsDialog = new RestrictionsDialog(restrictions)
                    {
                        ItemsDisplay = true,
                        ShowDetails = true,
                        Type = RestrictionsDialog.DialogType.Error
                    };

                    restrictionsDialog.SetMessagesExplicit(Resource.RestrictionDialogTitle, Resource.RestrictionDialogText, string.Empty, string.Empty);
                    restrictionsDialog.ShowDialog();
                    restrictionsDialog.Dispose();
                    return false;
                }
                return true;
            }
            catch (System.Exception ex)
            {
                Library.ShowError(ex, null);
            }
            finally
            {
                try
                {
                    if (!StringUtils.IsNullOrEmpty(this.m_localPath))
                    {
                        var localFolder = string.Empty;

                        if (File.Exists(this.m_localPath))
                        {
                            localFolder = new FileInfo(this.m_localPath).DirectoryName;
                        }
                        else
                        {
                            localFolder = this.m_localPath;
                        }

                        if (Directory.Exists(localFolder))
                        {
                            ResetFileAttributes(localFolder);
                            Directory.Delete(localFolder, true);
                        }
                    }
                }
                catch
                {
                    // do nothing - we're just clearing temp data
                }
            }
            return false;
        }

        /// <summary>
        /// Determines whether the specified System.Object is equal to the current System.Object.
        /// We use the displayname to determine equality because tab name should be unique at anytime.
        /// </summary>
        public override bool Equals(object obj)
        {
            IPackAndGoSendToPlugin tab = obj as IPackAndGoSendToPlugin;
            if (tab == null)
            {
                return false;
            }

            return this.DisplayName.Equals(tab.DisplayName);
        }

        /// <summary>
        /// Serves as a hash function for a particular type, suitable for use in hashing algorithms and data structures like a hash table.
        /// We use the displayname to determine equality because tab name should be unique at anytime.
        /// </summary>
        public override int GetHashCode()
        {
            return this.DisplayName.GetHashCode();
        }

        /// <summary>
        /// Returns a string that represents the current Object.
        /// </summary>
        public override string ToString()
        {
            return this.DisplayName;
        }

        #endregion
    }
}
