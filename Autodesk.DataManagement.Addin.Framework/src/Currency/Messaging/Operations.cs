namespace Autodesk.DataManagement.Addin.Framework.Currency.Messaging
{
    /// <summary> The operation a message comes from; None until a caller sets one. </summary>
    public enum Operations
    {
        None
    }
}
