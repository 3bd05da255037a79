// Stand-in for the host's ribbon library (namespace Autodesk.Windows): a ribbon or quick-access
// toolbar button, which tells its listeners when a property such as IsVisible changes.
using System.ComponentModel;
using System.Windows.Input;

namespace Autodesk.Windows
{
    public class RibbonButton : INotifyPropertyChanged
    {
        private bool m_isVisible = true;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Id { get; set; }

        /// <summary> Run when the button is pressed. </summary>
        public ICommand CommandHandler { get; set; }

        public bool IsVisible
        {
            get { return m_isVisible; }
            set
            {
                if (m_isVisible == value)
                    return;
                m_isVisible = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsVisible"));
            }
        }

        /// <summary> Presses the button: runs its command, as the host does on a click. </summary>
        public void Press()
        {
            if (CommandHandler != null && CommandHandler.CanExecute(this))
                CommandHandler.Execute(this);
        }
    }
}
