namespace Autodesk.DataManagement.Addin.Workflow
{
    /// <summary> Marks a data provider of the sign-in workflow. </summary>
    public interface ILoginDataProvider
    {
    }
}
