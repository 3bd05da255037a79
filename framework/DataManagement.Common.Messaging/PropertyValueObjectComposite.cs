using System.Collections.Generic;

namespace DataManagement.Common.Messaging
{
    /// <summary>
    /// A property value made of named parts; like PropertyValueObject it is passed on unwrapped.
    /// </summary>
    public class PropertyValueObjectComposite : Dictionary<string, PropertyValueObject>
    {
    }
}
