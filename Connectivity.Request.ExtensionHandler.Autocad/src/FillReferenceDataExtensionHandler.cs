/*
 * Resolves, for one drawing file version, which reference inside the drawing each entry of a
 * dependency list points to, and records that as the entry's RefId. FillReferenceData downloads
 * the file into a fresh temp folder, scans it for references, and matches each dependency by file
 * name, or by full path when several references share a name. When the drawing holds Inventor
 * model views, entries whose child is an Inventor file are set aside and passed to the Inventor
 * handler, and their results are written back with a prefix. IsValidDependency and
 * IsWarningDependency then judge the RefId values this step wrote.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Connectivity.Request.ExtensionHandler.Autocad.Internal;
using Connectivity.Services.Document;
using Connectivity.Request.Runtime;
using Connectivity.Common;
using Connectivity.Request.Document.Request.File;
using DWGDBXEngineWrapper;
using System.IO;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Services;
using Connectivity.Request.ExtensionHandler.Inventor.Internal;
using Connectivity.Request.Document.Internal.ExtensionHandlers;
using Connectivity.Request.Common.Request.FileSystem;
using Connectivity.Request.Vault;
using Connectivity.Request.Document.Internal.Services;
using Connectivity.Request.Document.Request.ExtensionHandler.FillReferenceData;

namespace Connectivity.Request.ExtensionHandler.Autocad.Internal
{
    /// <summary>
    /// Registered under the "Autocad" key; instances hold no state, so all work uses locals plus
    /// one static extension set.
    /// </summary>
    [ExtensionHandler(new String[] { "Autocad" }, FileOwner = Connectivity.Request.Document.Currency.ExtensionHandler.FileOwner.Document)]
    public class FillReferenceDataExtensionHandler : IFillReferenceDataExtensionHandler
    {
        #region Constructors

        static FillReferenceDataExtensionHandler()
        {
            // Built with OrdinalIgnoreCase, so ".IAM" and ".iam" both match.
            s_inventorModelDocViewsReferenceFileExt =
                new HashSet<string>(new string[] { ".iam", ".ipt", ".ipn" },
                                    StringComparer.OrdinalIgnoreCase);
        }

        #endregion Constructors.

        #region Methods

        // Rewrites each dependencyList entry in place with a new Dependency whose RefId comes from
        // the scan, "Ignore" when no reference matched, or "Failure" when anything throws; returns
        // false only in that last case.
        public bool FillReferenceData(RequestContext rContext,
                                      FileVersion fileVersion,
                                      List<FileVersion.Dependency> dependencyList,
                                      out String message)
        {
            bool retVal = true;
            message = string.Empty;
            // A new GUID per call gives each call its own folder; the finally block deletes it
            // whatever the outcome.
            var tempDir = $"{FileSystemRequest.GetTemporaryDirectory(Guid.NewGuid().ToString()).FullName}";

            try
            {
                // An 'as' cast: with other argument types this is null, the download below throws,
                // and the catch marks every entry "Failure".
                var vaultRequestArgs = rContext.RequestArgs as VaultRequestEventArgs;

                // Map the parent folder into the temporary directory and download the file version there.
                var pathReq = new LocalPathFromVirtualPath(fileVersion.File.ParentFolders[0].FullName,
                                                           VIRTUAL_ROOT,
                                                           tempDir);

                // pathReq.Result is only read after Execute, so this call must come before
                // building the download path.
                RequestRuntimeManager.Instance.RequestExecutor.Execute(pathReq);

                // The downloaded copy lands under the mapped parent folder with the version's
                // name, and this same path is scanned below.
                String localFileSrcPath = Path.Combine(pathReq.Result, fileVersion.Name);
                var dlReq = new DownloadFileVersion(vaultRequestArgs.VDFConnection,
                                                    fileVersion,
                                                    localFileSrcPath,
                                                    true);
                RequestRuntimeManager.Instance.RequestExecutor.Execute(dlReq);

                // Identify unique references in the file.
                try
                {
                    // If the working-database check throws, HostApp is called before scanning; an
                    // exception from HostApp goes to the outer catch.
                    ACADUtility.CheckWorkingDataBase();
                }
                catch
                {
                    ACADUtility.HostApp();
                }

                var exception = new InterfaceException();
                var dependencies = ACADUtility.GetDependencies(localFileSrcPath, exception);

                // Maps file name to the RefId of the last reference with that name, so duplicate
                // names keep only the last one.
                Dictionary<string, string> nameRefIdDict = new Dictionary<string, string>(dependencies.Length, StringComparer.OrdinalIgnoreCase);
                // Groups references by file name; a group larger than one makes the loop below
                // match by path instead of by name.
                Dictionary<string, HashSet<DependentFile>> filenameDfDict = new Dictionary<string, HashSet<DependentFile>>(StringComparer.OrdinalIgnoreCase);
                foreach (var dependency in dependencies)
                {
                    String sourcePath = dependency.GetSourcePath();
                    // Takes the text after the last separator, e.g. "C:\a\b\x.dwg" gives "x.dwg";
                    // with no separator LastIndexOf gives -1 and the whole path is kept.
                    String filename = sourcePath.Substring(sourcePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1);

                    HashSet<DependentFile> dfCollection = null;
                    if (filenameDfDict.ContainsKey(filename))
                    {
                        dfCollection = filenameDfDict[filename];
                    }
                    else
                    {
                        dfCollection = new HashSet<DependentFile>();
                        filenameDfDict[filename] = dfCollection;
                    }
                    dfCollection.Add(dependency);

                    nameRefIdDict[filename] = dependency.GetRefId().ToString();
                }

                // When true, Inventor-type children are deferred to the Inventor handler rather
                // than matched here.
                var isDrawPackage = SynergyInventorWrapper.HasInventorModelDocViews(localFileSrcPath);
                // Parallel lists: refFileIdx[k] is the dependencyList position of refFileDeps[k].
                var refFileIdx = new List<int>();
                var refFileDeps = new List<FileVersion.Dependency>();

                // Go through each dependency and set the reference id from the results of the dependency scan
                for (int i = 0; i < dependencyList.Count; i++)
                {
                    FileVersion.Dependency dep = dependencyList[i];

                    // Deferred entries are skipped here, so they keep their incoming values unless
                    // the Inventor pass below rewrites them.
                    if (isDrawPackage && IsInventorModelDocViewsReferenceFileType(dep.ChildPath))
                    {
                        // Need to populate with Inventor extension handler.
                        refFileIdx.Add(i);
                        refFileDeps.Add(dep);
                        continue;
                    }

                    String matchingId = null;

                    HashSet<DependentFile> dfCollection = null;
                    // The lookup uses VersionName; an absent key leaves dfCollection null, which
                    // falls through to the name lookup.
                    filenameDfDict.TryGetValue(dep.Child.VersionName, out dfCollection);
                    if (dfCollection != null && dfCollection.Count > 1)
                    {
                        // Multiple references to the same filename.
                        // Try to match up using the path in the dependency object.
                        String childPath = Path.GetFullPath(dep.ChildPath.Replace(VIRTUAL_ROOT, tempDir));
                        // ChildPath is rooted at "$"; replacing it with the temp folder and
                        // normalising with GetFullPath lets it be compared case-insensitively with
                        // each scanned source path, first match winning.
                        foreach (var dependency in dependencies)
                        {
                            if (string.Compare(Path.GetFullPath(dependency.GetSourcePath()), childPath, ignoreCase: true) == 0)
                            {
                                matchingId = dependency.GetRefId().ToString();
                                break;
                            }
                        }

                        if (matchingId == null)
                        {
                            // Second try: swaps the child's Name for its VersionName in the path
                            // (every occurrence) before comparing again.
                            String childPathNoRev = Path.GetFullPath(dep.ChildPath.Replace(dep.Child.Name, dep.Child.VersionName).Replace(VIRTUAL_ROOT, tempDir));
                            foreach (var dependency in dependencies)
                            {
                                if (string.Compare(Path.GetFullPath(dependency.GetSourcePath()), childPathNoRev, ignoreCase: true) == 0)
                                {
                                    matchingId = dependency.GetRefId().ToString();
                                    break;
                                }
                            }
                        }

                        if (matchingId == null)
                        {
                            // Several references share the name but none matched by path, so no
                            // single RefId can be chosen.
                            matchingId = "Ignore";
                        }
                    }
                    else
                    {
                        // With one or no reference of that name, Name is tried first, then
                        // VersionName.
                        nameRefIdDict.TryGetValue(dep.Child.Name, out matchingId);
                        if (matchingId == null)
                        {
                            nameRefIdDict.TryGetValue(dep.Child.VersionName, out matchingId);
                        }

                        // If it has no reference id, it is not identified in the file so set as Ignore.
                        if (matchingId == null)
                        {
                            matchingId = "Ignore";
                        }
                    }

                    // The entry is rebuilt, not mutated, changing only RefId; CorrectRevision is
                    // set on the new object after construction.
                    dependencyList[i] = new FileVersion.Dependency(dep.Parent,
                                                                   dep.Child,
                                                                   dep.IsManulAdd,
                                                                   dep.LinkType,
                                                                   matchingId,
                                                                   dep.PathChanged,
                                                                   dep.ChildPath);
                    // HACK set the right flag.
                    dependencyList[i].CorrectRevision = true;
                }

                // Runs only when the drawing has model views and at least one entry was deferred.
                if (isDrawPackage && refFileIdx.Count > 0)
                {
                    // Find and invoke Inventor extension handler to populate reference files.
                    var invExHandler = CreateInventorExtensionHandler();

                    String drawingFile = null;

                    // If the handler is missing or unpacking fails, deferred entries stay
                    // untouched and the method still returns true; drawingFile is filled through
                    // ref.
                    if ((invExHandler != null)
                        && SynergyInventorWrapper.UnpackInventorDrawingFile(localFileSrcPath, ref drawingFile))
                    {
                        // The Inventor handler works on refFileDeps and its message replaces this
                        // method's message; the RefIds it leaves there are read back below.
                        invExHandler.FillReferenceData(rContext,
                                                       fileVersion,
                                                       drawingFile,
                                                       Path.GetDirectoryName(drawingFile),
                                                       refFileDeps,
                                                       out message);
                        

                        for (int i = 0; i < refFileDeps.Count; i++)
                        {
                            var dep = refFileDeps[i];
                            String refId = dep.RefId;
                            // E.g. RefId "42" becomes "SYN_INV:IDW:42"; a null RefId interpolates
                            // as empty, giving "SYN_INV:IDW:".
                            refId = $"SYN_INV:IDW:{refId}";

                            // refFileIdx maps each deferred entry back to its original slot in
                            // dependencyList.
                            dependencyList[refFileIdx[i]] = new FileVersion.Dependency(dep.Parent,
                                                                                       dep.Child,
                                                                                       dep.IsManulAdd,
                                                                                       dep.LinkType,
                                                                                       refId,
                                                                                       dep.PathChanged,
                                                                                       dep.ChildPath);
                            // HACK set the right flag.
                            dependencyList[refFileIdx[i]].CorrectRevision = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Every entry is overwritten with "Failure", including ones already resolved
                // before the exception, so IsWarningDependency flags all auto-added Autocad links.
                retVal = false;
                message = FillReferenceDataContext.AppendExceptionMessage(message, e);

                // set up message for failure
                for (int i = 0; i < dependencyList.Count; i++)
                {
                    FileVersion.Dependency dep = dependencyList[i];
                    dependencyList[i] = new FileVersion.Dependency(dep.Parent,
                                                                    dep.Child,
                                                                    dep.IsManulAdd,
                                                                    dep.LinkType,
                                                                    "Failure",
                                                                    dep.PathChanged,
                                                                    dep.ChildPath);
                    // HACK set the right flag.
                    dependencyList[i].CorrectRevision = true;
                }
            }
            finally
            {
                try
                {
                    // A failed delete is swallowed so it cannot replace the result or the message.
                    FileSystemRequest.DeleteLocalDirectory(new DirectoryInfo(tempDir));
                }
                catch
                {
                    // Try to clean up the temp directory, but don't choke on exceptions
                }
            }
            return retVal;
        }

        // Returns null when the Inventor group reports its handler unavailable, which makes the
        // caller skip the Inventor pass.
        private static Inventor.Internal.FillReferenceDataExtensionHandler CreateInventorExtensionHandler()
        {
            IExtensionHandlerGroup exHandlerGrp = new InventorExtensionHandlerGroup();

            if (exHandlerGrp.IsGroupAvailable(typeof(Inventor.Internal.FillReferenceDataExtensionHandler)))
            {
                return new Inventor.Internal.FillReferenceDataExtensionHandler();
            }

            return null;
        }

        // Only Autocad links that were not added manually and have a null RefId are invalid;
        // "Ignore" and "Failure" are non-null and pass.
        public bool IsValidDependency(RequestContext rContext,
                                      FileVersion.Dependency dep)
        {
            // autocad dependency should have reference id mapping
            if (String.Compare(dep.LinkType, "Autocad", ignoreCase: true) == 0)
            {
                if ( dep.IsManulAdd == false && dep.RefId == null)
                {
                    return false;
                }
            }
            return true;
        }

        // True only for auto-added Autocad links whose RefId is empty or "Failure", the value the
        // catch block writes; "Ignore" is not a warning.
        public bool IsWarningDependency(RequestContext rContext, FileVersion.Dependency dep)
        {
            if (String.Compare(dep.LinkType, "Autocad", ignoreCase: true) == 0)
            {
                if (dep.IsManulAdd == false)
                {
                    if (dep.RefId == String.Empty || dep.RefId == "Failure")
                    {
                        // dependency was constructed during upload and we failed to find a reference ID
                        return true;
                    }
                }
            }
            return false;
        }

        private static bool IsInventorModelDocViewsReferenceFileType(string filename)
        {
            try
            {
                // A null name gives a null extension, which the set does not contain, so the
                // result is false.
                string ext = Path.GetExtension(filename);
                return s_inventorModelDocViewsReferenceFileExt.Contains(ext);
            }
            catch
            {
                // We just absorb and assume Autodesk Autocad DWG. No message, not going to throw.
            }

            // Reached only when extracting the extension threw; the file is then treated as a
            // plain drawing reference.
            return false;
        }

        #endregion Methods.

        #region Data Members

        // Marks the virtual root both in dependency ChildPath values and in the folder mapping
        // request.
        private const String VIRTUAL_ROOT = "$";
        // Assigned only in the static constructor and read only by
        // IsInventorModelDocViewsReferenceFileType.
        private static HashSet<string> s_inventorModelDocViewsReferenceFileExt;

        #endregion Data Members.
    }
}
