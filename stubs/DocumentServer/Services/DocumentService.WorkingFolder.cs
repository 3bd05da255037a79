// Stand-in for the document server's working-folder, bulk-threshold and external-uploader settings
// (Autodesk.Connectivity.WebServices.DocumentService): kept as vault options; a store that never
// set them enforces no working folder, has no bulk limit and no external uploader registered.
using System.Collections.Generic;

namespace Autodesk.Connectivity.WebServices
{
    public partial class BlkThres
    {
        public uint WarnThres { get; set; }
        public uint MaxThres { get; set; }
    }

    public partial class DocumentService
    {
        public const string EnforceWorkingFolderOption = "EnforceWorkingFolder";
        public const string RequiredWorkingFolderOption = "RequiredWorkingFolderLocation";
        public const string BulkWarningThresholdOption = "BulkFileWarningThreshold";
        public const string BulkMaximumThresholdOption = "BulkFileMaximumThreshold";
        public const string ExternalFileUploadersOption = "ExternalFileUploaders";

        private string Option(string name)
        {
            return Read((d, u) =>
            {
                string value;
                return KnowledgeVaultService.LoadOptions().TryGetValue(name, out value) ? value : null;
            });
        }

        public bool GetEnforceWorkingFolder()
        {
            return Option(EnforceWorkingFolderOption) == "true";
        }

        public string GetRequiredWorkingFolderLocation()
        {
            return Option(RequiredWorkingFolderOption) ?? string.Empty;
        }

        /// <summary> The file counts at which a bulk operation warns and stops; unset means no limit. </summary>
        public BlkThres GetBulkFileThreshold()
        {
            uint warning, maximum;
            return new BlkThres
            {
                WarnThres = uint.TryParse(Option(BulkWarningThresholdOption), out warning) ? warning : uint.MaxValue,
                MaxThres = uint.TryParse(Option(BulkMaximumThresholdOption), out maximum) ? maximum : uint.MaxValue
            };
        }

        /// <summary> The names of the external file uploaders registered with the server (a ';'-separated vault option). </summary>
        public string[] GetRegisteredExternalFileUploaderNames()
        {
            string names = Option(ExternalFileUploadersOption);
            return string.IsNullOrEmpty(names) ? new string[0] : names.Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
        }
    }

    public partial class InformationService
    {
        public const string FacilitiesOption = "SupportedFacilities";

        /// <summary> The server's optional facilities (a ';'-separated vault option); none unless set. </summary>
        public Facility[] GetSupportedFacilities()
        {
            string names;
            KnowledgeVaultService.LoadOptions().TryGetValue(FacilitiesOption, out names);
            var facilities = new List<Facility>();
            foreach (string name in (names ?? string.Empty).Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries))
                facilities.Add(new Facility { Name = name });
            return facilities.ToArray();
        }
    }
}
