using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Foundation.Currency;
using WS = Autodesk.Connectivity.WebServices;

namespace Connectivity.Services.Item
{
    /// <summary>
    /// What the explorer's item screens keep beside an item iteration: its display names, its
    /// state flags, its change-order standing, and the file links read for it (by kind).
    /// </summary>
    public partial class ItemRevision
    {
        /// <summary> The state of an iteration in the client: how it compares and what an operation did to it (flags). </summary>
        [System.Flags]
        public enum EItemState
        {
            None = 0,
            Committed = 1,
            Compare = 2,
            e_ITEM_ADDED_SUCCEEDED = 4,
            e_ITEM_UPDATE_SUCCEEDED = 8,
            RS_NEW = 16,
            RS_UPDATING = 32,
            Proposed = 64,
            Released = 128,
        }

        /// <summary> The revision states of Status, under the names the BOM screens use. </summary>
        public static class RevisionStatus
        {
            public const EItemState RS_NEW = EItemState.RS_NEW;
            public const EItemState RS_UPDATING = EItemState.RS_UPDATING;
            public const EItemState Proposed = EItemState.Proposed;
            public const EItemState Released = EItemState.Released;
        }

        /// <summary> How the iteration stands toward the change order being built. </summary>
        public enum AddToCOTypes
        {
            None = 0,
            OkToAdd,
            NotOkToAdd,
            Add,
            AddToChange = Add,
            Remove,
            RemoveFromChange = Remove,
            AddToRelatedChange,
            AddAlreadyControlled,
            Consider,
            Disallow,
            Dont_Consider,
            NOT_ADDED,
            CANT_ADD,
            PARENT_ADDED,
            Dont,
            NOT,
            CANT,
            PARENT,
            AllRevisions,
            CurrentRevision,
            NewRevisions,
            kAddedToCO,
            kReleasedToCO,
        }

        private EItemState m_status = EItemState.None;
        private long m_tipCommittedIterationId = -1;
        private FileAssociations m_fileAssociations;

        public long Id { get { return IterationID; } }

        /// <summary> The item number, as the screens name the iteration. </summary>
        public string Name
        {
            get { return ItemNumber; }
            set { ItemNumber = value; }
        }

        public string FullName { get { return ItemNumber; } }

        /// <summary> The state flags; a committed iteration is Committed unless set otherwise. </summary>
        public EItemState Status
        {
            get { return ServerState.Committed ? m_status | EItemState.Committed : m_status; }
            set { m_status = value & ~EItemState.Committed; }
        }

        /// <summary> The item's latest committed iteration: this one when it is committed, else the one an edit was made from, unless set. </summary>
        public long TipCommittedIterationId
        {
            get { return m_tipCommittedIterationId >= 0 ? m_tipCommittedIterationId : (ServerState.Committed ? IterationID : ServerState.MaxCommittedId); }
            set { m_tipCommittedIterationId = value; }
        }

        /// <summary> The version number shown for an iteration in edit (0 until the screens set it). </summary>
        public int DisplayVersionNumber { get; set; }

        /// <summary> An iteration in edit (not yet committed) is the one that may change. </summary>
        public bool IsEditableVersion { get { return !ServerState.Committed; } }

        /// <summary> The server keeps one iteration line per revision: the committed tip is the revision's tip. </summary>
        public bool IsTipVersionOfCurrentRevision { get { return TipCommittedIterationId == IterationID; } }

        public long HistoricalLifecycleStateId { get { return ServerState.LfCycStateId; } }

        public bool ControlledByChangeOrder { get; set; }

        public AddToCOTypes AddToCO { get; set; }

        public long RevisionSchemeId { get; set; }

        public long NumberingSchemeId { get; set; }

        public ICategoryInfo CategoryInfo { get { return new ItemCategoryInfo(CategoryId); } }

        /// <summary> The file links read for the iteration so far, by kind; null until one is read or added. </summary>
        public FileAssociations FileAssociations
        {
            get { return m_fileAssociations; }
            set { m_fileAssociations = value; }
        }

        /// <summary>
        /// Reads the iteration's links of the given kind from the server (attachments are its
        /// tertiary links, the others its design files), keeps them and returns them.
        /// </summary>
        public List<FileAssociation> GetFileAssociations(Connection connection, FileAssociation.AssociationType type)
        {
            WS.ItemFileAssoc[] links = connection.WebServiceManager.ItemService.GetItemFileAssociationsByItemIds(new[] { IterationID });
            bool attachments = type == FileAssociation.AssociationType.ASSOC_TYPE_ATTACHMENT;
            List<FileAssociation> result = new List<FileAssociation>();
            if (type != FileAssociation.AssociationType.ASSOC_TYPE_DESIGN_DOC_OF)
            {
                foreach (WS.ItemFileAssoc link in links.Where(l => (l.Typ == WS.ItemFileLnkTyp.Tertiary) == attachments))
                    result.Add(ToAssociation(connection, new ItemFileLink(link), type));
            }
            if (m_fileAssociations == null)
                m_fileAssociations = new FileAssociations();
            m_fileAssociations.Replace(type, result);
            return new List<FileAssociation>(result);
        }

        public void AddFileAssociations(IEnumerable<FileAssociation> associations)
        {
            if (m_fileAssociations == null)
                m_fileAssociations = new FileAssociations();
            foreach (FileAssociation association in associations)
                m_fileAssociations.Add(association);
        }

        public void RemoveFileAssociations(IEnumerable<FileAssociation> associations)
        {
            if (m_fileAssociations == null)
                return;
            foreach (FileAssociation association in associations.ToList())
                m_fileAssociations.Remove(association);
        }

        /// <summary> Keeps a link of this iteration read with others (attachments by their tertiary type). </summary>
        public void ProcessItemFileLink(Connection connection, ItemFileLink link)
        {
            FileAssociation.AssociationType type = link.FileLinkType == ItemFileLinkType.Tertiary
                ? FileAssociation.AssociationType.ASSOC_TYPE_ATTACHMENT : FileAssociation.AssociationType.ASSOC_TYPE_NONE;
            FileAssociation association = ToAssociation(connection, link, type);
            if (m_fileAssociations == null || !m_fileAssociations.Contains(association))
                AddFileAssociations(new[] { association });
        }

        private static FileAssociation ToAssociation(Connection connection, ItemFileLink link, FileAssociation.AssociationType type)
        {
            WS.File file = connection.WebServiceManager.DocumentService.GetFileById(link.FileIterationID);
            return new FileAssociation(connection, link.FileIterationID, file.Name, file.VerNum, type, false, link.FileLinkType, file.Cloaked);
        }

        private class ItemCategoryInfo : ICategoryInfo
        {
            public ItemCategoryInfo(long categoryId)
            {
                CategoryId = categoryId;
            }

            public long CategoryId { get; private set; }
        }
    }

    /// <summary> The file links kept for an item iteration, with the kinds read from the server. </summary>
    public class FileAssociations : List<FileAssociation>
    {
        private readonly HashSet<FileAssociation.AssociationType> m_readTypes = new HashSet<FileAssociation.AssociationType>();

        /// <summary> Whether the links of this kind were read or added. </summary>
        public bool Exists(FileAssociation.AssociationType type)
        {
            return m_readTypes.Contains(type) || this.Any(a => a.Type == type);
        }

        public List<FileAssociation> Get(FileAssociation.AssociationType type)
        {
            return this.Where(a => a.Type == type).ToList();
        }

        internal void Replace(FileAssociation.AssociationType type, IEnumerable<FileAssociation> associations)
        {
            RemoveAll(a => a.Type == type);
            AddRange(associations);
            m_readTypes.Add(type);
        }
    }
}
