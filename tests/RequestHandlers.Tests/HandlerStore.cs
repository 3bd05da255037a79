/*
 * Base class for the request-handler tests. The constructor points the document store at a new
 * temporary data folder through an environment variable, signs in the administrator with an empty
 * password, and hands that security context to the proxies. It then creates a work folder and
 * restarts the request runtime with only the assemblies of the given types. AddFolder and AddFile
 * add content under the vault root, and Dispose stops the runtime, clears the variable and deletes
 * the data folder.
 */
using System;
using System.IO;
using Autodesk.Connectivity.WebServices.Store;
using Connectivity.Proxies.Security;
using Connectivity.Proxies.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using FileClassification = Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification;

namespace RequestHandlers.Tests
{
    /// <summary>
    /// A fresh document-server store, signed in as the administrator, with the request libraries
    /// under test loaded into the request runtime as the program loads them.
    /// </summary>
    public abstract class HandlerStore : IDisposable
    {
        /// <summary>
        /// A new GUID per instance gives every test its own store, so files added in one test are
        /// not seen by another.
        /// </summary>
        protected readonly string DataFolder = Path.Combine(Path.GetTempPath(), "request-handlers-" + Guid.NewGuid().ToString("N"));
        protected readonly string Work;

        protected HandlerStore(params Type[] libraries)
        {
            Environment.SetEnvironmentVariable(DocumentStore.DataFolderSetting, DataFolder);
            SecurityContext context = new SecurityContext("localhost", DocumentStore.DefaultVaultName, DocumentStore.AdministratorName, "");
            SecurityServiceMethods.SignIn(context);
            // The same context is set on CommonProxyInfo so that later proxy calls run as the
            // signed-in administrator.
            CommonProxyInfo.Instance.SecurityContext = context;
            Work = Path.Combine(DataFolder, "work");
            Directory.CreateDirectory(Work);
            // The runtime is static, so it is stopped first to drop any libraries an earlier test
            // left loaded; only the assemblies passed here are then started.
            RequestRuntime.Stop();
            foreach (Type library in libraries)
                RequestRuntime.Start(library.Assembly);
        }

        protected Folder AddFolder(string name)
        {
            return FolderServices.Instance.AddFolder(FolderServices.Instance.GetRootFolder(), name, false);
        }

        protected FileVersion AddFile(Folder folder, string name, string content)
        {
            // The file is written into the work folder first, and then uploaded from that local
            // path.
            string path = Path.Combine(Work, name);
            System.IO.File.WriteAllText(path, content);
            // The upload uses the comment "added" and classification None; the caller gets back
            // the stored FileVersion, which the handlers take as input.
            return FolderServices.Instance.AddFile(folder, path, "added", null, null, null, null, null, FileClassification.None, false).FileVersion;
        }

        public void Dispose()
        {
            // Stopping the runtime here keeps the libraries of this class out of the next test
            // class's runtime.
            RequestRuntime.Stop();
            Environment.SetEnvironmentVariable(DocumentStore.DataFolderSetting, null);
            if (Directory.Exists(DataFolder))
                Directory.Delete(DataFolder, true);
        }
    }
}
