using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Connectivity.Common;
using Connectivity.Common.Vault.Interfaces;
using Connectivity.Request.Common.Currency;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Internal.ExtensionHandlers;
using Connectivity.Request.Document.Request.File;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document.ViewModel
{
    /// <summary>
    /// The update-revision-block job's model: the file versions whose drawings get the vault's
    /// revision table, the restrictions met (the file's and those its handler reports) and the
    /// versions that were updated.
    /// </summary>
    public partial class UpdateRevisionBlock
    {
        public UpdateRevisionBlock(List<FileVersion> fileVersions, bool interactive)
        {
            FileVersions = fileVersions;
            Interactive = interactive;
            Restrictions = new List<RestrictionReasonPair>();
            InnerRestrictions = new List<RestrictionReasonPair>();
            UpdatedFileversions = new List<FileVersion>();
        }

        public List<FileVersion> FileVersions { get; private set; }

        /// <summary> Whether a user runs the update (the explorer command) rather than the job processor. </summary>
        public bool Interactive { get; private set; }

        public IMultiSiteSyncProvider MultiSiteSyncProvider { get; set; }

        /// <summary> Files that could not be updated, and why. </summary>
        public List<RestrictionReasonPair> Restrictions { get; private set; }

        /// <summary> What the handlers reported while updating. </summary>
        public List<RestrictionReasonPair> InnerRestrictions { get; private set; }

        public List<FileVersion> UpdatedFileversions { get; private set; }
    }

    /// <summary>
    /// Runs the update of a <see cref="UpdateRevisionBlock"/>: each file is checked out to a
    /// working folder and goes to the revision-block handler of its extension, which is handed the
    /// file's revisions as the table's rows; an updated file is checked in, any other checkout undone.
    /// </summary>
    public class UpdateRevisionBlockBG
    {
        private readonly UpdateRevisionBlock m_viewModel;

        public UpdateRevisionBlockBG(UpdateRevisionBlock viewModel)
        {
            m_viewModel = viewModel;
        }

        public void RefreshRevisionBlock()
        {
            RequestContext context = new RequestContext();
            ExtenionHandlerUtil handlers = new ExtenionHandlerUtil(context);
            foreach (FileVersion fileVersion in m_viewModel.FileVersions)
            {
                Guid id = Guid.NewGuid();
                IUpdateRevisionBlockExtensionHandler handler =
                    handlers.CreateHandler<IUpdateRevisionBlockExtensionHandler>(Path.GetExtension(fileVersion.Name), id);
                if (handler == null || !handler.CanUpdateRevisionBlock(context))
                {
                    m_viewModel.Restrictions.Add(new RestrictionReasonPair(fileVersion.Name, "The revision block of this file type cannot be updated."));
                    continue;
                }
                DirectoryInfo folder = FileSystemRequest.GetTemporaryDirectory(id.ToString());
                string localPath = Path.Combine(folder.FullName, fileVersion.Name);
                Connectivity.Services.Document.File checkedOut = null;
                try
                {
                    checkedOut = RequestWrapper.CheckoutLatestFileVersionRequestWrapper(fileVersion.File, fileVersion.File.ParentFolders[0],
                        Environment.MachineName, folder.FullName, string.Empty, folder.FullName, m_viewModel.MultiSiteSyncProvider);
                    if (handler.UpdateRevisionBlock(context, new RevisionHistoryParameterProvider(checkedOut.FileVersion)))
                    {
                        m_viewModel.UpdatedFileversions.Add(RequestWrapper.CheckinFileVersionWithDependenciesRequestWrapper(checkedOut,
                            m_viewModel.CheckInComment ?? string.Empty, false, localPath, null));
                        checkedOut = null;
                    }
                }
                catch (Exception ex)
                {
                    m_viewModel.InnerRestrictions.Add(new RestrictionReasonPair(fileVersion.Name, ex.Message));
                }
                finally
                {
                    if (checkedOut != null)
                        RequestWrapper.UndoCheckoutRequestWrapper(checkedOut, null);
                    handlers.RemoveHandler(id);
                    FileSystemRequest.DeleteLocalDirectory(folder);
                }
            }
        }
    }

    /// <summary>
    /// The rows of a file's revision table: one per revision of the file (its last version), the
    /// drawing's columns filled by name from the revision's label, date, user and comment.
    /// </summary>
    public class RevisionHistoryParameterProvider : IUpdateRTParameterProvider
    {
        public RevisionHistoryParameterProvider(FileVersion fileVersion)
        {
            FileVersion = fileVersion;
        }

        public FileVersion FileVersion { get; private set; }

        public UpdateRTParameter GetData(List<string> columnHeaders, List<Tuple<Dictionary<string, string>, bool>> rows)
        {
            List<FileVersion> versions = new GetFileVersionsRun(FileVersion).Versions;
            List<FileVersion> revisions = versions.Where(v => v.RevisionInfo != null)
                .GroupBy(v => v.RevisionInfo.RevisionLabel ?? string.Empty)
                .Select(g => g.OrderBy(v => v.VersionNumber).Last())
                .OrderBy(v => v.VersionNumber).ToList();
            UpdateRTParameter parameter = new UpdateRTParameter();
            foreach (string header in columnHeaders)
            {
                if (Value(revisions.FirstOrDefault(), header) != null)
                    parameter.MappedColumnHeaders.Add(header);
            }
            parameter.Identifiers.AddRange(parameter.MappedColumnHeaders.Where(h => Kind(h) == "rev"));
            foreach (FileVersion revision in revisions)
                parameter.Data.Add(parameter.MappedColumnHeaders.Select(h => Value(revision, h)).ToList());

            bool upToDate = rows != null && rows.Count == parameter.Data.Count
                && rows.Select((r, i) => parameter.MappedColumnHeaders.Select((h, j) => r.Item1.ContainsKey(h) && r.Item1[h] == parameter.Data[i][j]).All(x => x)).All(x => x);
            return upToDate ? null : parameter;
        }

        private static string Kind(string header)
        {
            string h = (header ?? string.Empty).ToLowerInvariant();
            if (h.StartsWith("rev"))
                return "rev";
            if (h.Contains("date"))
                return "date";
            if (h.Contains("desc") || h.Contains("comment"))
                return "comment";
            if (h == "by" || h.Contains("user") || h.Contains("author"))
                return "user";
            return null;
        }

        private static string Value(FileVersion revision, string header)
        {
            if (revision == null)
                return null;
            switch (Kind(header))
            {
                case "rev": return revision.RevisionInfo.RevisionLabel;
                case "date": return revision.CheckInDate.ToShortDateString();
                case "comment": return revision.Comment;
                case "user": return revision.CreateUserName;
                default: return null;
            }
        }

        /// <summary> Reads every version of the file. </summary>
        private class GetFileVersionsRun
        {
            public GetFileVersionsRun(FileVersion fileVersion)
            {
                GetFileVersions request = new GetFileVersions(VaultUtils.Connection, fileVersion.File, false);
                request.Execute(new RequestContext());
                Versions = request.Result;
            }

            public List<FileVersion> Versions { get; private set; }
        }
    }
}
