using System.Collections.Generic;
using System.Linq;
using Connectivity.Request.Document.Request.File;
using Connectivity.Services.Document;
using File = Connectivity.Services.Document.File;

namespace Connectivity.Explorer.Document
{
    public static partial class RequestWrapper
    {
        /// <summary> Vault option: whether the view tab keeps quiet about visualizations that users made. </summary>
        public const string TurnOffWarningForUserGeneratedDesignVisualizationOption = "TurnOffWarningForUserGeneratedDesignVisualization";

        /// <summary> Every version of the file (checked-in ones only when asked). </summary>
        public static List<FileVersion> GetFileVersionsRequestWrapper(File file, bool checkedInOnly)
        {
            return Run(new GetFileVersions(VaultUtils.Connection, file, checkedInOnly)).Result;
        }

        /// <summary>
        /// One version per revision of the file version's file, the last version of each revision,
        /// the latest revision first.
        /// </summary>
        public static List<FileVersion> GetAllFileRevisionRepresentatives(FileVersion fileVersion)
        {
            return GetFileVersionsRequestWrapper(fileVersion.File, false)
                .GroupBy(v => v.RevisionInfo.Order)
                .Select(g => g.OrderByDescending(v => v.VersionNumber).First())
                .OrderByDescending(v => v.RevisionInfo.Order)
                .ToList();
        }

        /// <summary> Whether the vault's administrator turned off the warning on visualizations that users made. </summary>
        public static bool GetTurnOffWarningForUserGeneratedDesignVisualizationRequestWrapper()
        {
            string value = VaultUtils.Connection.WebServiceManager.KnowledgeVaultService.GetVaultOption(TurnOffWarningForUserGeneratedDesignVisualizationOption);
            bool turnedOff;
            return bool.TryParse(value, out turnedOff) && turnedOff;
        }
    }
}
