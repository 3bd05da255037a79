using System.Collections.Generic;
using System.ComponentModel;

namespace DataManagement.Common.Messaging.Viewer.Utils
{
    /// <summary>
    /// Base of the viewer's bindable objects. ChangeProperty stores a new value and raises
    /// PropertyChanged only when the value differs.
    /// </summary>
    public abstract class NotifyPropertyChangedAbstractBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Returns true when the value changed.
        /// </summary>
        protected bool ChangeProperty<T>(string propertyName, ref T field, ref T value)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            FirePropertyChanged(propertyName);
            ChangePropertyCausedChange();
            return true;
        }

        /// <summary>
        /// Called after every change made through ChangeProperty.
        /// </summary>
        protected virtual void ChangePropertyCausedChange()
        {
        }

        protected void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
