/*
 * Converts property set ids between the Inventor scheme and the JALVIREX scheme, and offers small
 * path checks used by the file services. The two converters map the summary, document summary and
 * user defined set ids in opposite directions and pass every other id through unchanged.
 */
using System.Text.RegularExpressions;

namespace JALVIREX.AddIns.FileServices.Inventor
{
    public class InventorUtils
    {
        public const string INVENTOR_SUMMARY_PROPERTY_SET_ID = "{3D38DE39-0588-4C14-BB37-18F4D5DD31C7}";
        public const string INVENTOR_DOC_SUMMARY_PROPERTY_SET_ID = "{8CF58000-DA66-4AE6-8FF0-7B58406FB049}";
        public const string INVENTOR_USER_DEFINED_PROPERTY_SET_ID = "{9929ADB8-6407-413E-B3DC-CB9AD2F564B7}";

        public const string JALVIREX_SUMMARY_PROPERTY_SET_ID = "{F29F85E0-4FF9-1068-AB91-08002B27B3D9}";
        public const string JALVIREX_DOC_SUMMARY_PROPERTY_SET_ID = "{D5CDD502-2E9C-101B-9397-08002B2CF9AE}";
        public const string JALVIREX_USER_DEFINED_PROPERTY_SET_ID = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}";
        public const string JALVIREX_STORAGE_PROPERTY_SET_ID = "{B725F130-47EF-101A-A5F1-02608C9EEBAC}";

        /// <summary>
        /// Uppercases the input before comparing it with the uppercase constants, so a lowercase
        /// Inventor id still maps. An unmatched id is returned as given, in its original case. A
        /// null id throws from ToUpper.
        /// </summary>
        public static string InventorSetIdToPropSetId(string inventorSetId)
        {
            switch (inventorSetId.ToUpper())
            {
                case INVENTOR_DOC_SUMMARY_PROPERTY_SET_ID:
                    return JALVIREX_DOC_SUMMARY_PROPERTY_SET_ID;
                case INVENTOR_SUMMARY_PROPERTY_SET_ID:
                    return JALVIREX_SUMMARY_PROPERTY_SET_ID;
                case INVENTOR_USER_DEFINED_PROPERTY_SET_ID:
                    return JALVIREX_USER_DEFINED_PROPERTY_SET_ID;
                default:
                    return inventorSetId;
            }
        }

        /// <summary>
        /// Reverse of InventorSetIdToPropSetId. The storage set id has no Inventor counterpart and
        /// comes back unchanged.
        /// </summary>
        public static string PropSetIdToInventorSetId(string propSetId)
        {
            if (propSetId.ToUpper() == JALVIREX_DOC_SUMMARY_PROPERTY_SET_ID)
            {
                return INVENTOR_DOC_SUMMARY_PROPERTY_SET_ID;
            }
            else if (propSetId.ToUpper() == JALVIREX_SUMMARY_PROPERTY_SET_ID)
            {
                return INVENTOR_SUMMARY_PROPERTY_SET_ID;
            }
            else if (propSetId.ToUpper() == JALVIREX_USER_DEFINED_PROPERTY_SET_ID)
            {
                return INVENTOR_USER_DEFINED_PROPERTY_SET_ID;
            }

            return propSetId;
        }

        public static string RemoveQuotesFromPath(string fullPath)
        {
            // Strips every single and double quote anywhere in the string. For example, a quoted
            // C:\a b\x.ipt comes back without its quotes.
            return Regex.Replace(fullPath, "['\"]", "");
        }

        /// <summary>
        /// Compares the extension ignoring case, so Part.DWG counts. A name without an extension
        /// gives an empty extension and returns false.
        /// </summary>
        public static bool IsDwg(string fileName)
        {
            string ext = System.IO.Path.GetExtension(fileName);
            return ext != null && ext.Equals(".dwg", System.StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Same test as IsDwg, applied to the .ipj extension.
        /// </summary>
        public static bool IsValidProjectFile(string fileName)
        {
            string ext = System.IO.Path.GetExtension(fileName);
            return ext != null && ext.Equals(".ipj", System.StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
