/*
 * Three node kinds, root, folder and file, with the values 0, 1 and 2.
 */
namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects
{
    public enum TreeNodeType
    {
        Root,
        Folder,
        File,
    }    
}
