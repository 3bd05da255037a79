using System.ComponentModel;
using Autodesk.Connectivity.JobProcessor.Extensibility;

namespace Connectivity.Services.Job
{
    /// <summary>
    /// Job that adds sheets to a sheet set.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class AddSheetsJob : BaseJob
    {
        /// <summary>
        /// Prefix of the job type of Add Sheets job.
        /// </summary>
        public const string AddSheetsPrefix = "Autodesk.Vault.AddSheetsPSGPath";

        /// <summary>
        /// Name of the input job parameter containing the file version ID.
        /// </summary>
        public const string ParamName_FileVersionId = "FileVersionId";

        /// <summary>
        /// Name of the input job parameter containing the file name.
        /// </summary>
        public const string ParamName_FileName = "FileName";

        /// <summary>
        /// Name of the input job parameter containing the sheet set's vault path.
        /// </summary>
        public const string ParamName_SheetSetVaultFilePath = "SheetSetVaultFilePath";

        /// <summary>
        /// Name of the input job parameter containing the dwf name prefix.
        /// </summary>
        public const string ParamName_DwfNamePrefix = "DwfNamePrefix";

        /// <summary>
        /// Name of the input job parameter containing the sheet info xml.
        /// </summary>
        public const string ParamName_SheetInfosXml = "SheetInfosXml";

        /// <summary>
        /// Name of the input job parameter containing the publish option xml.
        /// </summary>
        public const string ParamName_PublishOptionXml = "PublishOptionXml";

        /// <summary>
        /// Constructs an Add Sheets job.
        /// </summary>
        /// <param name="vaultName"><para>The name of the Vault on which to execute this job.</para></param>
        /// <param name="fileVersionId"><para>The file version id of the Sheet Set file to process.</para></param>
        /// <param name="fileName"><para>The name of the file to process.</para></param>
        /// <param name="sheetSetVaultFilePath"><para>The vault path of the sheet set file to process.</para></param>
        /// <param name="dwfNamePrefix"><para>The prefix for the names of created dwf files.</para></param>
        /// <param name="sheetsInfosXml"><para>The xml containing info about the sheets to be added.</para></param>
        /// <param name="publishOptionXml"><para>A serialized DocumentConversion.Types.PublishOption object that 
        /// specifies the publish option.</para></param>
        public AddSheetsJob(string vaultName, long fileVersionId, string fileName,
            string sheetSetVaultFilePath, string dwfNamePrefix, string sheetsInfosXml, string publishOptionXml)
            : base(vaultName,
                    string.Format(Resource.addSheetsJobDescription, fileName))
        {
            // Every value is stored as passed, with no null or range check, so an empty or null
            // name, path or xml reaches the queue unchanged and only fails when the job runs.
            FileversionId = fileVersionId;
            FileName = fileName;
            SheetSetVaultFilePath = sheetSetVaultFilePath;
            DwfNamePrefix = dwfNamePrefix;
            SheetInfosXml = sheetsInfosXml;
            PublishOptionXml = publishOptionXml;

            // GetExtension returns an empty string for a name with no extension, so "drawing"
            // gives the bare prefix as the job type; the null fallback covers a null file name,
            // for which GetExtension returns null.
            string ext = System.IO.Path.GetExtension(fileName) ?? string.Empty;
            // The extension is lowercased so that "A.DWG" and "a.dwg" both map to one job type,
            // "Autodesk.Vault.AddSheetsPSGPath.dwg", and reach the same handler; the create jobs
            // in DocumentConversionJobs keep the extension's case.
            this.JobType = AddSheetsPrefix + ext.ToLowerInvariant(); ;
        }

        /// <summary>
        /// Constructs an Add Sheets job with the specified parameters.
        /// </summary>
        /// <param name="job">The job identified by the JobProcessor Job Framework.</param>
        public AddSheetsJob(IJob job)
            : base(job, AddSheetsPrefix)
        {
            // A missing key makes the dictionary indexer throw, and a non-numeric id makes ToInt64
            // throw; both become a JobFrameworkException asking for exponential back-off.
            try
            {
                // Convert.ToInt64 turns a null string into 0 rather than throwing, so a null id
                // value gives file version 0.
                this.FileversionId = System.Convert.ToInt64(job.Params[ParamName_FileVersionId]);
                this.FileName = job.Params[ParamName_FileName];
                this.SheetSetVaultFilePath = job.Params[ParamName_SheetSetVaultFilePath];
                this.DwfNamePrefix = job.Params[ParamName_DwfNamePrefix];
                this.SheetInfosXml = job.Params[ParamName_SheetInfosXml];
                this.PublishOptionXml = job.Params[ParamName_PublishOptionXml];
            }
            catch
            {
                throw new JobFrameworkException(Resource.errorJobParamError, true);
            }
        }

        /// <summary>
        /// Gets the input file version id for this job.
        /// </summary>
        public long FileversionId { get; }

        /// <summary>
        /// Gets the input file name for this job.
        /// </summary>
        public string FileName { get; }

        /// <summary>
        /// Gets the input sheet set's vault path for this job.
        /// </summary>
        public string SheetSetVaultFilePath { get; }

        /// <summary>
        /// Gets the input dwf name prefix for this job.
        /// </summary>
        public string DwfNamePrefix { get; }

        /// <summary>
        /// Gets the input sheet info xml for this job.
        /// </summary>
        public string SheetInfosXml { get; }

        /// <summary>
        /// Gets the input publish option xml for this job.
        /// </summary>
        public string PublishOptionXml { get; }

        /// <summary>
        /// Gets the name/value pairs to be used as job parameters.
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, string> Params
        {
            get
            {
                // The keys here must match the ones read by the IJob constructor, so a job written
                // through Params can be rebuilt from the queue; the id is written with ToString
                // and read back with ToInt64.
                return new System.Collections.Generic.Dictionary<string, string>
                {
                    { ParamName_FileVersionId, FileversionId.ToString()},
                    { ParamName_FileName, FileName },
                    { ParamName_SheetSetVaultFilePath, SheetSetVaultFilePath },
                    { ParamName_DwfNamePrefix, DwfNamePrefix },
                    { ParamName_SheetInfosXml, SheetInfosXml },
                    { ParamName_PublishOptionXml, PublishOptionXml }
                };
            }
        }
    }
}
