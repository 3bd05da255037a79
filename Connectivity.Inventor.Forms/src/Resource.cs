/*
 * Exposes the add-in dialogs' help icon and their open-file filter texts as typed static
 * properties. Each string property passes a key equal to its own name to ResourceUtil.GetString on
 * every read. The text therefore follows the UI culture in force at that moment, and nothing is
 * cached here. The icon is built in code rather than read from the resources.
 */
using System.Drawing;

namespace Connectivity.Inventor.Forms
{
    /// <summary>The add-in dialogs' strings (Resource.resx, read through ResourceUtil) and images.</summary>
    internal static class Resource
    {
        /// <summary>The help button's image: a blank placeholder.</summary>
        internal static Bitmap Help_16
        {
            // A new 16 by 16 bitmap is made on each read, so two reads give two distinct objects.
            // A caller that disposes its copy does not affect later reads, and one that reads it
            // repeatedly allocates each time. The bitmap uses the 32-bit ARGB format with every
            // pixel zero, which draws as fully transparent.
            get { return new Bitmap(16, 16); }
        }

        internal static string IDS_OPEN_FILE_FILTER_ACADDWG
        {
            // The key string must match an entry in Resource.resx character for character. A typo
            // or missing entry yields null rather than an exception, which surfaces only where the
            // caller uses the text.
            get { return ResourceUtil.GetString("IDS_OPEN_FILE_FILTER_ACADDWG"); }
        }

        internal static string IDS_OPEN_FILE_FILTER_ALIAS_FILES
        {
            get { return ResourceUtil.GetString("IDS_OPEN_FILE_FILTER_ALIAS_FILES"); }
        }

        internal static string IDS_OPEN_FILE_FILTER_ALL_FILES
        {
            get { return ResourceUtil.GetString("IDS_OPEN_FILE_FILTER_ALL_FILES"); }
        }

        internal static string IDS_OPEN_FILE_FILTER_CATIA_V4_FILES
        {
            get { return ResourceUtil.GetString("IDS_OPEN_FILE_FILTER_CATIA_V4_FILES"); }
        }

        internal static string IDS_OPEN_FILE_FILTER_CATIA_V5_FILES
        {
            get { return ResourceUtil.GetString("IDS_OPEN_FILE_FILTER_CATIA_V5_FILES"); }
        }

        internal static string IDS_OPEN_FILE_FILTER_CREO_PARAMETRIC_FILES
        {
            get { return ResourceUtil.GetString("IDS_OPEN_FILE_FILTER_CREO_PARAMETRIC_FILES"); }
        }

        internal static string IDS_OPEN_FILE_FILTER_DWF_MARKUP_FILES
        {
            get { return ResourceUtil.GetString("IDS_OPEN_FILE_FILTER_DWF_MARKUP_FILES"); }
        }

        internal static string IDS_OPEN_FILE_FILTER_DXF_FILES
        {
            get { return ResourceUtil.GetString("IDS_OPEN_FILE_FILTER_DXF_FILES"); }
        }

        internal static string IDS_OPEN_FILE_FILTER_IDF_BOARD_FILES
        {
            get { return ResourceUtil.GetString("IDS_OPEN_FILE_FILTER_IDF_BOARD_FILES"); }
        }

        internal static string IDS_OPEN_FILE_FILTER_IGES
        {
            get { return ResourceUtil.GetString("IDS_OPEN_FILE_FILTER_IGES"); }
        }

        internal static string IDS_OPEN_FILE_FILTER_INVENTOR_ASSEMBLIES
        {
            get { return ResourceUtil.GetString("IDS_OPEN_FILE_FILTER_INVENTOR_ASSEMBLIES"); }
        }

        internal static string IDS_OPEN_FILE_FILTER_INVENTOR_COMPONENT_FILES
        {
            get { return ResourceUtil.GetString("IDS_OPEN_FILE_FILTER_INVENTOR_COMPONENT_FILES"); }
        }

        internal static string IDS_OPEN_FILE_FILTER_INVENTOR_DRAWINGS
        {
            get { return ResourceUtil.GetString("IDS_OPEN_FILE_FILTER_INVENTOR_DRAWINGS"); }
        }

        /// <summary>
        /// The property names only mirror the keys; the returned text is whatever the resx entry
        /// holds, so changing what a filter offers means editing that entry, not this class.
        /// </summary>
        internal static string IDS_OPEN_FILE_FILTER_INVENTOR_FILES
        {
            get { return ResourceUtil.GetString("IDS_OPEN_FILE_FILTER_INVENTOR_FILES"); }
        }

        internal static string IDS_OPEN_FILE_FILTER_INVENTOR_IFEATURES
        {
            get { return ResourceUtil.GetString("IDS_OPEN_FILE_FILTER_INVENTOR_IFEATURES"); }
        }

        internal static string IDS_OPEN_FILE_FILTER_INVENTOR_PARTS
        {
            get { return ResourceUtil.GetString("IDS_OPEN_FILE_FILTER_INVENTOR_PARTS"); }
        }

        internal static string IDS_OPEN_FILE_FILTER_INVENTOR_PRESENTATIONS
        {
            get { return ResourceUtil.GetString("IDS_OPEN_FILE_FILTER_INVENTOR_PRESENTATIONS"); }
        }

        internal static string IDS_OPEN_FILE_FILTER_JT_FILES
        {
            get { return ResourceUtil.GetString("IDS_OPEN_FILE_FILTER_JT_FILES"); }
        }

        internal static string IDS_OPEN_FILE_FILTER_NX_FILES
        {
            get { return ResourceUtil.GetString("IDS_OPEN_FILE_FILTER_NX_FILES"); }
        }

        internal static string IDS_OPEN_FILE_FILTER_PARASOLID_BINARY_FILES
        {
            get { return ResourceUtil.GetString("IDS_OPEN_FILE_FILTER_PARASOLID_BINARY_FILES"); }
        }

        internal static string IDS_OPEN_FILE_FILTER_PARASOLID_TEXT_FILES
        {
            get { return ResourceUtil.GetString("IDS_OPEN_FILE_FILTER_PARASOLID_TEXT_FILES"); }
        }

        internal static string IDS_OPEN_FILE_FILTER_REVIT_FILES
        {
            get { return ResourceUtil.GetString("IDS_OPEN_FILE_FILTER_REVIT_FILES"); }
        }

        internal static string IDS_OPEN_FILE_FILTER_RHINO_FILES
        {
            get { return ResourceUtil.GetString("IDS_OPEN_FILE_FILTER_RHINO_FILES"); }
        }

        internal static string IDS_OPEN_FILE_FILTER_SAT
        {
            get { return ResourceUtil.GetString("IDS_OPEN_FILE_FILTER_SAT"); }
        }

        internal static string IDS_OPEN_FILE_FILTER_SOLIDWORKS_FILES
        {
            get { return ResourceUtil.GetString("IDS_OPEN_FILE_FILTER_SOLIDWORKS_FILES"); }
        }

        internal static string IDS_OPEN_FILE_FILTER_SOLID_EDGE_FILES
        {
            get { return ResourceUtil.GetString("IDS_OPEN_FILE_FILTER_SOLID_EDGE_FILES"); }
        }

        internal static string IDS_OPEN_FILE_FILTER_STEP
        {
            get { return ResourceUtil.GetString("IDS_OPEN_FILE_FILTER_STEP"); }
        }

        internal static string IDS_OPEN_FILE_FILTER_STL_FILES
        {
            // Adding a filter takes both a resx entry and a property like these with the same
            // name. Nothing here checks that the two agree, so the compiler catches a misspelt
            // property use but not a misspelt key.
            get { return ResourceUtil.GetString("IDS_OPEN_FILE_FILTER_STL_FILES"); }
        }
    }
}
