/*
 * Loads native libraries through kernel32 and keeps track of the handles it obtained, so they can
 * be freed one by one or all together.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Autodesk.DataManagement.Addin.Framework.Utilities
{
    public static class WinApiManager
    {
        static Dictionary<IntPtr, string> m_loadedModules = new Dictionary<IntPtr, string>();

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern IntPtr LoadLibrary(string libname);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        static extern bool FreeLibrary(IntPtr hModule);

        public static IntPtr LoadModule(string fullPathName)
        {
            var filename = Path.GetFileName(fullPathName);
            // A missing file, or a file name already loaded from any folder, returns IntPtr.Zero
            // without loading anything.
            if (!File.Exists(fullPathName) || m_loadedModules.ContainsValue(filename))
                return IntPtr.Zero;
            var hModule = LoadLibrary(fullPathName);
            if (hModule != IntPtr.Zero)
                m_loadedModules.Add(hModule, filename);
            return hModule;
        }

        public static bool FreeModule(IntPtr hModule)
        {
            // FreeLibrary is called even for a handle that this class did not load.
            if (m_loadedModules.ContainsKey(hModule))
                m_loadedModules.Remove(hModule);
            return FreeLibrary(hModule);
        }

        public static void FreeAllLoadedModules()
        {
            // Each tracked handle is freed once, then the table is cleared.
            foreach (var item in m_loadedModules.Keys)
            {
                FreeLibrary(item);
            }
            m_loadedModules.Clear();
        }
    }
}
