/*
 * Defines two fixed string keys, naming a file-type return flag and a file-type result.
 */
namespace JALVIREX.Addins.FileServices.AutoCAD
{
    public static class ProviderPropertyNames
    {
        public static readonly string ReturnAutoCADFileType = "AutoCAD.FileType.Return";
        public static readonly string AutoCADFileTypeResult = "AutoCAD.FileType.Result";
    }
}
