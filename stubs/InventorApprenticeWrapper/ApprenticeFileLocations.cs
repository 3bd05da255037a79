// Stand-in for the native Apprentice wrapper (InventorApprenticeWrapper.ApprenticeFileLocations):
// lists the project files and the active project's libraries that the Apprentice server knows.
// It reads them from the Apprentice stand-in (stubs/Inventor), which knows the active project only.
using Inventor;

namespace InventorApprenticeWrapper
{
    public static class ApprenticeFileLocations
    {
        private static HostFileLocations Locations
        {
            get { return (HostFileLocations)new ApprenticeServerComponentClass().FileLocations; }
        }

        /// <summary>The known project files: the active one, when set.</summary>
        public static void ProjectFiles(ref int count, ref string[] files)
        {
            string active = Locations.FileLocationsFile;
            files = string.IsNullOrEmpty(active) ? new string[0] : new[] { active };
            count = files.Length;
        }

        /// <summary>The active project's libraries: display names and paths, entry by entry.</summary>
        public static void Libraries(ref int count, ref string[] displayNames, ref string[] paths)
        {
            string[] names = new string[0];
            string[] folders = new string[0];
            Locations.Libraries(out count, ref names, ref folders);
            for (int i = 0; i < count && i < displayNames.Length && i < paths.Length; i++)
            {
                displayNames[i] = names[i];
                paths[i] = folders[i];
            }
        }
    }
}
