using System;
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem.JALVIREX;

namespace Autodesk.DataManagement.Client.Framework.Vault.Settings
{
    /// <summary>
    /// What FileManager.UploadFiles checks in: local files under LocalPath, each into the vault folder
    /// at the same relative path under VaultPath (a new file, or a new version of the file there).
    /// </summary>
    public class UploadFilesSettings
    {
        /// <summary> What a PreFileUpload handler decides for the file about to be checked in. </summary>
        public enum PreFileUploadResult
        {
            Continue,
            Skip
        }

        private readonly List<FilePathAbsolute> m_files = new List<FilePathAbsolute>();

        public UploadFilesSettings(Connection connection)
        {
            Connection = connection;
            OptionsExtensibility = new UploadExtensibilityOptions();
        }

        public Connection Connection { get; private set; }

        public FolderPathAbsolute LocalPath { get; set; }

        public VaultFolderPathAbsolute VaultPath { get; set; }

        /// <summary> The comment of the versions checked in. </summary>
        public string Comment { get; set; }

        public UploadExtensibilityOptions OptionsExtensibility { get; private set; }

        public IList<FilePathAbsolute> FilesToUpload
        {
            get { return m_files; }
        }

        public void AddFilesToUpload(IEnumerable<FilePathAbsolute> files)
        {
            m_files.AddRange(files);
        }

        public class PreFileUploadEventArgs : EventArgs
        {
            public PreFileUploadEventArgs(FilePathAbsolute localPath, Autodesk.Connectivity.WebServices.File vaultFile, bool unchanged)
            {
                LocalPath = localPath;
                VaultFile = vaultFile;
                IsUnchanged = unchanged;
                Result = unchanged ? PreFileUploadResult.Skip : PreFileUploadResult.Continue;
            }

            public FilePathAbsolute LocalPath { get; private set; }

            /// <summary> The vault's latest version of the file; null for a file new to the vault. </summary>
            public Autodesk.Connectivity.WebServices.File VaultFile { get; private set; }

            /// <summary> Whether the local file has the content of the vault's latest version. </summary>
            public bool IsUnchanged { get; private set; }

            /// <summary> Skip by default for an unchanged file, else Continue; the last handler's answer stands. </summary>
            public PreFileUploadResult Result { get; set; }
        }

        public class UploadExtensibilityOptions
        {
            /// <summary> Asked before each file is checked in. </summary>
            public event EventHandler<PreFileUploadEventArgs> PreFileUpload;

            /// <summary> Asked for the references of each file; a handler runs the default lookup through the arguments. </summary>
            public event EventHandler<GetReferencesEventArgs> GetFileReferences;

            internal PreFileUploadResult OnPreFileUpload(object sender, PreFileUploadEventArgs args)
            {
                PreFileUpload?.Invoke(sender, args);
                return args.Result;
            }

            internal GetReferencesResult OnGetFileReferences(object sender, FilePathAbsolute file)
            {
                GetReferencesEventArgs args = new GetReferencesEventArgs(file);
                if (GetFileReferences == null)
                    args.ExecuteDefaultBehavior();
                else
                    GetFileReferences(sender, args);
                return args.GetReferencesResult ?? new GetReferencesResult(null, null);
            }

            public class GetReferencesEventArgs : EventArgs
            {
                public GetReferencesEventArgs(FilePathAbsolute file)
                {
                    File = file;
                }

                public FilePathAbsolute File { get; private set; }

                /// <summary> The references found; null until the default lookup ran or a handler set them. </summary>
                public GetReferencesResult GetReferencesResult { get; set; }

                /// <summary>
                /// The default lookup: the references the file-operation service reads, asked through
                /// the client framework's service (part 017) where it is deployed beside the program;
                /// without it none are found.
                /// </summary>
                public void ExecuteDefaultBehavior()
                {
                    GetReferencesResult = s_fileOperations.Value != null ? s_fileOperations.Value.GetReferences(File.FullPath, null)
                        : new GetReferencesResult(new Reference[0], new GetReferenceError[0]);
                }

                private static readonly Lazy<IFileOperationsService> s_fileOperations = new Lazy<IFileOperationsService>(() =>
                {
                    Type service = Type.GetType("Autodesk.DataManagement.Client.Framework.JALVIREX.FileOperationsService, Autodesk.DataManagement.Client.Framework.JALVIREX");
                    return service == null ? null : (IFileOperationsService)Activator.CreateInstance(service);
                });
            }
        }
    }
}
