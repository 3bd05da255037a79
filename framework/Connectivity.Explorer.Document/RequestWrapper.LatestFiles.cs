using System.Collections.Generic;
using System.Linq;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document
{
    public static partial class RequestWrapper
    {
        /// <summary> The files as the server holds them now (their tip versions); each file once when duplicates are removed. </summary>
        public static List<File> GetLatestFilesRequestWrapper(List<File> files, bool removeDuplicates)
        {
            IEnumerable<File> source = files ?? new List<File>();
            if (removeDuplicates)
                source = source.GroupBy(f => f.MasterId).Select(g => g.First());
            return source.Select(GetLatestFileRequestWrapper).ToList();
        }
    }
}
