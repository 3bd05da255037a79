namespace Autodesk.DataManagement.Addin.Framework.Currency
{
    /// <summary> An operation on a file whose server status it changed. </summary>
    public class FileOperation
    {
    }
}
