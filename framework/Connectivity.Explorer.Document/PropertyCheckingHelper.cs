using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using static Connectivity.Explorer.Framework.RestrictionsDialog;
using FileVersion = Connectivity.Services.Document.FileVersion;

namespace Connectivity.Explorer.Document
{
    /// <summary> Checks file versions against the vault's property-compliance rules before a command uses them. </summary>
    public static class PropertyCheckingHelper
    {
        /// <summary>
        /// One restriction per file version that fails its property compliance, as the property
        /// service answers it, naming the properties out of compliance.
        /// </summary>
        public static List<IRestrictionReasonPair> CheckPropertyCompliance(List<FileVersion> fileVersions)
        {
            PropertyService service = VaultUtils.Connection.WebServiceManager.PropertyService;
            PropCompFail[] failures = service.GetPropertyComplianceFailuresByEntityIds("FILE", fileVersions.Select(v => v.Id).Distinct().ToArray(), false);
            Dictionary<long, string> names = service.GetPropertyDefinitionInfosByEntityClassId("FILE", null).ToDictionary(i => i.PropDef.Id, i => i.PropDef.DispName);
            return failures.Select(f => (IRestrictionReasonPair)new RestrictionReasonPair(fileVersions.First(v => v.Id == f.EntityId).Name,
                "Properties not in compliance: " + string.Join(", ", f.PropDefIds.Select(id => names.ContainsKey(id) ? names[id] : id.ToString())))).ToList();
        }
    }
}
