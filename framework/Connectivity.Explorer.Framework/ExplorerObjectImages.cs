using System.IO;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// The image of an explorer object in a tree or grid: its file type's (its name's extension)
    /// when the client holds one, else the folder image for tree nodes and the document image.
    /// </summary>
    public static class ExplorerObjectImages
    {
        private static readonly FileTypeImageList s_fileTypes = new FileTypeImageList();

        extension(IExplorerObject explorerObject)
        {
            public ImageInfo GetImage()
            {
                string extension = Path.GetExtension(explorerObject.Name ?? string.Empty).ToLowerInvariant();
                string key = explorerObject.GetType().FullName + extension;
                FrameworkImages.ImageIds16 fallback = explorerObject is IExplorerTreenode ? FrameworkImages.ImageIds16.Folder : FrameworkImages.ImageIds16.Document;
                return new ImageInfo(key, s_fileTypes.GetImage(extension) ?? FrameworkImages.GetImage(fallback));
            }
        }
    }
}
