/*
 * Result of a download: the requested file's record, its dependency records and an optional
 * project file, disposed when done.
 */
using System;
using System.Collections.Generic;
using Connectivity.Request.Document.Currency;

namespace Connectivity.Explorer.JobHandler.ExtractBOM.Vault
{
    public interface IDownloadResult : IDisposable
    {
        FileOperationRecord Master { get; }
        IEnumerable<FileOperationRecord> Depencencies { get;  }
        FileOperationRecord Project { get; }
    }
}
