/*
 * Adapts the connection-first calls to the class's own association, folder and property overloads,
 * which do the work. Most methods pass their other arguments through unchanged. Two methods choose
 * a path themselves: GetPathAssociations with the Related relation queries the proxy directly, and
 * GetRevisionFileDependencyAssociations2 chooses between version and revision resolution. Results
 * come back as one inner list for each reply entry.
 */
namespace Connectivity.Services.Document
{
    using System;
    using System.Collections.Generic;
    using Connectivity.Proxies.Document;
    using Connectivity.Services.Foundation;
    using Sv = Connectivity.Proxies.Document.DocumentServiceProxy;
    using Connection = Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection;

    /// <summary>
    /// The association, folder and property calls in the form later callers use: the signed-in
    /// connection comes first. These services already work on the signed-in session, so the
    /// connection only names it.
    /// </summary>
    public sealed partial class Files
    {
        public List<List<FileVersion.Path>> GetPathAssociations(Connection connection, FileVersion[] fileVersions, FileVersion.DependencyRelationEnum relations, bool recurse, bool getLatest, File.Attributes fileAttribs, bool releasedBiased)
        {
            // Any relation other than Related goes to the overload without a connection, so only
            // Related is handled in this method.
            if (relations != FileVersion.DependencyRelationEnum.Related)
                return GetPathAssociations(fileVersions, relations, recurse, getLatest, fileAttribs, releasedBiased);

            // Related documents only: neither parents nor children, the related links included.
            m_proxyInfo.BeginCall.Invoke(null, new EventArgs());
            // An empty request returns an empty list without calling the service, but BeginCall
            // has already been raised by then.
            if (fileVersions.Length <= 0)
                return new List<List<FileVersion.Path>>(0);
            // The Hidden flag is the only attribute read here, and it becomes the include-hidden
            // argument of the query.
            bool hidden = (fileAttribs & File.Attributes.Hidden) != 0;
            long[] ids = new long[fileVersions.Length];
            // With getLatest the master ids are sent, so the server resolves each one to its
            // latest version. Otherwise the version ids are sent. For example, version 12 of
            // master 5 sends 5 when getLatest is true and 12 when it is false.
            for (int i = 0; i < fileVersions.Length; i++)
                ids[i] = getLatest ? fileVersions[i].MasterId : fileVersions[i].Id;
            // Both association types are None, so no parent or child links are followed. The true
            // argument includes related documents. releasedBiased reaches only the latest-version
            // call.
            Sv.FilePathArray[] reply = getLatest
                ? DocumentServiceMethods.GetLatestAssociatedFilePathsByMasterIds(m_proxyInfo.SecurityContext, ids, Sv.FileAssociationTypeEnum.None, recurse, Sv.FileAssociationTypeEnum.None, recurse, true, hidden, releasedBiased)
                : DocumentServiceMethods.GetAssociatedFilePathsByIds(m_proxyInfo.SecurityContext, ids, Sv.FileAssociationTypeEnum.None, recurse, Sv.FileAssociationTypeEnum.None, recurse, true, hidden);
            // Capacity is the request count, but the list gets one entry per reply array, so a
            // null reply yields an empty list.
            List<List<FileVersion.Path>> result = new List<List<FileVersion.Path>>(fileVersions.Length);
            if (reply != null)
            {
                foreach (Sv.FilePathArray paths in reply)
                {
                    List<FileVersion.Path> list = new List<FileVersion.Path>();
                    result.Add(list);
                    // A reply entry with no paths still adds an empty inner list, which keeps
                    // result entry i matched to reply entry i.
                    if (paths.FilePaths != null)
                        foreach (Sv.FilePath path in paths.FilePaths)
                            list.Add(new FileVersion.Path(new FileVersion(path.File), path.Path));
                }
            }
            return result;
        }

        public List<List<FileVersion.Dependency>> GetDependencyAssociations(Connection connection, FileVersion[] fileVersions, FileVersion.DependencyRelationEnum relations, bool recurse, bool getLatest, File.Attributes fileAttribs, bool releasedBiased)
        {
            return GetDependencyAssociations(fileVersions, relations, recurse, getLatest, fileAttribs, releasedBiased);
        }

        /// <summary>
        /// This method and the two below pass the ids and the parent and child association flags
        /// through unchanged.
        /// </summary>
        public List<List<FileVersion.Dependency>> GetLatestFileDependencyAssociations(Connection connection, long[] fileMasterIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse, FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool releasedBiased)
        {
            return GetLatestFileDependencyAssociations(fileMasterIds, parentAssociationType, parentRecurse, childAssociationType, childRecurse, includeRelatedDocuments, includeHidden, releasedBiased);
        }

        public List<List<FileVersion.Path>> GetLatestAssociatedFilePaths(Connection connection, long[] fileMasterIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse, FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool releasedBiased)
        {
            return GetLatestAssociatedFilePaths(fileMasterIds, parentAssociationType, parentRecurse, childAssociationType, childRecurse, includeRelatedDocuments, includeHidden, releasedBiased);
        }

        public List<List<FileVersion.Dependency>> GetRevisionFileDependencyAssociations(Connection connection, long[] fileIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse, FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool releasedBiased)
        {
            return GetRevisionFileDependencyAssociations(fileIds, parentAssociationType, parentRecurse, childAssociationType, childRecurse, includeRelatedDocuments, includeHidden, releasedBiased);
        }

        /// <summary>
        /// As GetRevisionFileDependencyAssociations; with versionDependencies the versions' own
        /// links are given, not those resolved to the revision (for a version that is not the tip
        /// of its revision).
        /// </summary>
        public List<List<FileVersion.Dependency>> GetRevisionFileDependencyAssociations2(Connection connection, long[] fileIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse, FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool versionDependencies, bool releasedBiased)
        {
            // The per-version query takes no releasedBiased argument, so that flag affects only
            // the revision query.
            if (versionDependencies)
                return GetFileVersionDependencyAssociations(fileIds, parentAssociationType, parentRecurse, childAssociationType, childRecurse, includeRelatedDocuments, includeHidden);
            return GetRevisionFileDependencyAssociations(fileIds, parentAssociationType, parentRecurse, childAssociationType, childRecurse, includeRelatedDocuments, includeHidden, releasedBiased);
        }

        public List<List<Folder>> GetParentFoldersByMasterIds(Connection connection, long[] fileMasterIds)
        {
            return GetParentFoldersByMasterIds(fileMasterIds);
        }

        public List<PropertyItem> GetProperties(Connection connection, long[] fileVersionIds, long[] propertyIds)
        {
            List<PropertyItem> items = new List<PropertyItem>();
            // The overload returns plain objects. Each one is cast to PropertyItem, so an element
            // of any other type throws InvalidCastException.
            foreach (object item in GetProperties(fileVersionIds, propertyIds))
                items.Add((PropertyItem)item);
            return items;
        }
    }
}
