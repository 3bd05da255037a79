/*
 * Moves a batch of file version ids and per-file flags between a properties-sync job this program
 * creates and the same job read back from an IJob. The public constructors funnel into a private
 * one that checks the arrays and sets only the DWF flags. The IJob constructor parses the ids
 * first and then sizes every format's flag array from them. Params writes each list under a
 * singular key when it holds one element and under a plural comma-joined key otherwise; the
 * readers accept either form but never both.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Autodesk.Connectivity.JobProcessor.Extensibility;

namespace Connectivity.Services.Job
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class SyncPropertiesJob : BaseJob
    {
        public const string SynchronizePropertiesJobTypeName = "Autodesk.Vault.SyncProperties";
        private const string ParamName_FileVersionId = "FileVersionId";
        private const string ParamName_FileVersionIds = "FileVersionIds";

        /// <summary>
        /// Maps each format to the pair of parameter names for its flag: singular for a one-file
        /// job, plural for a list. Params and the readers both take their names from this table, so
        /// writing and reading stay in step only through it.
        /// </summary>
        private static Dictionary<SyncPropJobType, ParamNameJobOnCompletion> PropNameValues = new Dictionary<SyncPropJobType, ParamNameJobOnCompletion>
        {
            { SyncPropJobType.Dwf, new ParamNameJobOnCompletion("QueueCreateDwfJobOnCompletion", "QueueCreateDwfJobsOnCompletion") },
            { SyncPropJobType.Pdf, new ParamNameJobOnCompletion("QueueCreatePdfJobOnCompletion", "QueueCreatePdfJobsOnCompletion") },
            { SyncPropJobType.Dxf2d, new ParamNameJobOnCompletion("QueueCreateDxf2dJobOnCompletion", "QueueCreateDxf2dJobsOnCompletion") },
            { SyncPropJobType.FlatPatternDxf, new ParamNameJobOnCompletion("QueueCreateDxfFlatPatternJobOnCompletion", "QueueCreateDxfFlatPatternJobsOnCompletion") },
            { SyncPropJobType.Step, new ParamNameJobOnCompletion("QueueCreateStepJobOnCompletion", "QueueCreateStepJobsOnCompletion") }
        };

        /// <summary>
        /// Batch form. It goes through the private validating constructor, which sets only the DWF
        /// flags, so the flags for the other formats stay null.
        /// </summary>
        public SyncPropertiesJob(string vaultName, long[] fileVersionIds, string[] fileNames, bool[] queueCreateDwfJobsOnCompletion)
            : this(vaultName, fileVersionIds, fileNames, queueCreateDwfJobsOnCompletion, true)
        {
        }

        /// <summary>
        /// Single-file form, which wraps each value in a one-element array so that Params later
        /// writes the singular keys.
        /// </summary>
        public SyncPropertiesJob(string vaultName, long fileVersionId, string fileName, bool queueCreateDwfJobOnCompletion)
            : this(vaultName, new[] { fileVersionId }, new[] { fileName }, new[] { queueCreateDwfJobOnCompletion }, true)
        {
        }

        public SyncPropertiesJob(IJob job)
            : base(job, SynchronizePropertiesJobTypeName)
        {
            // The ids must be read before the flags, because each flag array is sized to their
            // count and must match it.
            FileVersionIds = getFileVersionIdsFromParams(job.Params);
            // Each format is parsed on its own; a job carrying no flag for a format gets an
            // all-false array of the ids' length.
            QueueCreateDwfJobsOnCompletion = getQueueCreateJobOnCompletionFromParams(job.Params, FileVersionIds, SyncPropJobType.Dwf);
            QueueCreatePdfJobsOnCompletion = getQueueCreateJobOnCompletionFromParams(job.Params, FileVersionIds, SyncPropJobType.Pdf);
            QueueCreateDxf2dJobsOnCompletion = getQueueCreateJobOnCompletionFromParams(job.Params, FileVersionIds, SyncPropJobType.Dxf2d);
            QueueCreateFlatPatternDxfJobsOnCompletion = getQueueCreateJobOnCompletionFromParams(job.Params, FileVersionIds, SyncPropJobType.FlatPatternDxf);
            QueueCreateStepJobsOnCompletion = getQueueCreateJobOnCompletionFromParams(job.Params, FileVersionIds, SyncPropJobType.Step);
        }

        /// <summary>
        /// The trailing bool gives this overload a signature distinct from the public batch
        /// constructor that takes the same three arrays. The description is chosen in the base
        /// call, before the checks below run: if any file asks for a DWF job the DWF wording is
        /// used, and the file names are joined with ", ".
        /// </summary>
        private SyncPropertiesJob(
            string vaultName, long[] fileVersionIds, string[] fileNames, bool[] queueCreateDwfJobsOnCompletion, bool notUsed)
            : base(vaultName,
                queueCreateDwfJobsOnCompletion.Any(b => b)
                    ? string.Format(Resource.syncPropJobDescriptionQueueDwfCreateJob, string.Join(", ", fileNames))
                    : string.Format(Resource.syncPropJobDescription, string.Join(", ", fileNames)))
        {
            // Null and empty arrays both raise ArgumentNullException.
            if (fileVersionIds == null || fileVersionIds.Length == 0)
            {
                throw new ArgumentNullException("fileVersionIds");
            }

            if (fileNames == null || fileNames.Length == 0)
            {
                throw new ArgumentNullException("fileNames");
            }

            // All three arrays are parallel: element i of each describes the same file.
            if (fileVersionIds.Length != queueCreateDwfJobsOnCompletion.Length)
            {
                throw new ArgumentException("fileVersionIds and queueCreateDwfJobsOnCompletion must be arrays of the same length");
            }

            if (fileVersionIds.Length != fileNames.Length)
            {
                throw new ArgumentException("fileVersionIds and fileNames must be arrays of the same length");
            }

            JobType = SynchronizePropertiesJobTypeName;
            QueueCreateDwfJobsOnCompletion = queueCreateDwfJobsOnCompletion;
            FileVersionIds = fileVersionIds;
        }

        public long[] FileVersionIds { get; }
        public bool[] QueueCreateDwfJobsOnCompletion { get; }
        public bool[] QueueCreatePdfJobsOnCompletion { get; }
        public bool[] QueueCreateDxf2dJobsOnCompletion { get; }
        public bool[] QueueCreateFlatPatternDxfJobsOnCompletion { get; }
        public bool[] QueueCreateStepJobsOnCompletion { get; }

        /// <summary>
        /// Builds a fresh dictionary on each read, in the form the IJob constructor accepts.
        /// </summary>
        public override Dictionary<string, string> Params
        {
            get
            {
                var paramsDictionary = new Dictionary<string, string>();

                // For example, ids {10} write FileVersionId="10", while ids {10, 20} write
                // FileVersionIds="10,20".
                if (FileVersionIds.Count() == 1)
                {
                    paramsDictionary.Add(ParamName_FileVersionId, FileVersionIds[0].ToString());
                }
                else
                {
                    paramsDictionary.Add(ParamName_FileVersionIds, string.Join(",", FileVersionIds));
                }

                // The DWF list is written unconditionally because every constructor sets it.
                // bool.ToString gives "True" or "False", so {true, false} becomes "True,False",
                // which bool.Parse reads back.
                if (QueueCreateDwfJobsOnCompletion.Count() == 1)
                {
                    paramsDictionary.Add(PropNameValues[SyncPropJobType.Dwf].Singular, QueueCreateDwfJobsOnCompletion[0].ToString());
                }
                else
                {
                    paramsDictionary.Add(PropNameValues[SyncPropJobType.Dwf].Plural, string.Join(",", QueueCreateDwfJobsOnCompletion));
                }

                // The other formats are written only when set and non-empty. After the batch or
                // single-file constructors they are null and omitted, while a job read from an
                // IJob has them sized to its ids and so writes them all.
                if (QueueCreatePdfJobsOnCompletion != null && QueueCreatePdfJobsOnCompletion.Count() > 0)
                {
                    if (QueueCreatePdfJobsOnCompletion.Count() == 1)
                    {
                        paramsDictionary.Add(PropNameValues[SyncPropJobType.Pdf].Singular, QueueCreatePdfJobsOnCompletion[0].ToString());
                    }
                    else
                    {
                        paramsDictionary.Add(PropNameValues[SyncPropJobType.Pdf].Plural, string.Join(",", QueueCreatePdfJobsOnCompletion));
                    }
                }

                if (QueueCreateDxf2dJobsOnCompletion != null && QueueCreateDxf2dJobsOnCompletion.Count() > 0)
                {
                    if (QueueCreateDxf2dJobsOnCompletion.Count() == 1)
                    {
                        paramsDictionary.Add(PropNameValues[SyncPropJobType.Dxf2d].Singular, QueueCreateDxf2dJobsOnCompletion[0].ToString());
                    }
                    else
                    {
                        paramsDictionary.Add(PropNameValues[SyncPropJobType.Dxf2d].Plural, string.Join(",", QueueCreateDxf2dJobsOnCompletion));
                    }
                }

                if (QueueCreateFlatPatternDxfJobsOnCompletion != null && QueueCreateFlatPatternDxfJobsOnCompletion.Count() > 0)
                {
                    if (QueueCreateFlatPatternDxfJobsOnCompletion.Count() == 1)
                    {
                        paramsDictionary.Add(PropNameValues[SyncPropJobType.FlatPatternDxf].Singular, QueueCreateFlatPatternDxfJobsOnCompletion[0].ToString());
                    }
                    else
                    {
                        paramsDictionary.Add(PropNameValues[SyncPropJobType.FlatPatternDxf].Plural, string.Join(",", QueueCreateFlatPatternDxfJobsOnCompletion));
                    }
                }

                if (QueueCreateStepJobsOnCompletion != null && QueueCreateStepJobsOnCompletion.Count() > 0)
                {
                    if (QueueCreateStepJobsOnCompletion.Count() == 1)
                    {
                        paramsDictionary.Add(PropNameValues[SyncPropJobType.Step].Singular, QueueCreateStepJobsOnCompletion[0].ToString());
                    }
                    else
                    {
                        paramsDictionary.Add(PropNameValues[SyncPropJobType.Step].Plural, string.Join(",", QueueCreateStepJobsOnCompletion));
                    }
                }

                return paramsDictionary;
            }
        }

        /// <summary>
        /// Reads one format's flags and returns an array as long as fileVersionIds. Precedence:
        /// having both names is an error; otherwise the plural list is used, then the singular
        /// value copied to every file, and with neither the result is all false.
        /// </summary>
        private static bool[] getQueueCreateJobOnCompletionFromParams(Dictionary<string, string> jobParams, long[] fileVersionIds, SyncPropJobType jobtype)
        {
            var paramNameQueueJobSingular = PropNameValues[jobtype].Singular;
            var paramNameQueueJobPlurual = PropNameValues[jobtype].Plural;
            bool hasSingularParam = jobParams.ContainsKey(paramNameQueueJobSingular);
            bool hasPlurarParam = jobParams.ContainsKey(paramNameQueueJobPlurual);

            if (hasSingularParam && hasPlurarParam)
            {
                // Having both forms at once is rejected as a parameter error naming the two keys.
                throw new JobFrameworkException(string.Format("{0}: cannot contain both {1} and {2} parameters.",
                    Resource.errorJobParamError, paramNameQueueJobSingular, paramNameQueueJobPlurual), true);
            }

            int expectedSize = fileVersionIds.Length;
            if (hasPlurarParam)
            {
                string queueAllJobStr = jobParams[paramNameQueueJobPlurual];
                // Empty entries are not removed, so "True,,False" fails parsing.
                string[] splits = queueAllJobStr.Split(new[] { ',' });
                bool[] result;
                try
                {
                    // Only FormatException is translated, and the text of the whole list goes into
                    // the message.
                    result = Array.ConvertAll(splits, bool.Parse);
                }
                catch (FormatException)
                {
                    throw new JobFrameworkException(string.Format("{0}: {1} parameter value was invalid: {2}.",
                        Resource.errorJobParamError, paramNameQueueJobPlurual, queueAllJobStr), true);
                }

                // For example, three ids with "True,False" fail here, because each file needs
                // exactly one flag.
                if (result.Length != expectedSize)
                {
                    throw new JobFrameworkException(string.Format("{0}: The number of elements in {1} and {2} must match.",
                        Resource.errorJobParamError, ParamName_FileVersionIds, paramNameQueueJobPlurual), true);
                }
                return result;
            }

            string queueCreateDwfJobOnCompletionStr;
            bool queueCreateDwfJobOnCompletion;
            if (!jobParams.TryGetValue(paramNameQueueJobSingular, out queueCreateDwfJobOnCompletionStr))
            {
                // With no flag for this format, every file gets false.
                return CreateArrayWithAllSameValues(expectedSize, false);
            }

            if (!bool.TryParse(queueCreateDwfJobOnCompletionStr, out queueCreateDwfJobOnCompletion))
            {
                throw new JobFrameworkException(string.Format("{0}: {1} parameter value was invalid: {2}.",
                    Resource.errorJobParamError, paramNameQueueJobSingular, queueCreateDwfJobOnCompletionStr), true);
            }
            // For example, three ids with a singular "True" yield {true, true, true}.
            return CreateArrayWithAllSameValues(expectedSize, queueCreateDwfJobOnCompletion);
        }

        /// <summary>
        /// Returns a new array of size elements, each set to repeatedValue; size 0 gives an empty
        /// array.
        /// </summary>
        private static T[] CreateArrayWithAllSameValues<T>(int size, T repeatedValue)
        {
            var result = new T[size];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = repeatedValue;
            }
            return result;
        }

        /// <summary>
        /// Accepts exactly one of the two id parameters and always returns a non-empty array,
        /// because splitting any string yields at least one element.
        /// </summary>
        private static long[] getFileVersionIdsFromParams(Dictionary<string, string> jobParams)
        {
            bool hasFileVersionIdParam = jobParams.ContainsKey(ParamName_FileVersionId);
            bool hasFileVersionIdsParam = jobParams.ContainsKey(ParamName_FileVersionIds);
            if (hasFileVersionIdParam && hasFileVersionIdsParam)
            {
                throw new JobFrameworkException(string.Format("{0}: cannot contain both {1} and {2} parameters.",
                    Resource.errorJobParamError, ParamName_FileVersionId, ParamName_FileVersionIds), true);
            }

            if (hasFileVersionIdsParam)
            {
                string fileVersionIds = jobParams[ParamName_FileVersionIds];
                string[] splits = fileVersionIds.Split(new[] { ',' });


                try
                {
                    // For example, "10,20" gives {10, 20}, while "10,x" raises FormatException and
                    // "99999999999999999999" raises OverflowException; both are translated below.
                    return Array.ConvertAll(splits, long.Parse);
                }
                catch (Exception ex)
                {
                    // Any other exception type propagates unchanged.
                    if (!(ex is FormatException || ex is OverflowException))
                    {
                        throw;
                    }

                    throw new JobFrameworkException(string.Format("{0}: {1} parameter value was invalid: {2}.",
                        Resource.errorJobParamError, ParamName_FileVersionIds, fileVersionIds), true);
                }
            }

            if (hasFileVersionIdParam)
            {
                var fileVersionId = jobParams[ParamName_FileVersionId];
                long fileVersionIdValue;
                // TryParse rejects non-numeric and out-of-range text alike, so both produce the
                // same error.
                if (!long.TryParse(fileVersionId, out fileVersionIdValue))
                {
                    throw new JobFrameworkException(string.Format("{0}: {1} parameter value was invalid: {2}.",
                        Resource.errorJobParamError, ParamName_FileVersionId, fileVersionId), true);
                }
                return new[] { fileVersionIdValue };
            }

            // Neither parameter is present, so no ids can be produced.
            throw new JobFrameworkException(
                string.Format("{0}: Missing required parameter.  Requires either {1} or {2}.",
                Resource.errorJobParamError, ParamName_FileVersionIds, ParamName_FileVersionId), true);
        }

        /// <summary>
        /// Formats that each have their own per-file flag; each one has an entry in PropNameValues.
        /// </summary>
        private enum SyncPropJobType
        {
            Dwf,
            Pdf,
            Dxf2d,
            FlatPatternDxf,
            Step
        }

        /// <summary>
        /// Holds the parameter names for one format's flag: Singular for a single value, Plural for
        /// a comma-joined list.
        /// </summary>
        private struct ParamNameJobOnCompletion
        {
            public string Singular { get; }
            public string Plural { get; }

            public ParamNameJobOnCompletion(string singular, string plural)
            {
                Singular = singular;
                Plural = plural;
            }
        }
    }
}
