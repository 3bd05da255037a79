namespace Connectivity.ClientShared.Doc.Presentation.API.Dialogs
{
    /// <summary> One line of an edit-properties result: the entity, the property, the old and new value and the message. </summary>
    public class Result
    {
        public Result(string entityName, string propertyName, bool success, object oldValue, object newValue, string message)
        {
            EntityName = entityName;
            PropertyName = propertyName;
            Success = success;
            OldValue = oldValue;
            NewValue = newValue;
            Message = message;
        }

        public string EntityName { get; private set; }
        public string PropertyName { get; private set; }
        public bool Success { get; private set; }
        public object OldValue { get; private set; }
        public object NewValue { get; private set; }
        public string Message { get; private set; }
    }
}
