using System;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Framework
{
    /// <summary> What happened to a property that is checked. </summary>
    public enum PropertyState
    {
        UNCHANGED,
        MODIFIED,
        ADDED,
        DELETED,
    }

    /// <summary> What the check of a property asks the grid to do (flags). </summary>
    [Flags]
    public enum ValidateOperation
    {
        NONE = 0,
        DELETE = 1,
        READ_ONLY = 2,
        PROPERTY_SET = 4,
        ERROR_MESSAGE = 8,
    }

    /// <summary> A property of the grid to check: the owner sets Valid, the error and what the grid does. </summary>
    public class ValidatePropertyEventArgs : EventArgs
    {
        public ValidatePropertyEventArgs(PropertyItem property, PropertyState state)
        {
            Property = property;
            State = state;
            Valid = true;
            ErrorText = string.Empty;
        }

        public PropertyItem Property { get; private set; }

        public PropertyState State { get; private set; }

        public bool Valid { get; set; }

        public string ErrorText { get; set; }

        public ValidateOperation Operation { get; set; }

        public int ErrorColumnIndex { get; set; }
    }

    /// <summary> A property whose value was edited in the grid. </summary>
    public class PropertyValueEditedEventArgs : EventArgs
    {
        public PropertyValueEditedEventArgs(PropertyDefinition definition, PropertyItem property)
        {
            Definition = definition;
            Property = property;
        }

        public PropertyDefinition Definition { get; private set; }

        public PropertyItem Property { get; private set; }
    }
}
