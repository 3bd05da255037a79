using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace DWFGenerator.DWFLibrary.Utils
{
    /// <summary> The hosts whose publish options the manager hands out. </summary>
    public enum OptionCategory
    {
        Revit,
        OptionRevit2012 = Revit
    }

    /// <summary>
    /// The process's publish options: those set from a saved PublishOptions document, else each
    /// category's defaults.
    /// </summary>
    public class PublishOptionsManager
    {
        private static readonly PublishOptionsManager s_instance = new PublishOptionsManager();
        private PublishOptions m_options;

        public static PublishOptionsManager Instance
        {
            get { return s_instance; }
        }

        /// <summary> Reads the options from a PublishOptions document (XML). </summary>
        public void SetPublishOptionsString(string publishOptions)
        {
            using (StringReader reader = new StringReader(publishOptions))
                m_options = (PublishOptions)new XmlSerializer(typeof(PublishOptions)).Deserialize(reader);
        }

        /// <summary> The option of the category that was set, else its defaults. </summary>
        public PublishOption GetPublishOptions(OptionCategory category)
        {
            PublishOption option = m_options == null || m_options.Items == null ? null
                : m_options.Items.FirstOrDefault(o => string.Equals(o.ID, Revit2012Option.CategoryID, System.StringComparison.OrdinalIgnoreCase));
            return option ?? new Revit2012Option();
        }

        /// <summary> The defaults of the category with the id (none for another category). </summary>
        public PublishOption GetDefaultPublishOptions(string categoryId)
        {
            return categoryId == Revit2012Option.CategoryID ? new Revit2012Option() : null;
        }
    }
}
