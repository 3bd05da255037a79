/*
 * Works out which file versions a batch plot must process by asking the document services for
 * dependencies and path associations, and by routing each file type to its own print handler.
 * GetReferencedFiles groups the input by handler type, creates one handler per type and merges
 * their results. GetReferencedRevisionsFromServer, also used by DefaultRelatedFileVersionHandler,
 * takes deduplicated path associations from GetPathAssociationsByRevision, optionally adds special
 * files and then applies a filter such as RemoveManualAddedFiles. GetAssociatedDwfFiles pairs
 * design files with their DWF viewables, and CheckVisualizationUpToDate compares a viewable's
 * modification time with its references' check-in times.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

using Connectivity.Application.VaultBase;
using Connectivity.Common.BatchPlot;

namespace Connectivity.Explorer.BatchPlot 
{
	public static class FileVersionUtil
	{
		/// <summary>
		/// Initialized once, when the class is first used, so BatchPlotApp.Instance must already
		/// exist by then; it supplies the handlers for non-DWF files in
		/// DivideToGroupsByHandlerTypes.
		/// </summary>
		private static IPrintHandlerMgr m_printHandlerMgr = BatchPlotApp.Instance.PrintHandlerManager;

		public static Dictionary<Services.Document.FileVersion, List<Services.Document.FileVersion>>
			GetReferencedFiles(List<Services.Document.FileVersion> files, bool useRelatedDwf, PlotableObjectSettings setting)
		{
			Dictionary<Services.Document.FileVersion, List<Services.Document.FileVersion>> allReferencedFiles = new Dictionary<Services.Document.FileVersion, List<Services.Document.FileVersion>>();
			if (files.Count == 0)
			{
				// Empty input yields null rather than an empty dictionary.
				return null;
			}
			Dictionary<Type, List<Services.Document.FileVersion>> fileGroups;
			DivideToGroupsByHandlerTypes(files, out fileGroups);
			foreach (Type type in fileGroups.Keys)
			{
				List<Services.Document.FileVersion> selFileVersions = fileGroups[type];
				// A fresh handler is created per type with Activator.CreateInstance, so every
				// handler type needs a public parameterless constructor; the probe instances from
				// the grouping step have already been disposed.
				IPrintHandler handler = (IPrintHandler)Activator.CreateInstance(type);
				Dictionary<Services.Document.FileVersion, List<Services.Document.FileVersion>> referenceFiles = handler.GetReferencedFiles(selFileVersions, useRelatedDwf, setting);
				foreach (Services.Document.FileVersion file in referenceFiles.Keys)
				{
					// When two handlers return the same key, the first handler's list is kept and
					// later ones are ignored.
					if (!allReferencedFiles.ContainsKey(file))
					{
						allReferencedFiles[file] = referenceFiles[file];
					}
				}
				UIUtil.DisposePrinterHandler(handler);
			}
			return allReferencedFiles;
		}

		public  static List<List<Services.Document.FileVersion.Path>> GetPathAssociationsByRevision(List<Services.Document.FileVersion> files, Services.Document.FileAssociationTypeEnum parentAssocType, Services.Document.FileAssociationTypeEnum childAssocType, Boolean recurse, PlotableObjectSettings setting)
		{
			List<List<Services.Document.FileVersion.Path>> returnValue = new List<List<Services.Document.FileVersion.Path>>();
			if (setting.Latest)
			{
				// In latest mode the relation is Dependency only when parentAssocType is All and
				// Related otherwise; childAssocType is not used on this branch.
				Services.Document.FileVersion.DependencyRelationEnum relationEnum = (parentAssocType == Services.Document.FileAssociationTypeEnum.All) ?
					Services.Document.FileVersion.DependencyRelationEnum.Dependency :
					Services.Document.FileVersion.DependencyRelationEnum.Related;
				returnValue = Services.Document.DocServices.Instance.GetPathAssociations(ConnectionManager.Instance.Connection, files.ToArray(), relationEnum, recurse, true, Services.Document.File.Attributes.None, false/*includeLibraryFiles*/);
			}
			else
			{
				// The non-latest branch resolves revisions through a server request that honors
				// ReleasedBiased and applies recurse in both the parent and child directions.
				Request.Document.Request.File.GetRevisionAssociatedFilePaths request = new Request.Document.Request.File.GetRevisionAssociatedFilePaths(ConnectionManager.Instance.Connection, files, parentAssocType, recurse, childAssocType, recurse, false, false, setting.ReleasedBiased);
				Common.RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
				returnValue = request.Result;
			}

			// After getting the full hierarchy of the files, expect some duplicates exist within the returned list. 
			// They have the same MasterId but different revision, we only keep the latest revision.
			returnValue = RemoveFilesWithDuplicateMasterIdsChooseHigherVersion(returnValue);
			return returnValue; 
		}

		public delegate Dictionary<Services.Document.FileVersion, List<Services.Document.FileVersion>> AddSpecialFilesHandler(List<Services.Document.FileVersion> files);
		public delegate void FilterFilesHandler(List<Services.Document.FileVersion> files, ref Dictionary<Services.Document.FileVersion, List<Services.Document.FileVersion>> allDepFiles);
		public static Dictionary<Services.Document.FileVersion, List<Services.Document.FileVersion>>
				GetReferencedRevisionsFromServer(List<Services.Document.FileVersion> files, PlotableObjectSettings setting, AddSpecialFilesHandler AddSpecialFiles, FilterFilesHandler FilterFiles)
		{
			Dictionary<Services.Document.FileVersion, List<Services.Document.FileVersion>> allDepFiles = new Dictionary<Services.Document.FileVersion, List<Services.Document.FileVersion>>();
			List<List<Services.Document.FileVersion.Path>> pPaths = GetPathAssociationsByRevision(files, Services.Document.FileAssociationTypeEnum.All, Services.Document.FileAssociationTypeEnum.Reference, true, setting);
			int idx = 0;
			foreach (List<Services.Document.FileVersion.Path> pPath in pPaths)
			{
				// pPaths is matched to files by position, so this relies on one path list per
				// input file, in input order; a file repeated in the input keeps the list from its
				// first occurrence.
				if (!allDepFiles.ContainsKey(files[idx]))
				{
					List<Services.Document.FileVersion> allReferenceFiles = new List<Services.Document.FileVersion>();
					foreach (Services.Document.FileVersion.Path p in pPath)
					{
						allReferenceFiles.Add(p.FileVersion); 
					}
					allDepFiles[files[idx]] = allReferenceFiles;
				}
				idx++;
			}

			//Addd Special files
			if (AddSpecialFiles != null)
			{
				Dictionary<Services.Document.FileVersion, List<Services.Document.FileVersion>> specialFiles = new Dictionary<Services.Document.FileVersion, List<Services.Document.FileVersion>>();
				specialFiles = AddSpecialFiles(files);
				foreach (Services.Document.FileVersion file in specialFiles.Keys)
				{
					// Each key returned by AddSpecialFiles must already be in allDepFiles, because
					// reading a missing key through the indexer throws; the special files are
					// appended to the existing list in place.
					allDepFiles[file].AddRange(specialFiles[file]);
				}
			}

			//Filter files Using FilterFiles delegate.
			if (FilterFiles != null)
			{
				// The filter receives the dictionary by ref and works on the lists built above, so
				// it runs last, after the special files are merged.
				FilterFiles(files, ref allDepFiles);
			}
			return allDepFiles;
		}

		public static Dictionary<Services.Document.FileVersion, Services.Document.FileVersion> GetAssociatedDwfFiles(List<Services.Document.FileVersion> files, ref List<Services.Document.FileVersion> noDwfFiles)
		{
			List<List<Services.Document.FileVersion.Dependency>> referenceFileLists = Services.Document.DocServices.Instance.GetDependencyAssociations(ConnectionManager.Instance.Connection, files.ToArray(), Services.Document.FileVersion.DependencyRelationEnum.Dependency, false, false, Services.Document.File.Attributes.LibraryFile, false/*includeLibraryFiles*/);
			Dictionary<long, Services.Document.FileVersion> dwfFileParentIds = new Dictionary<long, Services.Document.FileVersion>();
			foreach (List<Services.Document.FileVersion.Dependency> deps in referenceFileLists)
			{
				foreach (Services.Document.FileVersion.Dependency dep in deps)
				{
					// A child counts as the file's DWF when it is classed as a design
					// visualization and its name without the last extension equals the parent's
					// full name, ignoring case: for A.dwg, the child A.dwg.dwf matches while A.dwf
					// does not. Only the first match in each dependency list is taken.
					if (dep.Child.FileClass == Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification.DesignVisualization
						&& string.Compare(Path.GetFileNameWithoutExtension(dep.Child.Name), dep.Parent.Name, true) == 0)
					{
						// Keyed by the parent's Id, so the input files below are matched by Id
						// rather than by object reference.
						dwfFileParentIds[dep.Parent.Id] = dep.Child;
						break;
					}
				}
			}
			Dictionary<Services.Document.FileVersion, Services.Document.FileVersion> dwfFiles = new Dictionary<Services.Document.FileVersion, Services.Document.FileVersion>();
			foreach (Services.Document.FileVersion file in files)
			{
				if (dwfFileParentIds.ContainsKey(file.Id))
				{
					dwfFiles[file] = dwfFileParentIds[file.Id];
				}
				else
				{
					// noDwfFiles is only appended to, never cleared, so anything already in the
					// caller's list stays there.
					noDwfFiles.Add(file);
				}
			}
			return dwfFiles;
		}

		// When files were manually added through ShowWhereUsed view, we need to make sure they are in 
		// the found references for parent files. If not, remove them.
		public static void RemoveManualAddedFiles(List<Services.Document.FileVersion> files, ref Dictionary<Services.Document.FileVersion, List<Services.Document.FileVersion>> allDepFiles)
		{
			List<List<Services.Document.FileVersion.Dependency>> refLists = Services.Document.DocServices.Instance.GetDependencyAssociations(ConnectionManager.Instance.Connection, files.ToArray(), Services.Document.FileVersion.DependencyRelationEnum.Dependency, true, false, Services.Document.File.Attributes.LibraryFile, false);
			foreach (List<Services.Document.FileVersion.Dependency> deps in refLists)
			{
				foreach (Services.Document.FileVersion.Dependency dep in deps)
				{
					// A dependency flagged IsManulAdd is dropped from its parent's list only when
					// that child is actually present there; its descendants are then removed as
					// well.
					if (dep.IsManulAdd
						&& allDepFiles.ContainsKey(dep.Parent)
						&& allDepFiles[dep.Parent].Contains(dep.Child)
						)
					{
						allDepFiles[dep.Parent].Remove(dep.Child);
						// Descendants are looked up only among the dependencies in the same deps
						// list, that is, those returned for the same input file.
						RemoveChildFiles(allDepFiles[dep.Parent], dep.Child, deps);
					}
				}
			}
		}

		private static void RemoveChildFiles(List<Services.Document.FileVersion> allFiles, Services.Document.FileVersion parent, List<Services.Document.FileVersion.Dependency> childDepList) 
		{
			foreach (Services.Document.FileVersion.Dependency dep in childDepList)
			{
				// Children are found through their parent's VersionId. Recursion happens only
				// after a removal, and each removal shrinks allFiles, so the walk ends even if the
				// dependencies form a cycle; Remove deletes only the first matching entry.
				if (dep.Parent.VersionId == parent.VersionId && allFiles.Contains(dep.Child))
				{
					allFiles.Remove(dep.Child);
					RemoveChildFiles(allFiles, dep.Child, childDepList);
				}
			}
		}

		// Merge files that have the same master ID (different revisions), choose highest level revision to process.
		private static List<List<Services.Document.FileVersion.Path>> RemoveFilesWithDuplicateMasterIdsChooseHigherVersion(List<List<Services.Document.FileVersion.Path>> mainParentsPathsList)
		{
			List<List<Services.Document.FileVersion.Path>> removedDupFilesList = new List<List<Services.Document.FileVersion.Path>>();
			foreach (List<Services.Document.FileVersion.Path> mainParentPath in mainParentsPathsList)
			{
				Dictionary<long, Services.Document.FileVersion.Path> childPaths = new Dictionary<long, Services.Document.FileVersion.Path>();
				foreach (Services.Document.FileVersion.Path perPath in mainParentPath)
				{
					// Paths are grouped by EntityMasterId: versions 3 and 5 of one master leave
					// only version 5, and on equal version numbers the first path seen is kept.
					long key = perPath.FileVersion.EntityMasterId;
					if (!childPaths.ContainsKey(key))
					{
						childPaths.Add(key, perPath);
					}
					else
					{
						Services.Document.FileVersion.Path pathInList = childPaths[key];
						if (perPath.FileVersion.VersionNumber > pathInList.FileVersion.VersionNumber)
						{
							childPaths[key] = perPath;
						}

					}
				}
				// Each input list produces one output list at the same index, which keeps the
				// positional match with files in GetReferencedRevisionsFromServer intact.
				removedDupFilesList.Add(childPaths.Values.ToList());
			}
			return removedDupFilesList;
		}

		private static void DivideToGroupsByHandlerTypes(List<Services.Document.FileVersion> sourceFiles, out Dictionary<Type, List<Services.Document.FileVersion>> fileGroups)
		{
			fileGroups = new Dictionary<Type, List<Services.Document.FileVersion>>();
			foreach (Services.Document.FileVersion workingFile in sourceFiles)
			{
				IPrintHandler printer = null;
				if (workingFile.FileClass == Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification.DesignVisualization)
				{
					// Design visualization files get their handler from the extension handler
					// manager under the document.batchplot command; the first element of the
					// returned array is used, and a result that is not an IPrintHandler becomes
					// null.
					printer = ((object[])Explorer.Framework.ExplorerApp.Instance.ExtHandlerManager.GetCommandHandler("document.batchplot",workingFile.Name, workingFile.FileClass.ToString()))[0] as IPrintHandler;
				}
				else
				{
					printer = m_printHandlerMgr.CreateInstance(workingFile.Name);
				}

                // A file with no handler is left out of every group, so it is absent from the
                // result of GetReferencedFiles.
                if (printer!=null)
                {
                    Type t = printer.GetType();
                    if (!fileGroups.ContainsKey(t))
                    {
                        List<Services.Document.FileVersion> fileList = new List<Services.Document.FileVersion>();
                        fileList.Add(workingFile);
                        fileGroups[t] = fileList;
                    }
                    else
                    {
                        fileGroups[t].Add(workingFile);
                    }
                    // This handler is used only to learn its type and is disposed at once;
                    // GetReferencedFiles creates a new one for each group.
                    UIUtil.DisposePrinterHandler(printer);
                }
			}
        }

        /// <summary>
        /// Returns true only when the attachment status is up to date, and no
        /// uncloaked reference in the released-biased revision was checked in after the viewable
        /// copy was last modified.
        /// </summary>
        public static bool CheckVisualizationUpToDate(Services.Document.FileVersion fv, Services.Document.FileVersion vizFv)
        {
            if (fv.FileAttachmentStatus != Services.Document.DesignVisualizationAttachmentStatus.AttachmentsUpToDate)
            {
                return false;
            }

            Explorer.DocumentPS.ViewModel.RevisionRelationshipGatherer gatherer = new Explorer.DocumentPS.ViewModel.RevisionRelationshipGatherer(new List<Services.Document.FileVersion> { fv });
            // References are gathered from the released-biased revision rather than the latest
            // one.
            gatherer.GetLatest = false;
            gatherer.ReleasedBiased = true;
            Explorer.Document.ViewModel.RelationshipConfiguration config = new Explorer.Document.ViewModel.RelationshipConfiguration(Explorer.Document.ViewModel.RelationshipOptions.References);
            gatherer.GatherRelationships(config);
            DateTime lastModifiedDate = vizFv.LastModDate;
            List<Explorer.Document.EnhancedHierarchyItem> itemList = Explorer.Document.GathererHelper.GetAllEnhanceHirarchyItemsFromGatherer(gatherer);
            Boolean isVisualizationOutOfDate = false;
            // The loop does not stop at the first hit. Any uncloaked reference checked in strictly
            // after vizFv.LastModDate makes the result false; for example, a reference checked in
            // at 10:05 against a viewable modified at 10:00.
            foreach (Explorer.Document.EnhancedHierarchyItem item in itemList)
            {
                if (!item.File.Cloaked && item.FileVersion.CheckInDate > lastModifiedDate)
                {
                    isVisualizationOutOfDate = true;
                }
            }
            if (isVisualizationOutOfDate)
            {
                return false;
            }
            return true;
        }
    }
}
