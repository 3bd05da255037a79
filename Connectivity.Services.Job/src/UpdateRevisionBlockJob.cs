/*
 * Carries one file version id and four publishing options between a revision-block update job this
 * program creates and the same job read back from an IJob. The constructor taking a boolean DXF
 * flag maps it onto the DXF type enum and delegates. The main constructor derives the job type
 * from the file's extension, and the IJob constructor checks the type prefix and parses every
 * option from the parameters. Params writes all five values as text in the form that constructor
 * reads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Autodesk.Connectivity.JobProcessor.Extensibility;

namespace Connectivity.Services.Job
{

    [EditorBrowsable(EditorBrowsableState.Never)]
    public class UpdateRevisionBlockJob : BaseJob
    {
        public const string UpdateRevisionBlockPrefix = "Autodesk.Vault.UpdateRevisionBlock";
        public const string ParamName_FileVersionId = "FileVersionId";
        public const string ParamName_UpdateViewOption = "UpdateViewOption";
        public const string ParamName_PDFPublishOption = "PDFPublishOption";
        public const string ParamName_STEPPublishOption = "STEPPublishOption";
        public const string ParamName_DXFPublishOption = "DXFPublishOption";

        /// <summary>
        /// A publishDXFOption of true becomes DxfLcTypes.All, and false becomes None.
        /// </summary>
        public UpdateRevisionBlockJob(string vaultName, long fileVersionId, bool updateViewOption, bool publishPDFOption,
            bool publishDXFOption, bool publishSTEPOption, string fileName)
            : this(vaultName, fileVersionId, updateViewOption, publishPDFOption,
                publishDXFOption ? DxfCreateJob.DxfLcTypes.All : DxfCreateJob.DxfLcTypes.None, publishSTEPOption, fileName)
        {
        }

        public UpdateRevisionBlockJob(string vaultName, long fileVersionId, bool updateViewOption, bool publishPDFOption,
         DxfCreateJob.DxfLcTypes publishDxfTypesOption, bool publishSTEPOption, string fileName)
          : base(vaultName, string.Format(Resource.IDS_UPDATERT_DESCRIPTION, fileName))
        {
            FileversionId = fileVersionId;
            UpdateViewOption = updateViewOption;
            PublishPDFOption = publishPDFOption;
            PublishDXFOption = publishDxfTypesOption;
            PublishSTEPOption = publishSTEPOption;

            // FileInfo.Extension keeps the dot, so "Plate.dwg" gives the type
            // "Autodesk.Vault.UpdateRevisionBlock.dwg"; a name without an extension gives the bare
            // prefix.
            var file = new System.IO.FileInfo(fileName);
            JobType = UpdateRevisionBlockPrefix + file.Extension;
        }

        public UpdateRevisionBlockJob(IJob job)
            : base(job, "Autodesk.Vault.UpdateRevisionBlock")
        {
            // Only the first prefix-length characters are compared, lower-cased on both sides, so
            // any extension suffix is accepted.
            if (!job.JobType.Substring(0, UpdateRevisionBlockPrefix.Length).ToLower().Equals(UpdateRevisionBlockPrefix.ToLower()))
            {
                throw new JobFrameworkException(Resource.errorJobTypeError, true);
            }

            FileversionId = Convert.ToInt64(job.Params[ParamName_FileVersionId]);
            // Each flag is true only when its text equals "True" exactly, the form bool.ToString
            // writes in Params; any other text reads as false.
            UpdateViewOption = job.Params[ParamName_UpdateViewOption] == true.ToString();
            PublishPDFOption = job.Params[ParamName_PDFPublishOption] == true.ToString();
            PublishSTEPOption = job.Params[ParamName_STEPPublishOption] == true.ToString();
            var dxfPublishParam = job.Params[ParamName_DXFPublishOption];
            // An empty value, or one that does not name a DxfLcTypes member, falls back to None
            // rather than failing the job.
            if (string.IsNullOrEmpty(dxfPublishParam) || !Enum.TryParse(dxfPublishParam, out DxfCreateJob.DxfLcTypes dxfLcEnumValue))
            {
                PublishDXFOption = DxfCreateJob.DxfLcTypes.None;
                return;
            }
            PublishDXFOption = dxfLcEnumValue;
        }

        public long FileversionId { get; }
        public bool UpdateViewOption { get; }
        public bool PublishPDFOption { get; }
        public DxfCreateJob.DxfLcTypes PublishDXFOption { get; }
        public bool PublishSTEPOption { get; }

        /// <summary>
        /// The DXF option is written with the enum's ToString, which the IJob constructor parses
        /// back with Enum.TryParse.
        /// </summary>
        public override Dictionary<string, string> Params
        {
            get
            {
                return new Dictionary<string, string>
                {
                    { ParamName_FileVersionId, FileversionId.ToString() },
                    { ParamName_UpdateViewOption, UpdateViewOption.ToString() },
                    { ParamName_PDFPublishOption, PublishPDFOption.ToString() },
                    { ParamName_DXFPublishOption, PublishDXFOption.ToString() },
                    { ParamName_STEPPublishOption, PublishSTEPOption.ToString() }
                };
            }
        }
    }
}
