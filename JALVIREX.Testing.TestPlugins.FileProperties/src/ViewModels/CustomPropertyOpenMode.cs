/*
 * Modes passed to the custom property view model: default or image editing.
 */
namespace JALVIREX.Testing.TestPlugins.FileProperties.ViewModels
{
    public enum CustomPropertyOpenMode
    {
        Default = 0,
        ImageEdit = 1
    }
}
