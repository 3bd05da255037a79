namespace DataManagement.Common.Messaging
{
    /// <summary>
    /// A property value of a message, wrapped so that it can be carried with the message.
    /// </summary>
    public class PropertyValueObject
    {
        public PropertyValueObject(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }

        public override string ToString()
        {
            return Value == null ? string.Empty : Value.ToString();
        }
    }
}
