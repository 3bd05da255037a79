/*
 * Registers or unregisters the COM DLL that sits beside this executable by running regsvr32
 * silently with no window. Main reads its first argument as a boolean: true registers, and any
 * other value, including one that doesn't parse, unregisters. Registration runs only when the
 * CLSID's registered InProcServer32 path is missing or absent from disk, the file there has no
 * parseable product version, or the local DLL's product version is higher.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace ComRegistrationExe {
    class Program {
        const string CLSID = "{00AB5D8D-2B8F-416b-9761-92FACC8872BE}";
        static string GetAssemblyDirectory() {
            string assemblyPath = Assembly.GetExecutingAssembly().Location;

            return Path.GetDirectoryName(assemblyPath);
        }
        static string GetDocumentManagerPath() {
            return Path.Combine(GetAssemblyDirectory(), "swdocumentmgr.dll");
        }
        static void RegisterCom(string solidworksComDllPath) {
            try {
                // The /s switch suppresses regsvr32's message boxes, so success or failure is
                // never shown to the user.
                string arguments = $"/s \"{solidworksComDllPath}\"";
                using (Process proc = new Process()) {
                    proc.StartInfo.FileName = @"regsvr32.exe";
                    proc.StartInfo.WorkingDirectory = GetAssemblyDirectory();
                    proc.StartInfo.Arguments = arguments;
                    proc.StartInfo.UseShellExecute = false;
                    proc.StartInfo.CreateNoWindow = true;
                    proc.Start();
                    // Blocks until regsvr32 exits, but its exit code is never read.
                    proc.WaitForExit();
                    proc.Close();
                }
            }
            catch (Exception) {
                throw;
            }
        }
        static bool isUpgradeNeeded(string localAssemblyPath) {
            // A null value name reads the key's default value, which holds the registered DLL
            // path; a missing key yields null.
            var rk = Registry.GetValue($@"HKEY_CLASSES_ROOT\CLSID\{CLSID}\InProcServer32", null, null);
            var exsistingPath = rk as string;

            if (exsistingPath == null || !File.Exists(exsistingPath)) {
                return true;
            }

            var existingAssemblyVersion = getProductVersion(exsistingPath);

            if (existingAssemblyVersion == null) {
                return true;
            }

            return getProductVersion(localAssemblyPath) > existingAssemblyVersion;
        }
        static Version getProductVersion(string pathToAssembly) {
            FileVersionInfo info = FileVersionInfo.GetVersionInfo(pathToAssembly);
            Version version;
            if (!Version.TryParse(info.ProductVersion, out version)) {
                return null;
            }
            return (version);
        }
        static void UnRegisterCom(string solidworksComDllPath) {
            string arguments = $"/s /u \"{ solidworksComDllPath}\"";
            using (Process proc = new Process()) {
                proc.StartInfo.FileName = @"regsvr32.exe";
                proc.StartInfo.WorkingDirectory = GetAssemblyDirectory();
                proc.StartInfo.Arguments = arguments;
                proc.StartInfo.UseShellExecute = false;
                proc.StartInfo.CreateNoWindow = true;
                proc.Start();
                proc.WaitForExit();
                proc.Close();
            }
        }
        static void Main(string[] args) {
            var asmPath = GetDocumentManagerPath();

            bool isInstall = false;
            // The parse ignores case, and a failed parse leaves isInstall false.
            bool.TryParse(args[0], out isInstall);

            if (isInstall) {
                if (isUpgradeNeeded((asmPath))) {
                    RegisterCom(asmPath);
                }
            } else {
                UnRegisterCom(asmPath);
            }
        }
    }
}
