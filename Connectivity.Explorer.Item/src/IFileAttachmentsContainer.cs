using System.Collections.Generic;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// The dialog that hosts the attachments grid of an item: it gives the item's revisions and
    /// their attached files, and follows the revision the grid shows.
    /// </summary>
    public interface IFileAttachmentsContainer
    {
        ItemRevision GetCurrRevision();

        ItemDataMgr ItemDataMgr { get; }

        bool SupportsPinning();

        void CurrentRevisionChanged(long iterationId);

        void GetFileIterationIds(long iterationId, out List<long> fileIterationIds, out List<bool> pinned);

        bool IsLatestVersion(long iterationId);
    }
}
