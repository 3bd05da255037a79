using System.ComponentModel;
using Autodesk.Connectivity.JobProcessor.Extensibility;
using System;
using System.Linq;
using System.IO;
using System.Collections.Generic;

namespace Connectivity.Services.Job
{
    /// <summary>
    /// Job that extracts duplicate keywords for indexing.
    /// </summary>
    public class DuplicateSearchExtractorJob : BaseJob
    {
        /// <summary>
        /// Job type prefix of Duplicate Search Extractor Job.
        /// </summary>
        public const string JobTypePrefixPrefix = "Autodesk.Vault.DuplicateSearchExtractor";

        /// <summary>
        /// Name of the input job parameter containing the file version ids as delimited list.
        /// </summary>
        private const string ParamName_FileVersionIds = "FileVersionIds";

        /// <summary>
        /// Name of the input job parameter containing the folder id.
        /// </summary>
        private const string ParamName_FolderId = "FolderId";

        /// <summary>
        /// Name of the legacy input job parameter containing the entity id.
        /// </summary>
        private const string ParamName_EntityId = "entityId";

        /// <summary>
        /// Constructs a job to extract duplicate keywords for indexing for the file with the
        /// given name.
        /// </summary>
        /// <param name="vaultName"><para>The name of the Vault on which to execute this job.</para></param>
        /// <param name="fileVersionIds"><para>The file version id(s) of the file or files to process.</para></param>
        /// <param name="fileName"><para>The name of the file to process.</para></param>
        public DuplicateSearchExtractorJob(string vaultName, long[] fileVersionIds, string fileName)
            : base(vaultName,
                string.Format(Resource.duplicateSearchExtractorJobDescription, fileName))
        {
            // A null array and an empty array are both rejected with ArgumentNullException,
            // because there would be nothing to index.
            if (fileVersionIds == null || fileVersionIds.Length == 0)
                throw new ArgumentNullException("fileVersionIds");

            // The job type has no extension suffix, unlike the conversion jobs, because one job
            // may cover several files.
            JobType = JobTypePrefixPrefix;
            FileVersionIds = fileVersionIds;
        }

        /// <summary>
        /// Constructs an jobprocessor to extract duplicate keywords for indexing with the specified
        /// parameters.
        /// </summary>
        /// <param name="job">The job identified by the JobProcessor Job Framework.</param>
        public DuplicateSearchExtractorJob(IJob job)
            : base(job, JobTypePrefixPrefix)
        {
            try
            {
                // The ids are read before the folder, so a job with neither key fails on the
                // missing ids first.
                FileVersionIds = GetFileVersionIdsFromParams(job.Params);
                // A job carrying only the legacy "entityId" key passes this step and gets folder
                // 0.
                FolderId = GetFolderIdFromParams(job.Params);
            }
            catch
            {
                throw new JobFrameworkException(Resource.errorJobParamError, exponentialBackOff: true);
            }
        }

        private static long GetFolderIdFromParams(System.Collections.Generic.Dictionary<string, string> jobParams)
        {
            string folderIdString;
            // FolderId takes precedence; "entityId" is checked only when FolderId is absent.
            if (jobParams.ContainsKey(ParamName_FolderId))
            {
                folderIdString = jobParams[ParamName_FolderId];
                try
                {
                    // long.Parse also throws ArgumentNullException on a null value; that is
                    // rethrown and then wrapped by the constructor's catch.
                    return long.Parse(folderIdString);
                }
                catch(Exception e)
                {
                    // Only format and overflow errors get the detailed message with the offending
                    // value, for example "FolderId parameter value was invalid: abc."
                    if (e is FormatException || e is OverflowException)
                    {
                        throw new JobFrameworkException(
                            String.Format(
                                "{0}: {1} parameter value was invalid: {2}.",
                                Resource.errorJobParamError, ParamName_FolderId, folderIdString),
                                exponentialBackOff: true);
                    }
                    throw;
                }
            }

            else if(jobParams.ContainsKey(ParamName_EntityId))
            {
                //Avoid throwing exception if this came from legacy Search Index job.
                return 0;
            }

            // Reached only when neither FolderId nor entityId is present.
            throw new JobFrameworkException(
                String.Format("{0}: Missing required parameter.  Requires {1}",
                              Resource.errorJobParamError, ParamName_FolderId),
                              exponentialBackOff: true);

        }

        private static long[] GetFileVersionIdsFromParams(System.Collections.Generic.Dictionary<string, string> jobParams)
        {
            string paramName, fileVersionIdsString;
            string[] idStrings;
            long[] fileVersionIds;
            if (jobParams.ContainsKey(ParamName_FileVersionIds) || jobParams.ContainsKey(ParamName_EntityId))
            {
                // When both keys are present, FileVersionIds wins over the legacy entityId.
                paramName = jobParams.ContainsKey(ParamName_FileVersionIds)
                    ? ParamName_FileVersionIds
                    : ParamName_EntityId;

                fileVersionIdsString = jobParams[paramName];
                // The list is comma separated with no trimming or empty-entry removal, so "1,2"
                // parses while "1,,2" or a trailing comma throws FormatException; whitespace
                // around digits is accepted by long.Parse.
                idStrings = fileVersionIdsString.Split(',');
                try
                {
                    // Any bad element fails the whole list; there is no partial result.
                    fileVersionIds = Array.ConvertAll(idStrings, long.Parse);
                }
                catch (Exception ex)
                {
                    if (ex is FormatException || ex is OverflowException)
                    {
                        throw new JobFrameworkException(
                            String.Format(
                                "{0}: {1} parameter value was invalid: {2}.",
                                Resource.errorJobParamError, paramName, fileVersionIdsString),
                                exponentialBackOff: true);
                    }
                    throw;
                }
            }
            else
                throw new JobFrameworkException(
                    String.Format("{0}: Missing required parameter.  Requires {1} or {2}",
                    Resource.errorJobParamError, ParamName_FileVersionIds, ParamName_EntityId),
                    exponentialBackOff: true);
            return fileVersionIds;
        }

        /// <summary>
        /// Gets the input folder id for this job.
        /// </summary>
        public long FolderId { get; }

        /// <summary>
        /// Gets the input file version id's for this job.
        /// </summary>
        public long[] FileVersionIds { get; }

        /// <summary>
        /// Gets the name/value pairs to be used as job parameters.
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, string> Params
        {
            get
            {
                // Both the ids and the folder id are written back, so a job rebuilt from these
                // params passes GetFolderIdFromParams.
                return new System.Collections.Generic.Dictionary<string, string>
                {
                    {ParamName_FileVersionIds, string.Join(",", FileVersionIds)},
                    {ParamName_FolderId, FolderId.ToString()}
                };
            }
        }
    }




    /// <summary>
    /// Job creating dwf representation of a file.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class DwfCreateJob : BaseJob
    {
        /// <summary>
        /// Job type prefix of Create Dwf job.
        /// </summary>
        public const string DwfCreateJobTypePrefix = "Autodesk.Vault.DWF.Create";

        /// <summary>
        /// Name of the input job parameter containing the file iteration id.
        /// </summary>
        private const string ParamName_FileVersionId = "FileVersionId";

        /// <summary>
        /// Constructs a job creating dwf representation of the file with
        /// the given file name.
        /// </summary>
        /// <param name="vaultName"><para>The name of the Vault on which to execute this job.</para></param>
        /// <param name="fileVersionId"><para>The file version id of the file to process.</para></param>
        /// <param name="fileName"><para>The name of the file to process.</para></param>
        public DwfCreateJob(string vaultName, long fileVersionId, string fileName)
            : base(vaultName,
                string.Format(Resource.dwfCreateJobDescription, fileName))
        {
            // FileInfo throws on a null, empty or invalid-character name, so this constructor
            // fails before the job is queued; FileInfo.Extension keeps the dot and original case,
            // as in ".IPT".
            var fileInfo = new FileInfo(fileName);
            JobType = DwfCreateJobTypePrefix + fileInfo.Extension;

            FileVersionId = fileVersionId;
        }

        /// <summary>
        /// Constructs a job creating dwf representation of a file with the specified
        /// parameters.
        /// </summary>
        /// <param name="job">The job identified by the JobProcessor Job Framework.</param>
        public DwfCreateJob(IJob job)
            : base(job, DwfCreateJobTypePrefix)
        {
            try
            {
                // Only the id is read back; the job type suffix comes from the job itself through
                // the base constructor.
                FileVersionId = System.Convert.ToInt64(job.Params[ParamName_FileVersionId]);
            }
            catch
            {
                throw new JobFrameworkException(Resource.errorJobParamError, exponentialBackOff: true);
            }
        }

        /// <summary>
        /// Gets the input file version id for this job.
        /// </summary>
        public long FileVersionId { get; }

        /// <summary>
        /// Gets the name/value pairs to be used as job parameters.
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, string> Params
        {
            get
            {
                return new System.Collections.Generic.Dictionary<string, string>
                {
                    { ParamName_FileVersionId, FileVersionId.ToString()},
                };
            }
        }
    }

    /// <summary>
    /// Job creating step representation of a file.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class StepCreateJob : BaseJob
    {
        /// <summary>
        /// Job type prefix of Create STEP job.
        /// </summary>
        public const string StepCreateJobTypePrefix = "Autodesk.Vault.STEP.Create";

        /// <summary>
        /// Name of the input job parameter containing the file iteration id.
        /// </summary>
        private const string ParamName_FileVersionId = "FileVersionId";
        private const string ParamName_UpdateViewOption = "UpdateViewOption";
        private const string ParamName_UpdatePdfOption = "UpdatePdfOption";

        /// <summary>
        /// Constructs a job creating Step representation of the file to be processed with
        /// the specified parameters.
        /// </summary>
        /// <param name="job">The job identified by the JobProcessor Job Framework.</param>
        public StepCreateJob(IJob job)
            : base(job, StepCreateJobTypePrefix)
        {
            try
            {
                FileVersionId = System.Convert.ToInt64(job.Params[ParamName_FileVersionId]);
                // Comparing with true.ToString() ("True") matches what bool.ToString writes in
                // Params; the match is case sensitive, so "true" reads as false.
                UpdateViewOption = job.Params[ParamName_UpdateViewOption] == true.ToString();
                UpdatePdfOption = job.Params[ParamName_UpdatePdfOption] == true.ToString();
            }
            catch
            {
                throw new JobFrameworkException(Resource.errorJobParamError, exponentialBackOff: true);
            }
        }

        /// <summary>
        /// Constructs a job creating Step representation of the file with
        /// the given file name.
        /// </summary>
        /// <param name="vaultName"><para>The name of the Vault on which to execute this job.</para></param>
        /// <param name="fileVersionId"><para>The file version id of the file to process.</para></param>
        /// <param name="fileName"><para>The name of the file to process.</para></param>
        /// <param name="updateView"><para>Specifies if this job should generate thumbnail
        /// views for the new STEP file to be created.</para></param>
        public StepCreateJob(string vaultName, long fileVersionId, string fileName,
                             bool updateView)
            : this(vaultName, fileVersionId, fileName, updateView, false)
        {
        }

        /// <summary>
        /// Constructs a job creating Step representation of the file with
        /// the given file name.
        /// </summary>
        /// <param name="vaultName"><para>The name of the Vault on which to execute this job.</para></param>
        /// <param name="fileVersionId"><para>The file version id of the file to process.</para></param>
        /// <param name="fileName"><para>The name of the file to process.</para></param>
        /// <param name="updateView"><para>Specifies if this job should generate thumbnail
        /// views for the new STEP file to be created.</para></param>
        /// <param name="updatePdf"><para>Specifies if this job should generate pdf
        /// for the new STEP file to be created.</para></param>
        public StepCreateJob(string vaultName, long fileVersionId, string fileName,
                             bool updateView, bool updatePdf)
            : base(vaultName,
                string.Format(Resource.stepCreateJobDescription, fileName))
        {
            // The extension keeps its original case, so "part.IPT" and "part.ipt" produce
            // different job types.
            var fileInfo = new FileInfo(fileName);
            JobType = StepCreateJobTypePrefix + fileInfo.Extension;

            FileVersionId = fileVersionId;
            UpdateViewOption = updateView;
            UpdatePdfOption = updatePdf;
        }

        /// <summary>
        /// Gets the input file version id for this job.
        /// </summary>
        public long FileVersionId { get; }

        /// <summary>
        /// Gets the input update view option for this job.
        /// </summary>
        public bool UpdateViewOption { get; }

        /// <summary>
        /// Gets the input update PDF option for this job.
        /// </summary>
        public bool UpdatePdfOption { get; }

        /// <summary>
        /// Gets the name/value pairs to be used as job parameters.
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, string> Params
        {
            get
            {
                return new System.Collections.Generic.Dictionary<string, string>
                {
                    { ParamName_FileVersionId, FileVersionId.ToString()},
                    { ParamName_UpdateViewOption, UpdateViewOption.ToString()},
                    { ParamName_UpdatePdfOption, UpdatePdfOption.ToString()},
                };
            }
        }
    }

    /// <summary>
    /// Job creating Dxf representation of a file.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class DxfCreateJob : BaseJob
    {
        /// <summary>
        /// Job type prefix of Create DXF job.
        /// </summary>
        public const string DxfCreateJobTypePrefix = "Autodesk.Vault.DXF.Create";

        /// <summary>
        /// Name of the input job parameter containing the file iteration id.
        /// </summary>
        private const string ParamName_FileVersionId = "FileVersionId";

        /// <summary>
        /// Tells the job to update it's vault view.
        /// </summary>
        private const string ParamName_UpdateViewOption = "UpdateViewOption";

        /// <summary>
        /// Tells the job to update it's vault pdf.
        /// </summary>
        private const string ParamName_UpdatePdfOption = "UpdatePdfOption";

        /// <summary>
        /// Tells the job to update it's vault step.
        /// </summary>
        private const string ParamName_UpdateStpOption = "UpdateStpOption";

        /// <summary>
        /// Determines what type of DXF the processor creates
        /// </summary>
        private const string ParamName_DxfLcTypeOption = "DxfLcTypeOption";

        public DxfCreateJob(IJob job)
            : base(job, DxfCreateJobTypePrefix)
        {
            try
            {
                FileVersionId = System.Convert.ToInt64(job.Params[ParamName_FileVersionId]);
                // Every flag key must be present; a missing one makes the indexer throw and the
                // whole job is rejected, unlike the DXF type key, whose empty value is tolerated.
                UpdateViewOption = job.Params[ParamName_UpdateViewOption] == true.ToString();
                UpdatePdfOption = job.Params[ParamName_UpdatePdfOption] == true.ToString();
                UpdateStpOption = job.Params[ParamName_UpdateStpOption] == true.ToString();
                var jobParam = job.Params[ParamName_DxfLcTypeOption];
                DxfLcTypes dxfLcTypes;
                if (!String.IsNullOrEmpty(jobParam))
                {
                    // Enum.TryParse accepts names such as "Dxf2d", comma-separated names as
                    // written by a flags ToString, and numeric strings, so "6" becomes All and
                    // even an undefined number like "8" is accepted.
                    if (Enum.TryParse(jobParam, out dxfLcTypes))
                    {
                        DxfLcTypeOption = dxfLcTypes;
                    }
                    else
                    {
                        //set to None due to unexpected value. 
                        DxfLcTypeOption = DxfLcTypes.None;
                    }
                }
                else
                {
                    //To keep support for old job which doesn't specified ParamName_DxfLcTypeOption.  
                    DxfLcTypeOption = DxfLcTypes.None;
                }
            }
            catch
            {
                throw new JobFrameworkException(Resource.errorJobParamError, exponentialBackOff: true);
            }
        }

        /// <summary>
        /// Defaults to no PDF, no STEP and DxfLcTypes.None.
        /// </summary>
        public DxfCreateJob(string vaultName, long fileVersionId, string fileName,
                      bool updateView)
            : this(vaultName, fileVersionId, fileName, updateView, false, false)
        {
        }

        public DxfCreateJob(string vaultName, long fileVersionId, string fileName,
                     bool updateView, bool updatePdf, bool updateStp)
            : this(vaultName, fileVersionId, fileName, updateView, updatePdf, updateStp, DxfLcTypes.None)
        {
        }

        public DxfCreateJob(string vaultName, long fileVersionId, string fileName,
                      bool updateView, bool updatePdf, bool updateStp, DxfLcTypes dxfTypes)
            : base(vaultName,
                string.Format(Resource.dxfCreateJobDescription, fileName))
        {
            var fileInfo = new FileInfo(fileName);
            JobType = DxfCreateJobTypePrefix + fileInfo.Extension;

            FileVersionId = fileVersionId;
            UpdateViewOption = updateView;
            UpdatePdfOption = updatePdf;
            UpdateStpOption = updateStp;
            DxfLcTypeOption = dxfTypes;
        }

        public long FileVersionId { get; }
        public bool UpdateViewOption { get; }
        public bool UpdatePdfOption { get; }
        public bool UpdateStpOption { get; }
        public DxfLcTypes DxfLcTypeOption { get; }

        /// <summary>
        /// Converts the given options to the DXF types to generate.
        /// </summary>
        /// <param name="isDxf2D">True if the DXF file is 2D. False if the DXF is 3D.</param>
        /// <param name="isFlatPattern">True if the DXF represents the flat pattern.</param>
        /// <returns>Flag representation of the DXF types.</returns>
        public static DxfLcTypes ConvertToDxfType(bool isDxf2D, bool isFlatPattern)
        {
            // Starts from All (2D and flat pattern) and clears what is not wanted; with both false
            // the result is 0, which is not the None value (0x1).
            DxfLcTypes dxfLcTypes = DxfLcTypes.All;
            if (!isDxf2D)
            {
                // The inverse mask clears only the 0x2 bit: All 0x6 becomes 0x4, FlatPatternDxf.
                dxfLcTypes &= ~DxfLcTypes.Dxf2d;
            }

            if (!isFlatPattern)
            {
                dxfLcTypes &= ~DxfLcTypes.FlatPatternDxf;
            }

            return dxfLcTypes;
        }

        /// <summary>
        /// Gets the name/value pairs to be used as job parameters.
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, string> Params
        {
            get
            {
                // The type is written by enum name, for example "All" or "Dxf2d", which the IJob
                // constructor reads back with Enum.TryParse; a combination with no single name,
                // such as 0, is written as its number.
                return new System.Collections.Generic.Dictionary<string, string>
                {
                    { ParamName_FileVersionId, FileVersionId.ToString()},
                    { ParamName_UpdateViewOption, UpdateViewOption.ToString()},
                    { ParamName_UpdatePdfOption, UpdatePdfOption.ToString()},
                    { ParamName_UpdateStpOption, UpdateStpOption.ToString()},
                    { ParamName_DxfLcTypeOption, DxfLcTypeOption.ToString()}
                };
            }
        }

        /// <summary>
        /// Flag representation of DXF types to generate.
        /// </summary>
        [Flags]
        public enum DxfLcTypes : int
        {
            /// <summary>
            /// None is the bit 0x1, not zero, so it can be combined with the other flags; All is
            /// exactly Dxf2d | FlatPatternDxf and does not include None.
            /// </summary>
            None = 0x1,
            Dxf2d = 0x2,
            FlatPatternDxf = 0x4,
            All = 0x6
        }
    }

    /// <summary>
    /// Job creating pdf representation of a file.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class PdfCreateJob : BaseJob
    {
        /// <summary>
        /// Job type prefix of Create Pdf job.
        /// </summary>
        public const string PdfCreateJobTypePrefix = "Autodesk.Vault.PDF.Create";

        /// <summary>
        /// Name of the input job parameter containing the file iteration id.
        /// </summary>
        private const string ParamName_FileVersionId = "FileVersionId";

        /// <summary>
        /// Name of the input job parameter containing whether to update file icon and preview thumbnail.
        /// </summary>
        private const string ParamName_UpdateViewOption = "UpdateViewOption";

        /// <summary>
        /// Tells the job to update it's vault view.
        /// </summary>
        public bool UpdateViewOption { get; }

        /// <summary>
        /// Constructs a job creating Pdf representation of the file to be processed with
        /// the specified parameters.
        /// </summary>
        /// <param name="job">The job identified by the JobProcessor Job Framework.</param>
        public PdfCreateJob(IJob job)
            : base(job, PdfCreateJobTypePrefix)
        {
            // A missing UpdateViewOption key throws and rejects the job; there is no default for
            // it.
            try
            {
                FileVersionId = System.Convert.ToInt64(job.Params[ParamName_FileVersionId]);
                UpdateViewOption = job.Params[ParamName_UpdateViewOption] == true.ToString();
            }
            catch
            {
                throw new JobFrameworkException(Resource.errorJobParamError, exponentialBackOff: true);
            }
        }

        /// <summary>
        /// Constructs a job creating Pdf representation of the file with
        /// the given file name.
        /// </summary>
        /// <param name="vaultName"><para>The name of the Vault on which to execute this job.</para></param>
        /// <param name="fileVersionId"><para>The file version id of the file to process.</para></param>
        /// <param name="fileName"><para>The name of the file to process.</para></param>
        /// <param name="updateViewOption"><para>Specifies if this job should generate thumbnail
        /// views for the new PDF file to be created.</para></param>
        public PdfCreateJob(string vaultName, long fileVersionId, string fileName, bool updateViewOption)
            : base(vaultName,
                   string.Format(Resource.pdfCreateJobDescription, fileName))
        {
            // As in the other create jobs, the job type ends with the extension as given, with
            // leading dot and original case.
            var fileInfo = new FileInfo(fileName);
            JobType = PdfCreateJobTypePrefix + fileInfo.Extension;

            FileVersionId = fileVersionId;
            UpdateViewOption = updateViewOption;
        }

        /// <summary>
        /// Gets the input file version id for this job.
        /// </summary>
        public long FileVersionId { get; }

        /// <summary>
        /// Gets the name/value pairs to be used as job parameters.
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, string> Params
        {
            get
            {
                return new System.Collections.Generic.Dictionary<string, string>
                {
                    { ParamName_FileVersionId, FileVersionId.ToString()},
                    { ParamName_UpdateViewOption, UpdateViewOption.ToString()},
                };
            }
        }
    }
}
