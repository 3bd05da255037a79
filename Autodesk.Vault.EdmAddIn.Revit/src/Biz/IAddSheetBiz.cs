namespace Autodesk.Vault.EdmAddIn.Revit.Biz
{
    /// <summary> Adding the sheets of a model to the vault (the class registered for it holds only its sheet sender). </summary>
    public interface IAddSheetBiz
    {
    }
}
