// Stand-in for the document server calls the job handlers' export pipeline makes beside the
// document service (Autodesk.Connectivity.WebServices): users by id, lifecycle definitions by id,
// a category's behaviour configuration, file property updates and the document-service extensions
// that set a file's lifecycle state and revision. The stand-in's store keeps no per-category
// property assignments, so a category's user-defined-property behaviours are empty; property
// updates answer with fault 199 (not held).
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    public partial class LfCycState
    {
        public bool ReleasedState { get { return IsReleasedState; } }
        public bool ObsoleteState { get { return IsObsoleteState; } }

        /// <summary>The comments offered for a change to this state: none here.</summary>
        public string[] CommArray { get { return new string[0]; } }
    }

    public static class BehaviorClassName
    {
        public const string UserDefinedProperties = "UserDefinedProperty";
    }

    public class Bhv
    {
        public long Id { get; set; }
        public string Name { get; set; }
    }

    public class BhvCfg
    {
        public string Name { get; set; }
        public Bhv[] BhvArray { get; set; }
    }

    public class CatCfg
    {
        public Cat Cat { get; set; }
        public BhvCfg[] BhvCfgArray { get; set; }
    }

    public class PropInstParam
    {
        public long PropDefId { get; set; }
        public object Val { get; set; }
    }

    public class PropInstParamArray
    {
        public PropInstParam[] Items { get; set; }
    }

    public partial class AdminService
    {
        public User GetUserByUserId(long userId)
        {
            return Read((d, u) =>
            {
                Store.StoreUser user = d.Users.FirstOrDefault(x => x.Id == userId);
                if (user == null)
                    throw Fault(ErrorNotFound, "No such user.");
                return new User { Id = user.Id, Name = user.Name, IsActive = true };
            });
        }
    }

    public partial class LifeCycleService
    {
        public LfCycDef[] GetLifeCycleDefinitionsByIds(long[] lifeCycleDefIds)
        {
            return Read((d, u) => lifeCycleDefIds.Select(id => d.LfCycDefs.FirstOrDefault(l => l.Id == id)).ToArray());
        }
    }

    public partial class CategoryService
    {
        /// <summary>The category with one configuration per asked behaviour; the behaviours themselves are empty here.</summary>
        public CatCfg GetCategoryConfigurationById(long categoryId, string[] requestedBehaviors)
        {
            return Read((d, u) => new CatCfg
            {
                Cat = d.Cats.FirstOrDefault(c => c.Id == categoryId),
                BhvCfgArray = requestedBehaviors.Select(b => new BhvCfg { Name = b, BhvArray = new Bhv[0] }).ToArray()
            });
        }
    }

    public partial class DocumentService
    {
        public void UpdateFileProperties(long[] masterFileIds, PropInstParamArray[] propertyParams)
        {
            throw Fault(ErrorNotSupported, "Updating file properties is not held by this server.");
        }
    }

    public partial class DocumentServiceExtensions : WebServiceBase
    {
        /// <summary> Puts each file, as a new version, into the given state of its own lifecycle definition. </summary>
        public File[] UpdateFileLifeCycleStates(long[] fileMasterIds, long[] toStateIds, string comment)
        {
            File[] files = fileMasterIds.Select(id => Read((d, u) => d.Files.Where(f => f.MasterId == id).OrderByDescending(f => f.VerNum).FirstOrDefault())).ToArray();
            if (files.Any(f => f == null || f.FileLfCyc == null))
                throw Fault(ErrorNotFound, "No such file in a lifecycle.");
            return UpdateFileLifeCycleDefinitions(fileMasterIds, files.Select(f => f.FileLfCyc.LfCycDefId).ToArray(), toStateIds, comment);
        }

        public File[] UpdateFileRevisionNumbers(long[] fileIds, string[] revisionNumbers, string comment)
        {
            return UpdateRevisionDefinitionAndNumbers(fileIds, null, revisionNumbers, comment);
        }

        /// <summary> Sets the revision label (and, when given, the scheme) of each file in a new version with the comment; a checked-out file is refused (restriction RestricFileCheckedOut). </summary>
        public File[] UpdateRevisionDefinitionAndNumbers(long[] fileIds, long[] revisionDefinitionIds, string[] revisionNumbers, string comment)
        {
            return Write((d, u) => fileIds.Select((id, i) =>
            {
                File version = d.Files.FirstOrDefault(f => f.Id == id);
                File latest = version == null ? null : d.Files.Where(f => f.MasterId == version.MasterId).OrderByDescending(f => f.VerNum).First();
                if (latest == null)
                    throw Fault(ErrorNotFound, "No such file.");
                if (latest.CheckedOut)
                    throw Restricted(ErrorCheckedOut, "'" + latest.Name + "' is checked out.", RestricFileCheckedOut, latest.Name);
                latest = DocumentService.NewVersion(d, u, latest, comment);
                if (revisionDefinitionIds != null)
                    latest.RevDefId = revisionDefinitionIds[i];
                latest.RevLabel = revisionNumbers[i];
                return latest;
            }).ToArray());
        }
    }
}

namespace Autodesk.Connectivity.WebServicesTools
{
    using Autodesk.Connectivity.WebServices;

    public partial class WebServiceManager
    {
        public DocumentServiceExtensions DocumentServiceExtensions { get { return Service<DocumentServiceExtensions>(); } }
    }
}

namespace Autodesk.Connectivity.WebServices
{
    public partial class JobService
    {
        /// <summary>How many times a failed job that allows it is tried again.</summary>
        public int GetJobQueueRetryCount()
        {
            return Read((d, u) => RetryCount);
        }
    }

    public partial class DocumentService
    {
        /// <summary>The AutoCAD block-attribute filter configuration (XML) of the vault, kept as the vault option "FilterConfigXml"; null when none was set.</summary>
        public string GetFilterConfigXml()
        {
            return new KnowledgeVaultService { SecurityHeaderValue = SecurityHeaderValue, Url = Url }.GetVaultOption("FilterConfigXml");
        }
    }
}
