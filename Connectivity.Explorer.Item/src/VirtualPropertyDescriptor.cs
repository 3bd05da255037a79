using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// Overridable PropertyDescriptor implementation.
    /// </summary>
    /// 
    public class VirtualPropertyDescriptor : System.ComponentModel.PropertyDescriptor
    {
        /// <summary>
        /// Describes a property that holds no value: GetValue always returns null and SetValue
        /// discards its input.
        /// </summary>
        private string propertyName;
        private Type propertyType;
        private bool isReadOnly;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="propertyName">Name of this property.</param>
        /// <param name="propertyType">Type of this property.</param>
        public VirtualPropertyDescriptor(string propertyName, Type propertyType, bool isReadOnly)
            : base(propertyName, null)
        {
            this.propertyName = propertyName;
            this.propertyType = propertyType;
            this.isReadOnly = isReadOnly;
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override bool IsReadOnly
        {
            get { return this.isReadOnly; }
        }

        public override object GetValue(object component)
        {
            return null;
        }

        public override string Name
        {
            get { return this.propertyName; }
        }

        /// <summary>
        /// This property must be implemented in order to show the property
        /// in the PropertyGrid odd though it might seem.
        /// </summary>
        public override Type ComponentType
        {
            get
            {
                // Tied to UserControl as the owning component type, so the grid accepts the
                // descriptor for any control.
                return typeof(UserControl);
            }
        }

        public override Type PropertyType
        {
            get { return propertyType; }
        }

        public override void ResetValue(object component)
        {
            // Not currently supported
        }

        public override void SetValue(object component, object val)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            // Always true, so the grid treats the value as changed from its default.
            return true;
        }
    }
}
