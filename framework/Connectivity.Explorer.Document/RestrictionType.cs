namespace Connectivity.Explorer.Document
{
    /// <summary> Why an entity is restricted in a command's dialog, and how the dialog treats it. </summary>
    public enum RestrictionType
    {
        Restriction,
        Warning,
        CheckedOut,
        Cloaked,
        FileCheckout,
        Permission,
        PropertyCompliance,
        SetReadOnly,
        SetUnselectable
    }
}
