/*
 * Passes three parallel lists (vault paths, checksums and create dates) to one document-service
 * call after selecting the connection, and keeps the list of files it returns. The lists are read
 * position by position, so entry i of each describes the same file and they should share length
 * and order.
 */
using System;
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Request.File
{
    /// <summary> The files at the vault paths whose versions have the checksums and create dates, in order. </summary>
    public class FindFilesByDatesPathsAndChecksums : RequestBase
    {
        private readonly Connection m_connection;
        /// <summary>
        /// Index-aligned with m_checksums and m_dates.
        /// </summary>
        private readonly List<string> m_paths;
        private readonly List<int> m_checksums;
        private readonly List<DateTime> m_dates;

        public FindFilesByDatesPathsAndChecksums(Connection connection, List<string> paths, List<int> checksums, List<DateTime> createDates)
        {
            m_connection = connection;
            m_paths = paths;
            m_checksums = checksums;
            m_dates = createDates;
        }

        public List<global::Connectivity.Services.Document.File> Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            ProxyContext.Use(m_connection);
            // The lists go to the service as given, without being copied or checked.
            Result = DocServices.Instance.FindFilesByCreateDatesPathsAndChecksums(m_paths, m_checksums, m_dates);
        }
    }
}
