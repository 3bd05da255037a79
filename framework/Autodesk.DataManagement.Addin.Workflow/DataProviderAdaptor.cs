namespace Autodesk.DataManagement.Addin.Workflow
{
    /// <summary> The base of the add-ins' data providers of a workflow. </summary>
    public class DataProviderAdaptor
    {
    }
}
