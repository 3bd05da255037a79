using System.Collections.Generic;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using JALVIREX.Addins.Common.Utils;

namespace JALVIREX.Addins.FileServices.AutoCAD
{
    /// <summary>
    /// The root check of the provider loader, called on the source file.
    /// </summary>
    internal static class SourceFileExtensions
    {
        public static bool IsAllReferencesExistsUnderRoot(this SourceFile rootFile, IEnumerable<FileReference> refsToCheck)
        {
            return ProviderLoaderExtension.IsAllReferencesExistsUnderRoot(rootFile, refsToCheck);
        }
    }
}
