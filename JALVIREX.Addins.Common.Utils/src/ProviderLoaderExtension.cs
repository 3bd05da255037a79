/*
 * Builds the list of folders used to resolve providers, either from a registry string value or
 * from supplied defaults, and prepends each folder to the current process's PATH. When a HKCU or
 * HKLM SOFTWARE value is missing, the registry lookup tries again under Wow6432Node. The folder
 * list lives in a static field. ResolveFolders stores the list first and only then calls
 * RegisterEnvironmentPaths, which reads that field. A separate static helper checks that every
 * reference path lies under a root file's directory.
 */
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace JALVIREX.Addins.Common.Utils
{
    public class ProviderLoaderExtension
    {
        /// <summary>
        /// Static, so each call to ResolveFolders replaces the list used by all callers.
        /// </summary>
        private static List<string> _resolveFolders;

        private ProviderLoaderExtension()
        { }

        private static ProviderLoaderExtension _instance = null;
        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public static ProviderLoaderExtension Instance => _instance ?? (_instance = new ProviderLoaderExtension());

        /// <summary>
        /// Returns null when either argument is blank, when the value is absent, or when it is not
        /// a string. For example, a missing "HKEY_LOCAL_MACHINE\SOFTWARE\X" is retried as
        /// "HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\X".
        /// </summary>
        private static string RegistryLookup(string regkey, string regname)
        {
            if (string.IsNullOrWhiteSpace(regkey) || string.IsNullOrWhiteSpace(regname))
            {
                return null;
            }

            var resolveFolders = Registry.GetValue(regkey, regname, null) as string;
            if (resolveFolders == null)
            {
                // The second attempt is made only for HKCU or HKLM SOFTWARE keys that are not
                // already under Wow6432Node; any other key returns null straight away.
                if (regkey.StartsWith(@"HKEY_CURRENT_USER\SOFTWARE\", StringComparison.InvariantCultureIgnoreCase) &&
                !regkey.StartsWith(@"HKEY_CURRENT_USER\SOFTWARE\Wow6432Node\", StringComparison.InvariantCultureIgnoreCase))
                {
                    regkey = regkey.Remove(0, @"HKEY_CURRENT_USER\SOFTWARE\".Length);
                    regkey = @"HKEY_CURRENT_USER\SOFTWARE\Wow6432Node\" + regkey;
                    resolveFolders = Registry.GetValue(regkey, regname, null) as string;
                }
                else if (regkey.StartsWith(@"HKEY_LOCAL_MACHINE\SOFTWARE\", StringComparison.InvariantCultureIgnoreCase) &&
                    !regkey.StartsWith(@"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\", StringComparison.InvariantCultureIgnoreCase))
                {
                    regkey = regkey.Remove(0, @"HKEY_LOCAL_MACHINE\SOFTWARE\".Length);
                    regkey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\" + regkey;
                    resolveFolders = Registry.GetValue(regkey, regname, null) as string;
                }
            }

            return resolveFolders;
        }

        public void ResolveFolders(IEnumerable<string> resolveFolders)
        {
            // Copying the sequence means a null argument throws here, before PATH is touched.
            _resolveFolders = new List<string>(resolveFolders);
            RegisterEnvironmentPaths();
        }

        public IEnumerable<string> ResolveFolders(string registryKey, string registryValueName, IEnumerable<string> defaultResolveFolders)
        {
            string resolveFoldersTemp = null;
            if (!string.IsNullOrWhiteSpace(registryKey) && !string.IsNullOrWhiteSpace(registryValueName))
            {
                resolveFoldersTemp = RegistryLookup(registryKey, registryValueName);
            }

            IEnumerable<string> resolveFoldersCheck = null;
            // The registry value is used only if it is not blank and every semicolon-separated
            // entry is an existing directory. For example, "C:\a;C:\missing" falls back entirely
            // to the defaults, and so does a trailing semicolon, because the empty entry fails the
            // check.
            if (string.IsNullOrWhiteSpace(resolveFoldersTemp) || !resolveFoldersTemp.Split(';').All(Directory.Exists))
            {
                resolveFoldersCheck = defaultResolveFolders;
            }
            else
            {
                resolveFoldersCheck = resolveFoldersTemp.Split(';');
            }

            ResolveFolders(resolveFoldersCheck);

            // Returns the folders actually applied, so a caller can tell whether the defaults were
            // used.
            return resolveFoldersCheck;
        }

        private static void RegisterEnvironmentPaths()
        {
            foreach (var resolveFolder in _resolveFolders)
            {
                var finalPath = resolveFolder;
                // An entry with an extension is treated as a file path and reduced to its
                // directory.
                if (Path.HasExtension(finalPath))
                {
                    finalPath = Path.GetDirectoryName(finalPath);
                }

                if (string.IsNullOrWhiteSpace(finalPath))
                {
                    throw new ArgumentNullException("finalPath");
                }

                // Throwing here leaves any earlier entries from this loop already added to PATH.
                if (!Directory.Exists(finalPath))
                {
                    throw new Exception(string.Format(Resource.RegisterEnvironmentPathEx_InvalidResolveFolder, finalPath));
                }

                var existingPaths = Environment.GetEnvironmentVariable("PATH") ?? string.Empty;
                // Matches whole entries ignoring case, so "C:\Tools" and "C:\Tools\" count as
                // different.
                bool existsPath = new List<string>(existingPaths.Split(Path.PathSeparator))
                    .Contains(finalPath, StringComparer.InvariantCultureIgnoreCase);
                if (!existsPath)
                {
                    var oldLength = existingPaths.Length;
                    var iAdded = (finalPath + Path.PathSeparator).Length;

                    // Prepending makes these folders searched before the existing entries; only
                    // the process environment changes.
                    Environment.SetEnvironmentVariable("PATH", finalPath + Path.PathSeparator + existingPaths, EnvironmentVariableTarget.Process);
                    var post = Environment.GetEnvironmentVariable("PATH") ?? string.Empty;

                    // The new PATH must be exactly the added text longer. For example, an old
                    // length of 100 plus "C:\p;" (5 characters) must give 105; otherwise the old
                    // value is restored and an error is thrown.
                    if (oldLength != post.Length - iAdded)
                    {
                        Environment.SetEnvironmentVariable("PATH", existingPaths, EnvironmentVariableTarget.Process);
                        throw new Exception(Resource.RegisterEnvironmentPathEx_LongPath);
                    }
                }
            }
        }

        /// <summary>
        /// An empty reference list returns true. The directory text may appear anywhere in a
        /// reference path, not only at its start, and the comparison ignores case.
        /// </summary>
        public static bool IsAllReferencesExistsUnderRoot(SourceFile rootFile, IEnumerable<FileReference> refsToCheck)
        {
            if (refsToCheck == null)
            {
                throw new ArgumentNullException("refs");
            }

            // The trailing backslash stops "C:\proj" from matching paths under "C:\project".
            var rootFileInfo = (new FileInfo(rootFile.FileName).DirectoryName.ToLower() + "\\");
            return refsToCheck.All(x => x.Path.ToLower().Contains(rootFileInfo));
        }
    }
}
