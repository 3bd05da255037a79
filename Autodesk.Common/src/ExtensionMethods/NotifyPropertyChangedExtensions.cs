using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Autodesk.Common.ExtensionMethods
{
    /// <summary>
    /// Helper method to encapsulate <see cref="PropertyChangedEventHandler"/> duties.
    /// </summary>
    public static class NotifyPropertyChangedExtensions
    {
        /// <summary>
        /// Raises <see cref="PropertyChangedEventHandler"/> if the oldValue does not equal the newValue. 
        /// Returns True if the value changed, otherwise false.
        /// <para></para> <see cref="object.Equals(object)"/> method is called for value types.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="handler"></param>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        /// <returns></returns>
        public static bool ChangeValueAndNotify<T>(this PropertyChangedEventHandler handler, object sender, ref T oldValue, T newValue, [CallerMemberName] string propertyName = "")
        {
            //NOTE: Not sure if it is ok to add a constraint of T is IEquatable and use the "==" operator. The implementation
            //      of IEquatable<T> may not be return: i.e. public bool Equals(T c) { return true; }
            //      Hence if a consumer wants this behaviour, then IEquatable<T> would be the way to implement it.
            if (EqualityComparer<T>.Default.Equals(oldValue, newValue))
            {
                // No event when the values are equal; the field stays untouched.
                return false;
            }

            // The field is written before the event so handlers reading the property see the new
            // value.
            oldValue = newValue;
            handler?.Invoke(sender, new PropertyChangedEventArgs(propertyName));
            return true;
        }

        /// <summary>
        /// Raises <see cref="PropertyChangedEventHandler"/> if the oldValue does not equal the newValue. It uses the array 
        /// of strings to signal for each of the properties.
        /// Returns True if the value changed, otherwise false.
        /// <para></para> <see cref="object.Equals(object)"/> method is called for value types.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="handler"></param>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        /// <param name="propertyNames">Array of the properties that should be sent in the <see cref="PropertyChangedEventHandler"/>. This uses a handler for each.</param>
        /// <returns></returns>
        public static bool ChangeValueAndNotify<T>(this PropertyChangedEventHandler handler, object sender, ref T oldValue, T newValue, string[] propertyNames)
        {
           // Checked before the comparison, so a null array throws even when the value is
           // unchanged.
           if (propertyNames == null) { throw new ArgumentNullException(nameof(propertyNames)); }

            //NOTE: Not sure if it is ok to add a constraint of T is IEquatable and use the "==" operator. The implementation
            //      of IEquatable<T> may not be return: i.e. public bool Equals(T c) { return true; }
            //      Hence if a consumer wants this behaviour, then IEquatable<T> would be the way to implement it.
            if (EqualityComparer<T>.Default.Equals(oldValue, newValue))
            {
                return false;
            }

            oldValue = newValue;
            if (handler != null)
            {
                // One event per name, in array order; an empty array updates the value and raises
                // nothing.
                foreach (var name in propertyNames)
                {
                    handler.Invoke(sender, new PropertyChangedEventArgs(name));
                }
            }
            return true;
        }
    }
}
