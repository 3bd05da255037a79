/*
 * Holds an attribute's display name, system name, tag and BOM flag; the constructor fills all but
 * the flag.
 */
namespace Connectivity.Explorer.Package.ImportExport.Forms
{
    internal class AttributeItemWrapper
    {
        public string DisplayName { get; set; }
        public string SystemName { get; set; }
        public string Tag { get; set; }
        public bool IsBom { get; set; }

        /// <summary>
        /// Omitted system name and tag become empty strings, and IsBom stays false until it is set.
        /// </summary>
        public AttributeItemWrapper(string dispName, string sysName = "", string tag = "")
        {
           
            DisplayName = dispName;
            SystemName = sysName;
            Tag = tag;
        }
     


    }
}
