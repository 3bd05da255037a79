/*
 * Wraps the server's item-to-file links in a client type and gives their link kinds a client enum.
 * The enum's many alias names collapse to six values, each equal to the matching server
 * ItemFileLnkTyp value. ItemFileLink keeps the server record and reads every field straight from
 * it, casting the server's type into that enum.
 */
using WS = Autodesk.Connectivity.WebServices;

namespace Connectivity.Services.Item
{
    public enum ItemFileLinkType
    {
        /// <summary>
        /// Each base member takes the server enum's own value, so a plain cast converts a kind with
        /// no lookup table.
        /// </summary>
        Primary = WS.ItemFileLnkTyp.Primary,
        PrimarySub = WS.ItemFileLnkTyp.PrimarySub,
        Secondary = WS.ItemFileLnkTyp.Secondary,
        SecondarySub = WS.ItemFileLnkTyp.SecondarySub,
        StandardComponent = WS.ItemFileLnkTyp.StandardComponent,
        Tertiary = WS.ItemFileLnkTyp.Tertiary,

        // The same six kinds under the names the item screens use.
        ITEM_FILE_LNK_TYPE_PRIMARY = Primary, PrimaryFile = Primary, Primary_X_File = Primary, Primary_X_File_NEW = Primary,
        ePresentation = Primary, EXPLICIT_PRIMARY_LINK = Primary, Master = Primary, DesignDeliverableRoot = Primary,
        Native = Primary, Modeled = Primary, Normal = Primary,
        ITEM_FILE_LNK_TYPE_PRIMARY_SUBCOMPONENT = PrimarySub, IMPLICIT_PRIMARY_LINK = PrimarySub, Assembly = PrimarySub,
        Derivative_X_File = PrimarySub,
        ITEM_FILE_LNK_TYPE_SECONDARY = Secondary, SecondaryFile = Secondary, SecondaryAttachedFile = Secondary,
        Manifestation_X_File = Secondary,
        ITEM_FILE_LNK_TYPE_SECONDARY_SUBCOMPONENT = SecondarySub, ConfigurationSpecific = SecondarySub,
        Visualization_X_File = SecondarySub,
        ITEM_FILE_LNK_TYPE_STANDARD = StandardComponent, Standard = StandardComponent,
        Attachment = Tertiary, ATTACH = Tertiary, WorkFlowAttachment = Tertiary, WorkFlowBuild = Tertiary,
        eHyperLink = Tertiary, Link = Tertiary, Manual = Tertiary, EXTERNAL_REFERENCE = Tertiary, Reference = Tertiary,
        ExplicitLink = Tertiary, Original_X_File = Tertiary, User = Tertiary,
    }

    /// <summary>A link from an item iteration to a file.</summary>
    public class ItemFileLink
    {
        public ItemFileLink(WS.ItemFileAssoc serverState)
        {
            // There is no null check here, so a null record fails only when one of the getters
            // below first reads it.
            ServerState = serverState;
        }

        public WS.ItemFileAssoc ServerState { get; private set; }

        public long ItemIterationID { get { return ServerState.ParItemId; } }
        public long FileIterationID { get { return ServerState.CldFileId; } }
        public long FileMasterID { get { return ServerState.CldFileMasterId; } }
        public string FileName { get { return ServerState.FileName; } }
        /// <summary>
        /// This cast works because the values are shared. A server value outside the six becomes an
        /// unnamed enum value rather than throwing.
        /// </summary>
        public ItemFileLinkType FileLinkType { get { return (ItemFileLinkType)ServerState.Typ; } }

        /// <summary>Whether the user may not see the file; the store keeps no cloaking.</summary>
        public bool FileCloaked { get { return false; } }
    }
}
