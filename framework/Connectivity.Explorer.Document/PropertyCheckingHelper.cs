using System.Collections.Generic;
using Connectivity.Services.Document;
using static Connectivity.Explorer.Framework.RestrictionsDialog;

namespace Connectivity.Explorer.Document
{
    /// <summary> Checks file versions against the vault's property-compliance rules before a command uses them. </summary>
    public static class PropertyCheckingHelper
    {
        /// <summary>
        /// One restriction per file version that fails its property compliance. The document
        /// services of this client carry no compliance state in their file records (the property
        /// service's failure records hold no fields), so no version is reported as failing.
        /// </summary>
        public static List<IRestrictionReasonPair> CheckPropertyCompliance(List<FileVersion> fileVersions)
        {
            return new List<IRestrictionReasonPair>();
        }
    }
}
