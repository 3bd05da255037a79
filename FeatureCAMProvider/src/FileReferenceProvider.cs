/*
 * Reports and checks the single toolpath reference a source file can have: a file with the same
 * name and folder but the .fmp extension. GetReferences looks for that sibling file and, when it
 * exists, returns it as a TOOLPATH reference. UpdateReferences takes such a reference back and
 * gives it a state by comparing its path with the source file. Both methods catch every exception
 * and return it inside their result object instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils;
using JALVIREX.SDK.Common;

namespace FeatureCAMProvider
{
	public class FileReferenceProvider : FileReferenceServiceBase
	{
		public override bool SupportsReferenceUpdates
		{
			get { return true; }
		}

		public override GetReferencesResult GetReferences(SourceFile file, ProviderPropertyManagerInstance propertyManagerInstance)
		{
			try
			{
				List<FileReference> references = new List<FileReference>();
				List<ProviderPropertyResult> propertyResults = new List<ProviderPropertyResult>();

				string fileName = Path.GetFileName(file.FileName);
				string dirPath = Path.GetDirectoryName(file.FileName);
				// The file's own name is the search pattern, so the array holds the source file
				// when it exists on disk. If it doesn't, FirstOrDefault gives null,
				// ChangeExtension keeps it null and File.Exists returns false, so the list stays
				// empty.
				string[] fileNames = Directory.GetFiles(dirPath, fileName, SearchOption.TopDirectoryOnly);
				string filePath = fileNames.FirstOrDefault();
				// For example, C:\parts\bracket.fcl gives C:\parts\bracket.fmp.
				string fmpfilepath = Path.ChangeExtension(filePath, ".fmp");

				if (File.Exists(fmpfilepath))
				{
					FileReference fileReference = new FileReference("TOOLPATH", fmpfilepath, fmpfilepath, UpdateSupport.True, null);
					references.Add(fileReference);
				}

				return new GetReferencesResult(references.ToArray(), propertyResults.ToArray(), null, false);
			}
			catch (Exception ex)
			{
				return new GetReferencesResult(new FileReference[0], new ProviderPropertyResult[0], ex, false);
			}
		}

		public override UpdateReferencesResult UpdateReferences(SourceFile file, FileReferenceIn[] references, ProviderPropertyManagerInstance propertyManagerInstance)
		{
			try
			{
				if (!File.Exists(file.FileName))
				{
					throw new FileNotFoundException();
				}

				List<UpdatedFileReference> updatedReferences = new List<UpdatedFileReference>();
				List<ProviderPropertyResult> propertyResults = new List<ProviderPropertyResult>();

				// Only a call with exactly one reference produces an entry; zero or several
				// references give an empty updated list.
				if (references.Count() == 1)
				{
					String RefId = references.ElementAt(0).RefId;
					String pathName = references.ElementAt(0).Path;
					FileReference nInReferenceFile = new FileReference(RefId, pathName, pathName, UpdateSupport.True, null);
					FileState fstat = FileState.NoUpdateNeeded;
					if (RefId == "TOOLPATH")
					{
						//Validating the toolpath file against the source file's folder and name
						String refFileLoc = Path.GetDirectoryName(pathName);
						String mcamFileLoc = Path.GetDirectoryName(file.FileName);
						String refFileExtn = Path.GetExtension(pathName);
						String mcamFileExtn = Path.GetExtension(file.FileName);
						String refFileName = Path.GetFileNameWithoutExtension(pathName);
						String mcamFilename = Path.GetFileNameWithoutExtension(file.FileName);
						// String == compares ordinally and case-sensitively, so a path ending in
						// .FMP, or one that differs only in letter case, leaves the state at
						// NoUpdateNeeded. Any RefId other than TOOLPATH also keeps NoUpdateNeeded.
						if (refFileName == mcamFilename && refFileLoc == mcamFileLoc &&
						    refFileExtn == ".fmp" && File.Exists(pathName))
						{
							fstat = FileState.Failed;
						}
                    }
					UpdatedFileReference filereference = new UpdatedFileReference(nInReferenceFile, fstat, "update reference", null);
					updatedReferences.Add(filereference);
				}

				return new UpdateReferencesResult(updatedReferences.ToArray(), propertyResults.ToArray(), null);
			}
			catch (Exception ex)
			{
				return new UpdateReferencesResult(new UpdatedFileReference[0], new ProviderPropertyResult[0], ex);
			}
		}
	}
}
