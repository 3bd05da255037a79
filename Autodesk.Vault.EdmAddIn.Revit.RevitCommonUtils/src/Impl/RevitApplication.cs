/*
 * Answers questions about a local Revit installation and classifies file paths by their extension
 * or name pattern. GetInstallPath scans the Revit products reported as installed for the requested
 * year and falls back to an engine-location lookup; IsInstalled is just a non-empty test on that
 * path. The extension checks read extensions through the injected IFileSystem, and the backup test
 * builds on IsRevitFile. The IFC helpers pair a linked .rvt with its source IFC file and its
 * shared-parameters text file by trimming or appending suffixes.
 */
using System.IO;
using Autodesk.RevitAddIns;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Connectivity.Common.Engines;
using System.Collections.Generic;
using System.Linq;
using System;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl
{
	[ActiveClass(typeof(IRevitApplication))]
	public class RevitApplication : IRevitApplication
	{
		#region - Revit Application definition & calls -
		/// <summary>
		/// Supplies file names and extensions to the extension-based checks below; IsIFCLink and
		/// IsIFCSharedParametersFile read the raw path string instead.
		/// </summary>
		private IFileSystem _fileSystem = null;

		public RevitApplication(IFileSystem fileSystem)
		{
			_fileSystem = fileSystem;
		}
		
		/// <summary>
		/// Also true when no product matches but the engine-location fallback in GetInstallPath
		/// returns a non-empty path.
		/// </summary>
		public bool IsInstalled(int revitVersion)
		{
			return !string.IsNullOrEmpty(GetInstallPath(revitVersion));
		}
		
		/// <summary>
		/// Get the install path of Revit
		/// </summary>
		/// <param name="revitVersion">version number, such as 2011</param>
		/// <returns>the install path of Revit</returns>
		public string GetInstallPath(int revitVersion)
		{
			// Stays empty unless a product matches, and an empty value triggers the fallback at
			// the end.
			string installPath = string.Empty;
			List<RevitProduct> products = RevitProductUtility.GetAllInstalledRevitProducts();
			if (products != null)
			{
				RevitProduct currentProduct = null;
				// Every product is visited with no early exit, so if two entries report the same
				// year the last one wins. Years outside 2011–2024 match no case and leave
				// currentProduct null.
				foreach (RevitProduct product in products)
				{
					switch (product.Version)
					{
						case RevitVersion.Revit2011:
							if (revitVersion == 2011)
							{
								currentProduct = product;
							}
							break;
                        case RevitVersion.Revit2012:
    						if (revitVersion == 2012)
            			    {
            				    currentProduct = product;
            			    }
                            break;
                        case RevitVersion.Revit2013:
    						if (revitVersion == 2013)
            			    {
            				    currentProduct = product;
            			    }
						    break;
                        case RevitVersion.Revit2014:
    						if (revitVersion == 2014)
            			    {
            				    currentProduct = product;
            			    }
						    break;
                        case RevitVersion.Revit2015:
    						if (revitVersion == 2015)
            			    {
            				    currentProduct = product;
            			    }
						    break;
                        case RevitVersion.Revit2016:
    						if (revitVersion == 2016)
            			    {
            				    currentProduct = product;
            			    }
						    break;
                        case RevitVersion.Revit2017:
    						if (revitVersion == 2017)
            			    {
            				    currentProduct = product;
            			    }
						    break;
                        case RevitVersion.Revit2018:
    						if (revitVersion == 2018)
            			    {
            				    currentProduct = product;
            			    }
						    break;
                        case RevitVersion.Revit2019:
    						if (revitVersion == 2019)
            			    {
            				    currentProduct = product;
            			    }
						    break;
                        case RevitVersion.Revit2020:
    						if (revitVersion == 2020)
            			    {
            				    currentProduct = product;
            			    }
						    break;
                        case RevitVersion.Revit2021:
    						if (revitVersion == 2021)
            			    {
            				    currentProduct = product;
            			    }
						    break;
                        case RevitVersion.Revit2022:
    						if (revitVersion == 2022)
            			    {
            				    currentProduct = product;
            			    }
						    break;
                        case RevitVersion.Revit2023:
    						if (revitVersion == 2023)
            			    {
            				    currentProduct = product;
            			    }
						    break;
                        case RevitVersion.Revit2024:
    						if (revitVersion == 2024)
            			    {
            				    currentProduct = product;
            			    }
						    break;
						default:
							break;
					}
				}
				if (currentProduct != null)
				{
					// Before 2014 the path gets a Program subfolder, e.g. location C:\R2013 gives
					// C:\R2013\Program. From 2014 on the location itself is used with trailing
					// separators removed, so C:\R2015\ becomes C:\R2015.
					if (revitVersion < 2014)
					{
						installPath = Path.Combine(currentProduct.InstallLocation, "Program");
					}
					else
					{
                        installPath = currentProduct.InstallLocation.TrimEnd(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
					}
				}
			}
			// Also reached when the product list is null or no year matched.
			if (string.IsNullOrEmpty(installPath))
			{
				installPath = EngineUtility.RetrieveEngineLocation(EngineType.Revit);
			}
			return installPath;
		}
		
		/// <summary>
		/// Case-insensitive; only .rfa, .rte and .rvt count, so .rft and .adsk pass IsRevitFile but
		/// not this test. An empty or null extension gives false.
		/// </summary>
		public bool IsExportableRevitFile(string localFilePath)
		{
            string ext = _fileSystem.GetFileExtension(localFilePath);
            if (String.IsNullOrEmpty(ext)) return false;

            ext = ext.ToLower();

            if (ext == ".rfa" || ext == ".rte" || ext == ".rvt")
            {
                return true;
            }
            return false;
		}

        /// <summary>
        /// String.Compare with ignoreCase true, so ".RFA" matches; a null extension compares
        /// unequal and gives false.
        /// </summary>
        public bool IsRFAFile(string localFilePath)
        {
            string ext = _fileSystem.GetFileExtension(localFilePath);
            return (String.Compare(ext, ".rfa", true) == 0) ? true : false;
        }

        public bool IsRVTFile(string localFilePath)
        {
            string ext = _fileSystem.GetFileExtension(localFilePath);
            return (String.Compare(ext, ".rvt", true) == 0) ? true : false;
        }
		
		public bool IsRevitFile(string localFilePath)
		{
            string ext = _fileSystem.GetFileExtension(localFilePath);
            if (String.IsNullOrEmpty(ext)) return false;

            string extLowercase = ext.ToLower();
            if (extLowercase == ".rfa" ||
                extLowercase == ".rte" ||
                extLowercase == ".rft" ||
                extLowercase == ".adsk" ||
                extLowercase == ".rvt")
            {
                return true;
            }
            return false;
		}

	/// <summary>
	/// Two backup styles are accepted. Both need a Revit extension and a file name that splits on
	/// '.' into exactly three parts.
	/// </summary>
	public bool IsRevitBackupFile(string localFilePath)
	{
		if (!IsRevitFile(localFilePath))
		{
			return false;
		}

		string[] items = _fileSystem.GetFileName(localFilePath).Split('.');
		if (items == null || items.Count() != 3)
		{
			return false;
		}

	
		int number;
		// Numbered style: the middle part must be exactly four digits, e.g. Model.0003.rvt. For a
		// rooted path C:\p\Model.0003.rvt, removing "0003" plus the following dot gives
		// C:\p\Model.rvt, and the file counts as a backup only if that main file exists. A
		// non-rooted path skips the existence check and counts at once.
		if (int.TryParse(items[1], out number)
			&& number >= 0 && number <= 9999 && items[1].Length == 4)
		{
			string filename = String.Empty;
			if (Path.IsPathRooted(localFilePath))
			{
				filename = localFilePath.Remove(localFilePath.LastIndexOf(items[1]), items[1].Length +1 );
			}
			if(String.IsNullOrEmpty(filename) || File.Exists (filename))
			{
				return true;
			}
		}

		// for new backup file style
		// Using "." as seperator, not support the backup file which have more than 1 "." in their filename, for example, Revit.backup.0548.rvt
		char[] charItems = items[1].ToCharArray();
		// Also reached when the numbered test failed, including a four-digit middle part whose
		// main file is missing. A middle part with exactly two hyphens, e.g. Model.a-b-c.rvt, is
		// accepted.
		int count = 0;
		foreach(char item in charItems)
		{
			if (item == '-')
			{
				count++;
			}
		}
		if(count == 2 )
		{
			return true;
		}

		return false;
	}

        public bool IsIFCLink(string localFilePath)
        {
            if (IsRVTFile(localFilePath))
            {
                // It is a *.ifc/*.ifcxml/*.ifczip file link if the file name contains "*.ifc", "*.ifcxml" or "*.ifczip"
                string filePath = localFilePath.ToLower();
                if(filePath.Contains(".ifc") || filePath.Contains(".ifcxml") || filePath.Contains(".ifczip"))
                {
                    return true;
                }
            }
            return false;
        }
	
		public bool IsDWFLink(string localFilePath)
		{
            string ext = _fileSystem.GetFileExtension(localFilePath);
            if (String.Compare(ext, ".dwf", true) == 0 ||
                String.Compare(ext, ".dwfx", true) == 0)
            {
                return true;
            }
            return false;
		}

        public bool IsIFCSharedParametersFile(string localFilePath)
        {
            // A case-insensitive substring test on the full path, e.g.
            // site.ifc.sharedparameters.txt, which is the name GetIFCSpFilePathFromLink produces.
            string filePath = localFilePath.ToLower();
            if (filePath.Contains(".ifc.sharedparameters.txt") || filePath.Contains(".ifcxml.sharedparameters.txt") || filePath.Contains(".ifczip.sharedparameters.txt"))
            {
                return true;
            }
            return false;
        }
	
        public string GetIFCFilePathFromLink(string linkFilePath)
        {
            // Drops the last four characters, the ".rvt" of a link, so site.ifc.rvt gives
            // site.ifc; a path shorter than four characters throws.
            return linkFilePath.Substring(0, linkFilePath.Length-4);
        }

        public string GetIFCSpFilePathFromLink(string linkFilePath)
        {
            // For example, site.ifc.rvt yields site.ifc.sharedparameters.txt.
            return GetIFCFilePathFromLink(linkFilePath) + ".sharedparameters.txt";
        }

        public bool IsIFCFile(string filePath)
        {
            // Case-insensitive match on .ifc, .ifcxml or .ifczip only.
            string ext = _fileSystem.GetFileExtension(filePath);
            if (string.Compare(ext, ".ifc", true) == 0 ||
                string.Compare(ext, ".ifcxml", true) == 0 ||
                string.Compare(ext, ".ifczip", true) == 0)
            {
                return true;
            }
            return false;
        }
		#endregion
	}
}
