/*
 * Queries Vault for the parent and child file associations of file versions and offers helpers
 * over the resulting dependency lists. GetDependencies turns VaultDependencyOptions into
 * association types and recursion flags and builds a latest or a revision request. It runs that
 * request synchronously through the shared request executor and reads its Result; the single-file
 * and filtered overloads sit on top of it. A date-biased variant returns entity relationships
 * instead. The remaining helpers build a Vault path for a dependency, add the .txt companion of a
 * family file to a list, and test list containment by iteration id.
 */
using System;
using System.IO;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Proxies.Document;
using Connectivity.Request.Document.Request.File;
using Connectivity.Request.Vault;
using ConnDoc = Connectivity.Services.Document;
using Connectivity.Request.Document.Request.Folder;
using System.Collections.Generic;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl
{
	[ActiveClass(typeof(IVaultDependency))]
	public class VaultDependency : IVaultDependency
	{
		/// <summary>
		/// Used only by AddRFAConfigDependency, for name and extension parsing and Vault lookups.
		/// </summary>
		private IFileSystem _fileSystem = null;
		private IVaultPath _vaultPath = null;
		private const string RFAEXT = ".rfa";

		public VaultDependency(IFileSystem fileSystem, IVaultPath vaultPath)
		{
			this._fileSystem = fileSystem;
			this._vaultPath = vaultPath;
		}
		/// <summary>
		/// Wraps the one version in a list and returns the first per-file list, or an empty list
		/// when that entry is null.
		/// </summary>
		public List<ConnDoc.FileVersion.Dependency> GetDependency(ConnDoc.FileVersion fileVersion, VaultDependencyOptions options)
		{
            List<ConnDoc.FileVersion> fileVersions = new List<ConnDoc.FileVersion>();
            fileVersions.Add(fileVersion);
            List<List<ConnDoc.FileVersion.Dependency>> dependencies = this.GetDependencies(fileVersions, options);
            return dependencies[0] ?? new List<ConnDoc.FileVersion.Dependency>();
		}
		
		/// <summary>
		/// Get the dependencies of the specified files
		/// </summary>
        public List<List<ConnDoc.FileVersion.Dependency>> GetDependencies(List<ConnDoc.FileVersion> fileVersions, VaultDependencyOptions options)
		{
			VaultRequest<List<List<ConnDoc.FileVersion.Dependency>>> request = null;
            ConnDoc.FileAssociationTypeEnum parentOption = ConnDoc.FileAssociationTypeEnum.None;
			// ParentAndChild or ParentOnly enables every parent association type; any other
			// relation leaves parents at None.
			if (options.DependencyRelation == ConnDoc.FileVersion.DependencyRelationEnum.ParentAndChild
                || options.DependencyRelation == ConnDoc.FileVersion.DependencyRelationEnum.ParentOnly)
			{
                parentOption = ConnDoc.FileAssociationTypeEnum.All;
			}
			// Recursion is requested only on sides that are enabled, so ChildOnly with Recurse
			// true still sends processParent false.
			bool processParent = options.Recurse;
			if (parentOption == ConnDoc.FileAssociationTypeEnum.None)
			{
				processParent = false;
			}
            
            ConnDoc.FileAssociationTypeEnum childOption = ConnDoc.FileAssociationTypeEnum.None;
			if (options.DependencyRelation == ConnDoc.FileVersion.DependencyRelationEnum.ParentAndChild
                || options.DependencyRelation == ConnDoc.FileVersion.DependencyRelationEnum.ChildOnly)
			{
                childOption = ConnDoc.FileAssociationTypeEnum.All;
			}
			bool processChild = options.Recurse;
			if (childOption == ConnDoc.FileAssociationTypeEnum.None)
			{
				processChild = false;
			}
			// GetLatest selects the request that resolves latest versions; otherwise the revision
			// request is built with the same arguments. The hidden flag is true only when
			// FileAttributes equals Hidden exactly.
			if (options.GetLatest)
			{
                request = new GetLatestFileDependencyAssociations(ConnectionManager.Instance.Connection, fileVersions, parentOption, processParent, childOption, processChild, false, (options.FileAttributes == ConnDoc.File.Attributes.Hidden ? true : false), options.ReleasedBiased);
			} else {
                request = new GetRevisionFileDependencyAssociations(ConnectionManager.Instance.Connection, fileVersions, parentOption, processParent, childOption, processChild, false, (options.FileAttributes == ConnDoc.File.Attributes.Hidden ? true : false), options.ReleasedBiased);
			}
			// Execute must run before Result is read, because the result list is taken directly
			// from the request object.
			RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
			return request.Result;
		}

        /// <summary>
        /// Get a filtered set of dependencies, as specified by a filter function
        /// </summary>
        public List<ConnDoc.FileVersion.Dependency> GetDependency(ConnDoc.FileVersion fileVersion, VaultDependencyOptions options, Func<ConnDoc.FileVersion.Dependency, bool> filter)
        {
            // Keeps the order returned by GetDependency and only the entries for which filter
            // returns true.
            List<ConnDoc.FileVersion.Dependency> filteredDependencies = new List<ConnDoc.FileVersion.Dependency>();
            var dependencies = this.GetDependency(fileVersion, options);
            foreach (ConnDoc.FileVersion.Dependency dependency in dependencies)
            {
                if (filter(dependency))
                {
                    filteredDependencies.Add(dependency);
                }
            }
            return filteredDependencies;
        }
		
		
		/// <summary>
		/// Uses the same relation mapping as GetDependencies, except that with includeAttchment
		/// false each enabled side asks only for AttachedTo associations instead of All. Returns
		/// null when the request yields nothing, otherwise the relationships of the one requested
		/// version.
		/// </summary>
		public List<ConnDoc.EntityRelationship> GetDependencyByDateBiased(ConnDoc.FileVersion fileVersion, VaultDependencyOptions options, bool includeAttchment)
		{
            bool getFilteredInfo = true;
			
            ConnDoc.FileAssociationTypeEnum parentOption = ConnDoc.FileAssociationTypeEnum.None;
			if (options.DependencyRelation == ConnDoc.FileVersion.DependencyRelationEnum.ParentAndChild
                || options.DependencyRelation == ConnDoc.FileVersion.DependencyRelationEnum.ParentOnly)
			{
				if(includeAttchment)
 				{
                    parentOption = ConnDoc.FileAssociationTypeEnum.All;
 				}
 				else
                    parentOption = ConnDoc.FileAssociationTypeEnum.AttachedTo;
 			}
			bool processParent = options.Recurse;
			if (parentOption == ConnDoc.FileAssociationTypeEnum.None)
			{
				processParent = false;
			}

            ConnDoc.FileAssociationTypeEnum childOption = ConnDoc.FileAssociationTypeEnum.None;
			if (options.DependencyRelation == ConnDoc.FileVersion.DependencyRelationEnum.ParentAndChild
                || options.DependencyRelation == ConnDoc.FileVersion.DependencyRelationEnum.ChildOnly)
			{
				if(includeAttchment)
 				{
                    childOption = ConnDoc.FileAssociationTypeEnum.All;
 				}
 				else
                    childOption = ConnDoc.FileAssociationTypeEnum.AttachedTo;
			}
			bool processChild = options.Recurse;
			if (childOption == ConnDoc.FileAssociationTypeEnum.None)
			{
				processChild = false;
			}
			
			GetDateBiasedRevisionFileRelationships request = new GetDateBiasedRevisionFileRelationships(ConnectionManager.Instance.Connection, new List<ConnDoc.FileVersion>{fileVersion}, parentOption, processParent, childOption, options.Recurse, processChild, (options.FileAttributes == ConnDoc.File.Attributes.Hidden ? true : false), getFilteredInfo, options.ReleasedBiased);
			
			RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
			
			if (request.Result == null || request.Result.Count == 0)
			{
				return null;
			}
			return request.Result[0];
		}
         /// <summary>
        /// Get dependency file vault path
        /// </summary>        
        public string GetDependencyFileVaultPath(ConnDoc.FileVersion.Dependency dependency)
        {
            // Uses only the first parent folder and joins with '/', e.g. folder $/Designs and
            // child Door.rfa give $/Designs/Door.rfa.
            string filePath = dependency.Child.File.ParentFolders[0].FullName;
            char separator = Path.AltDirectorySeparatorChar; 
            return filePath + separator + dependency.Child.Name;
        }

        /// <summary>
        /// Only for .rfa files: looks up the same-named .txt file in the given Vault folder and
        /// appends it as a child dependency with no parent, tagged "Revit". Returns true only when
        /// an entry was added, and the passed list is changed in place.
        /// </summary>
        public bool AddRFAConfigDependency(List<ConnDoc.FileVersion.Dependency> targetDependencies, ConnDoc.Folder vaultFolder, string localFilePath)
        {
            bool bUpdated = false;
            if(String.Compare(_fileSystem.GetFileExtension(localFilePath), RFAEXT, true) != 0) return bUpdated;

            string fileName = _fileSystem.GetFileName(localFilePath);            
            // Replaces the text after the last dot, e.g. Door.rfa becomes Door.txt.
            fileName = string.Format("{0}.txt", fileName.Substring(0, fileName.LastIndexOf(".")));
            string vaultFilePath = _vaultPath.GetVaultPath(vaultFolder.FullName, fileName);
            ConnDoc.File file = _vaultPath.GetVaultFileByVaultPath(vaultFilePath);
            if(file != null && file.FileVersion != null)
            {
                bool bAdded = false;
                // Skips the add when an entry already has the .txt file version's Id as its child,
                // so repeat calls add it only once.
                foreach(var de in targetDependencies)
                {
                    if(de.Child.Id == file.FileVersion.Id)
                    {
                        bAdded = true;
                        break;
                    }
                }

                if(!bAdded)
                {
                    ConnDoc.FileVersion.Dependency dependency = new ConnDoc.FileVersion.Dependency(null, file.FileVersion, false, "Revit", null, false, string.Empty);
                    targetDependencies.Add(dependency);
                    bUpdated = true;
                }
            }
            return bUpdated;
        }

        /// <summary>
        /// True when every child iteration id in subDependencySet also appears among
        /// dependencySet's children. A null or empty subset is always contained; a non-empty subset
        /// against a null or empty set is not. The scan stops at the first missing id.
        /// </summary>
        public bool IsContained(List<ConnDoc.FileVersion.Dependency> dependencySet, List<ConnDoc.FileVersion.Dependency> subDependencySet)
        {
            if(subDependencySet == null || subDependencySet.Count == 0)
                return true;

            if(dependencySet == null || dependencySet.Count == 0)
                return false;

            bool contained = true;
            foreach(var d in subDependencySet)
            {
                bool exist = false;
                foreach(var dd in dependencySet)
                {
                    if(d.Child.EntityIterationId == dd.Child.EntityIterationId)
                    {
                        exist = true;
                        break;
                    }
                }
                contained &= exist;
                if(!contained)
                    break;
            }
            return contained;
        }
    }
}
