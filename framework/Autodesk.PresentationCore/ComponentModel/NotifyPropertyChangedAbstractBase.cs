using System.Collections.Generic;
using System.ComponentModel;

namespace Autodesk.PresentationCore.ComponentModel
{
    /// <summary>
    /// Base of bindable objects: raises <see cref="PropertyChanged"/> for a named property.
    /// </summary>
    public abstract class NotifyPropertyChangedAbstractBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Stores the value in the field and raises the change when it differs; true when it
        /// changed.
        /// </summary>
        protected bool ChangeProperty<T>(string propertyName, ref T field, ref T value)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }
            field = value;
            FirePropertyChanged(propertyName);
            return true;
        }
    }
}
