namespace CreateObject.Dialogs.ObjectDialogs
{
    /// <summary>The dialog that creates a custom object of a custom entity definition.</summary>
    public class CreateCustomObjectDialog
    {
        public CreateCustomObjectDialog(long entityId)
        {
            EntityId = entityId;
        }

        public long EntityId { get; private set; }
    }

    /// <summary>The dialog that edits a custom object.</summary>
    public class EditCustomObjectDialog
    {
        public EditCustomObjectDialog(long entityId)
        {
            EntityId = entityId;
        }

        public long EntityId { get; private set; }
    }
}
