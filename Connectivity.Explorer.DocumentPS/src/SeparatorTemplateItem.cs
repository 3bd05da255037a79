/*
 * A divider entry for a template list. It shows only a resource label, returns no path, and never
 * validates.
 */
namespace Connectivity.Explorer.DocumentPS
{
    public class SeparatorTemplateItem : ITemplateItem
    {
        public SeparatorTemplateItem()
        {

        }

        #region ITemplateItem Members

        public string DisplayPath
        {
            get
            {
                return Resource.separatorTemplatePath;
            }
        }

        /// <summary>
        /// Returning null means that choosing the separator selects no template.
        /// </summary>
        public TemplatePath GetSelectedPath()
        {
            return null;
        }

        public bool ValidatePath()
        {
            return false;
        }

        #endregion

        public override string ToString()
        {
            return this.DisplayPath;
        }
    }
}
