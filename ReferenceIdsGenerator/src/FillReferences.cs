/*
 * Fills reference data for the dependencies of each given file version and then writes the results
 * back in one batched update. For each version, its dependencies are grouped by link type, and one
 * fill request runs per group; the request updates the dependency objects in place. A version is
 * queued only if every group validated. Progress and cancellation go through the shared thread
 * data, which also collects validation messages in FailedVersions and exception messages in
 * Restrictions. The three queue lists grow in step, so index i in each refers to the same version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Library;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Common;
using Connectivity.Request.Common.Currency;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Request.ExtensionHandler.FillReferenceData;
using Connectivity.Services.Document;

namespace ReferenceIdsGenerator
{
    public class FillReferences
    {
        public enum MigrateRefIdsResult
        {
            Success,
            Failure,
            Cancelled
        }

        /// <summary>
        /// State shared between the caller and FillReferenceData. The method only ever sets Result
        /// to Cancelled or Failure, so Success must come from the caller's initial value.
        /// </summary>
        public class MigrateRefIdsThreadData
        {
            public ICommonProgressReporter ProgressReporter;
            public MigrateRefIdsResult Result;

            public RestrictionReasonPairs Restrictions = new RestrictionReasonPairs();
            /// <summary>
            /// Keyed by file, then by version number. Only the first validation message for each
            /// version is kept.
            /// </summary>
            public Dictionary<File, Dictionary<long, string>> FailedVersions = new Dictionary<File, Dictionary<long, string>>();
        }

        /// <summary>
        /// The percent bounds are fractions, since the computed value is scaled by 100 before it is
        /// reported.
        /// </summary>
        public static void FillReferenceData(Connection vdfConn, Dictionary<FileVersion, List<FileVersion.Dependency>> mapVersionToDepList, double processedFilesPercent_min, double processedFilesPercent_max, MigrateRefIdsThreadData threadData)
        {
            List<long> refOwnersFileIds = new List<long>();
            List<string> refOwnersExtensions = new List<string>();
            List<FileVersion.Dependency[]> newDependencies = new List<FileVersion.Dependency[]>();

            int processedFilesCount = 0;

            foreach (var fileVersion in mapVersionToDepList.Keys)
            {
                try
                {
                    if (threadData != null)
                    {
                        if (threadData.ProgressReporter.CancellationPending == true)
                        {
                            threadData.Result = MigrateRefIdsResult.Cancelled;
                            break;
                        }

                        // progress max-min is a 'length' of float range from max to min
                        // progress(cur/total) is progress from 0.0 to 1.0
                        // multiply each other and add min to get a prgoress from 'min' to 'min + max-min = max'
                        double range = processedFilesPercent_max - processedFilesPercent_min;
                        // Progress is taken before the current version is processed, so the first
                        // version reports the min bound. For example, with min 0.2, max 0.6 and 10
                        // versions, the fifth version has progress 0.4 and reports (0.2 + 0.4 *
                        // 0.4) * 100 = 36.
                        double progress = Convert.ToDouble(processedFilesCount++) / mapVersionToDepList.Keys.Count;

                        int progressPercent = Convert.ToInt32((processedFilesPercent_min + progress * range) * 100.0);

                        string bar3Lable = string.Format(Resource.MigrateRefIdsBarLable, fileVersion.VersionName, fileVersion.VersionNumber);
                        threadData.ProgressReporter.ReportProgress(progressPercent, threadData.ProgressReporter.DialogTitle, threadData.ProgressReporter.Text1, bar3Lable, threadData.ProgressReporter.Text3);
                    }

                    // Within each link-type group, dependencies keep the order they had in the
                    // input list.
                    Dictionary<string, List<FileVersion.Dependency>> dependencyMap = new Dictionary<string, List<FileVersion.Dependency>>();

                    foreach (FileVersion.Dependency dependency in mapVersionToDepList[fileVersion])
                    {
                        List<FileVersion.Dependency> depList = null;

                        if (dependencyMap.ContainsKey(dependency.LinkType))
                        {
                            depList = dependencyMap[dependency.LinkType];
                        }
                        else
                        {
                            depList = new List<FileVersion.Dependency>();
                            dependencyMap.Add(dependency.LinkType, depList);
                        }

                        depList.Add(dependency);
                    }

                    List<FileVersion.Dependency> dependencies = new List<FileVersion.Dependency>();
                    bool allValid = true;

                    // FillReferenceData request should be executed per extension
                    //   because it is internally build around a type
                    foreach (var kvp in dependencyMap)
                    {
                        // kvp.Value is passed by reference and filled in place, and the code below
                        // copies it after the request.
                        var result = FillReferenceDataRequestWrapper(vdfConn, fileVersion, kvp.Key, kvp.Value);

                        // object returns values in-place, no need for expensive linq conversions
                        // since all changes should apply only if all extensions of a file version are valid, collect them temporary in a new list
                        if (kvp.Value.Count > 0)
                        {
                            dependencies.AddRange(kvp.Value.ToArray());
                        }

                        // When validation fails, the remaining link types are still processed, but
                        // the version will not be queued.
                        if (!result.Validate)
                        {
                            allValid = false;
                            if (!threadData.FailedVersions.ContainsKey(fileVersion.File))
                            {
                                threadData.FailedVersions[fileVersion.File] = new Dictionary<long, string>();
                            }

                            if (!threadData.FailedVersions[fileVersion.File].ContainsKey(fileVersion.VersionNumber))
                            {
                                threadData.FailedVersions[fileVersion.File].Add(fileVersion.VersionNumber, result.Message);
                            }
                        }
                    }

                    // A version is queued for the update only when every link type validated;
                    // a failed validation or an exception skips it.
                    if (allValid)
                    {
                        refOwnersFileIds.Add(fileVersion.Id);
                        // An empty extension is queued for each version so that all three arrays
                        // passed to the update have the same length.
                        refOwnersExtensions.Add(string.Empty);
                        newDependencies.Add(dependencies.ToArray());
                    }
                }
                catch (Exception ex)
                {
                    string message = ExceptionParser.GetMessage(ex);
                    bool exists = false;
                    // Messages are merged per version name: a new message is appended on its own
                    // line unless the existing reason already contains it. The loop then moves on
                    // to the next version.
                    foreach (RestrictionReasonPair rrp in threadData.Restrictions)
                    {
                        if (rrp.Restriction.Equals(fileVersion.Name))
                        {
                            exists = true;
                            if (!rrp.Reason.Contains(message))
                            {
                                rrp.Reason += "\n" + message;
                            }
                            break;
                        }
                    }
                    if (!exists)
                    {
                        threadData.Restrictions.Add(fileVersion.Name, message);
                    }
                    threadData.Result = MigrateRefIdsResult.Failure;
                }
            }

            // After a cancellation break, this still sends the versions queued before the break.
            if (newDependencies.Count > 0)
            {
                // group all requests into one call
                try
                {
                    DocServices.Instance.UpdateFileAssociationReferences(vdfConn, refOwnersFileIds.ToArray(), refOwnersExtensions.ToArray(), newDependencies.ToArray());
                }
                catch (Exception ex)
                {
                    // A failed update is shown to the user and reported as Cancelled, which
                    // overwrites an earlier Failure. When the run was already cancelled, the error
                    // is not shown.
                    if (threadData.Result != MigrateRefIdsResult.Cancelled)
                    {
                        Library.ShowError(ex, null);
                        threadData.Result = MigrateRefIdsResult.Cancelled;
                    }
                }
            }
        }

        /// <summary>
        /// Runs two requests in order: the first gets the fill context for the link type, and the
        /// second fills dependencyList using that context. Each result is read right after Execute
        /// returns.
        /// </summary>
        private static FillReferenceData.RequestResult FillReferenceDataRequestWrapper(Connection vdfConn, FileVersion fileVersion, string dependencyType, List<FileVersion.Dependency> dependencyList)
        {
            FillReferenceDataContext fillReferenceDataContext = null;
            var getFillReferenceDataContext = new GetFillReferenceDataContext(vdfConn, dependencyType);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(getFillReferenceDataContext);
            fillReferenceDataContext = getFillReferenceDataContext.Result;

            var fillReferenceData = new Connectivity.Request.Document.Request.ExtensionHandler.FillReferenceData.FillReferenceData(vdfConn, fillReferenceDataContext, fileVersion, dependencyList);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(fillReferenceData);
            return fillReferenceData.Result;
        }
    }
}
