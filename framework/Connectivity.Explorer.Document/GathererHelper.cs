using System.Collections.Generic;
using Connectivity.Explorer.Document.ViewModel;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document
{
    /// <summary> Turns what a relationship gatherer found into hierarchy items. </summary>
    public static class GathererHelper
    {
        /// <summary> Every gathered file version except the selected ones, with its vault path. </summary>
        public static List<EnhancedHierarchyItem> GetAllEnhanceHirarchyItemsFromGatherer(IFileRelationshipGatherer gatherer)
        {
            List<EnhancedHierarchyItem> items = new List<EnhancedHierarchyItem>();
            foreach (FileVersion fileVersion in gatherer.AllGatheredFiles.Keys)
            {
                if (gatherer.InitialSelectedFiles.Contains(fileVersion))
                    continue;
                items.Add(new EnhancedHierarchyItem(fileVersion.File.FilePath.FullName, fileVersion));
            }
            return items;
        }
    }
}
