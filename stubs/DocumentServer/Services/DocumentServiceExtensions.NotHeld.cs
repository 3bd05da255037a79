// Stand-in for the document server's lifecycles of folders and custom objects, folder property
// definitions and the purge option of lifecycle states (Autodesk.Connectivity.WebServices):
// this server holds none of them, so each call answers with fault 199.
namespace Autodesk.Connectivity.WebServices
{
    public partial class DocumentServiceExtensions
    {
        /// <summary>
        /// This stub throws for any arguments and changes nothing, unlike the Vault web service,
        /// which moves the folders into the given lifecycle definitions and states.
        /// </summary>
        public Folder[] UpdateFolderLifeCycleDefinitions(long[] folderIds, long[] toLfCycDefIds, long[] toLfCycStateIds, string comment)
        {
            throw Fault(ErrorNotSupported, "Folder lifecycles are not held by this server.");
        }

        public Folder[] UpdateFolderLifeCycleStates(long[] folderIds, long[] toLfCycStateIds, string comment)
        {
            throw Fault(ErrorNotSupported, "Folder lifecycles are not held by this server.");
        }

        public Folder[] UpdateFolderPropertyDefinitions(long[] folderIds, long[] addedPropDefIds, long[] removedPropDefIds)
        {
            throw Fault(ErrorNotSupported, "Folder property definitions are not held by this server.");
        }
    }

    public partial class CustomEntityService
    {
        public void UpdateCustomEntityLifeCycleDefinitions(long[] customEntityIds, long[] toLfCycDefIds, long[] toLfCycStateIds, string comment)
        {
            throw Fault(ErrorNotSupported, "Custom object lifecycles are not held by this server.");
        }

        public void UpdateCustomEntityLifeCycleStates(long[] customEntityIds, long[] toLfCycStateIds, string comment)
        {
            throw Fault(ErrorNotSupported, "Custom object lifecycles are not held by this server.");
        }
    }

    public partial class LifeCycleService
    {
        public void ApplyPurgeRestrictOptionToHistory(long stateId)
        {
            throw Fault(ErrorNotSupported, "Purge restrictions are not held by this server.");
        }
    }
}
