/*
 * Carries the outcome of adding pages to a vault print job and of rebuilding one. The add-pages
 * result holds a status, an error code, any exception, two lists of restriction pairs, and the
 * pages and plot sources that were added. The internal constructor builds a rebuild result from an
 * add-pages result. It maps the status and error code to the rebuild's smaller enums and carries
 * over the exception and restriction lists. New pages and sources are not copied, and PrintJob is
 * left for the caller to set.
 */
using Connectivity.Common.BatchPlot;
using static Connectivity.Explorer.Framework.RestrictionsDialog;
using System;
using System.Collections.Generic;

namespace Connectivity.Explorer.BatchPlot.Util
{
    public class VaultPrintJobAddPagesResult
    {
        public enum AddPagesResultStatus
        {
            Success,
            Error,
            Canceled
        }

        public enum AddPagesResultErrorCode
        {
            Unknown,
            NoPlottableFilesExist,
            NoRelatedPlotableFilesExist,
            AllFilesFailed
        }

        /// <summary>
        /// Starts every list empty so callers can add to them without null checks.
        /// </summary>
        public VaultPrintJobAddPagesResult()
        {
            RestrictionPairs = new List<IRestrictionReasonPair>();
            ComplianceRestrictionPairs = new List<IRestrictionReasonPair>();
            NewPages = new List<Page>();
            NewSources = new List<PlotSource>();
        }

        public AddPagesResultStatus Status { get; set; }

        public AddPagesResultErrorCode ErrorCode { get; set; }

        public Exception Exception { get; set; }

        public List<IRestrictionReasonPair> RestrictionPairs { get; set; }

        public List<IRestrictionReasonPair> ComplianceRestrictionPairs { get; set; }

        public List<Page> NewPages { get; set; }

        public List<PlotSource> NewSources { get; set; }
    }

    public class VaultPrintJobRebuildResult
    {
        public enum RebuildResultStatus
        {
            Success,
            Error,
            Canceled
        }

        public enum RebuildResultErrorCode
        {
            Unknown,
            AllSourcesFailed
        }

        /// <summary>
        /// The restriction lists are assigned by reference, so when they are not null both results
        /// share the same list objects.
        /// </summary>
        internal VaultPrintJobRebuildResult(VaultPrintJobAddPagesResult addPagesResult)
        {
            RestrictionPairs = addPagesResult.RestrictionPairs ?? new List<IRestrictionReasonPair>();
            ComplianceRestrictionPairs = addPagesResult.ComplianceRestrictionPairs ?? new List<IRestrictionReasonPair>();

            Exception = addPagesResult.Exception;

            // Error and Canceled map directly; Success, and any other value, becomes Success.
            switch (addPagesResult.Status)
            {
                case VaultPrintJobAddPagesResult.AddPagesResultStatus.Error:
                    Status = RebuildResultStatus.Error;
                    break;
                case VaultPrintJobAddPagesResult.AddPagesResultStatus.Canceled:
                    Status = RebuildResultStatus.Canceled;
                    break;
                default:
                    Status = RebuildResultStatus.Success;
                    break;
            }

            // Four add-pages codes fold into two, for example NoPlottableFilesExist becomes
            // AllSourcesFailed while NoRelatedPlotableFilesExist becomes Unknown.
            switch (addPagesResult.ErrorCode)
            {
                case VaultPrintJobAddPagesResult.AddPagesResultErrorCode.AllFilesFailed:
                case VaultPrintJobAddPagesResult.AddPagesResultErrorCode.NoPlottableFilesExist:
                    ErrorCode = RebuildResultErrorCode.AllSourcesFailed;
                    break;
                case VaultPrintJobAddPagesResult.AddPagesResultErrorCode.NoRelatedPlotableFilesExist:
                case VaultPrintJobAddPagesResult.AddPagesResultErrorCode.Unknown:
                    ErrorCode = RebuildResultErrorCode.Unknown;
                    break;
            }
        }

        /// <summary>
        /// Status and ErrorCode keep their enum defaults, Success and Unknown.
        /// </summary>
        public VaultPrintJobRebuildResult()
        {
            RestrictionPairs = new List<IRestrictionReasonPair>();
            ComplianceRestrictionPairs = new List<IRestrictionReasonPair>();
        }

        public RebuildResultStatus Status { get; set; }

        public RebuildResultErrorCode ErrorCode { get; set; }

        public Exception Exception { get; set; }

        public List<IRestrictionReasonPair> RestrictionPairs { get; set; }

        public List<IRestrictionReasonPair> ComplianceRestrictionPairs { get; set; }

        /// <summary>
        /// Not set by the conversion constructor, so it stays null until assigned.
        /// </summary>
        public VaultPrintJob PrintJob { get; set; }
    }
}
