using WS = Autodesk.Connectivity.WebServices;

namespace Connectivity.Services.Item
{
    public enum ItemFileLinkType
    {
        Primary = WS.ItemFileLnkTyp.Primary,
        PrimarySub = WS.ItemFileLnkTyp.PrimarySub,
        Secondary = WS.ItemFileLnkTyp.Secondary,
        SecondarySub = WS.ItemFileLnkTyp.SecondarySub,
        StandardComponent = WS.ItemFileLnkTyp.StandardComponent,
        Tertiary = WS.ItemFileLnkTyp.Tertiary,
    }

    /// <summary>A link from an item iteration to a file.</summary>
    public class ItemFileLink
    {
        public ItemFileLink(WS.ItemFileAssoc serverState)
        {
            ServerState = serverState;
        }

        public WS.ItemFileAssoc ServerState { get; private set; }

        public long ItemIterationID { get { return ServerState.ParItemId; } }
        public long FileIterationID { get { return ServerState.CldFileId; } }
        public long FileMasterID { get { return ServerState.CldFileMasterId; } }
        public string FileName { get { return ServerState.FileName; } }
        public ItemFileLinkType FileLinkType { get { return (ItemFileLinkType)ServerState.Typ; } }
    }
}
