/*
 * Holds a display title that only the constructor sets; the private setter raises a Title change
 * notification so bound views pick up the value.
 */
using JALVIREX.PresentationFramework.ComponentModel;

namespace JALVIREX.Administration.SettingsConsole.Models
{
    public class FileServiceItem : ModelBase
    {
        private string m_Title;
        public string Title
        {
            get { return m_Title; }
            private set
            {
                m_Title = value;
                FirePropertyChanged("Title");
            }
        }

        public FileServiceItem(string title) : base()
        {
            this.Title = title;
        }
    }
}
