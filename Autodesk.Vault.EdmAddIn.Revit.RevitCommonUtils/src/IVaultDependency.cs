using System;
using System.Collections.Generic;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;
using Connectivity.Services.Document;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils
{
    /// <summary>
    /// This interface provides methods to handle vault file dependency.
    /// </summary>
    public interface IVaultDependency
    {
        /// <summary>
        /// Get a FileVersion's dependency
        /// </summary>
        /// <param name="fileVersion">The FileVersion to get the dependency</param>
        /// <param name="options">Vault dependency options</param>
        /// <returns>The dependancy</returns>
        List<FileVersion.Dependency> GetDependency(FileVersion fileVersion, VaultDependencyOptions options);

        /// <summary>
        /// Get the list of file dependencies for the passed-in list of files.
        /// </summary>
        /// <param name="fileVersions">The FileVersions to get the dependency</param>
        /// <param name="options">Vault dependency options</param>
        /// <returns>The list of dependancy</returns>
        List<List<FileVersion.Dependency>> GetDependencies(List<FileVersion> fileVersions, VaultDependencyOptions options);

        /// <summary>
        /// Get a FileVersion's dependency with a filter function.
        /// </summary>
        /// <param name="fileVersion">The FileVersion to get the dependency</param>
        /// <param name="options">Vault dependency options</param>
        /// <param name="filter">The filter function</param>
        /// <returns>The dependancy</returns>
        List<FileVersion.Dependency> GetDependency(FileVersion fileVersion, VaultDependencyOptions options, Func<FileVersion.Dependency, bool> filter);

        /// <summary>
        /// Get the list of file child entity relationship for the passed-in file.
        /// </summary>
        /// <param name="fileVersion">The FileVersion to get the entity relationship</param>
        /// <param name="options">Vault dependency options</param>
        /// <param name="includeAttchment">flag indicating if attachment should be returned or not</param>
        /// <returns>list of child dependancy</returns>
        List<EntityRelationship> GetDependencyByDateBiased(FileVersion fileVersion, VaultDependencyOptions options, bool includeAttchment);

        /// <summary>
        /// Get the vault path of the file dependency
        /// </summary>
        /// <param name="dependency">The file dependency</param>
        /// <returns>The file vault path</returns>
        string GetDependencyFileVaultPath(FileVersion.Dependency dependency);

        /// <summary>
        /// Add RFAConfig dependency if .rfaccfg file is found in the vault folder where .rfa file resides
        /// </summary>
        /// <param name="targetDependencies">The dependency list to which .rfaccfg dependency to be added</param>
        /// <param name="vaultFolder">The vault folder where .rfa file resides</param>
        /// <param name="localFilePath">The .rfa file local path</param>
        /// <returns>True if .rfaccfg dependency is found and added; otherwise, false</returns>
        bool AddRFAConfigDependency(List<FileVersion.Dependency> targetDependencies, global::Connectivity.Services.Document.Folder vaultFolder, string localFilePath);

        /// <summary>
        /// Check if subDependencySet is part of dependencySet
        /// the check is based on FileId and Files.Element, exclusive the children.
        /// </summary>
        /// <param name="dependencySet">dependencies</param>
        /// <param name="subDependencySet">sub dependencies</param>
        /// <returns>contained or not</returns>
        bool IsContained(List<FileVersion.Dependency> dependencySet, List<FileVersion.Dependency> subDependencySet);
    }
}
