/*
 * Passes a wrapped property's Id and display name straight through, and adds a primary flag whose
 * changes raise a change notification for DisplayName.
 */
using System.ComponentModel;
using Connectivity.Inventor.Forms.Presentation;

namespace Connectivity.Inventor.Forms
{
    //just a wrapper
    public class PropertyWrapper : IProperty, INotifyPropertyChanged
    {
        private IProperty _property;
        private bool _isPrimaryProperty;

        public PropertyWrapper(IProperty property)
        {
            _property = property;
        }

        public bool IsPrimaryProperty
        {
            get { return _isPrimaryProperty; }
            set
            {
                // Only a real change notifies, so assigning the current value again raises no
                // event.
                if (value != _isPrimaryProperty)
                {
                    _isPrimaryProperty = value;
                    // Raises the event under DisplayName, not the flag's own name, so only
                    // listeners watching DisplayName re-read.
                    NotifyPropertyChanged("DisplayName");
                }
            }
        }

        #region Implementation of IProperty

        public string DisplayName
        {
            get { return _property.DisplayName; }
        }

        public string Id
        {
            get { return _property.Id; }
        }
        
        #endregion

        #region INotifyPropertyChanged members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        private void NotifyPropertyChanged(string info)
        {
            // Checks for subscribers first, since invoking an event with no handlers would throw.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

    }
}
