namespace Connectivity.Request.ExtensionHandler.Revit.Internal
{
    #region using direcives

    using System.Collections.Generic;
    using Microsoft.Win32;
    using System.IO;

    #endregion

    /// <summary>
    /// The class parses Windows registries to find out all Revit products
    /// and versions installed on the machine.
    /// </summary>
	public class InstalledProductResolver
	{
        /// <summary>
        /// This method read windows registries and return the installed Revit products
        /// </summary>
        /// <returns>Dictionary of "Revit version"/"List of installed release versions seperated by year" pairs</returns>
		public static Dictionary<int, List<RevitProductInstall>> GetInstalledRevitProducts()
		{
			//sample resgitry key: HKEY_LOCAL_MACHINE\SOFTWARE\Autodesk\Revit\2013\Revit-49
			//An extra level was insterted under 2013 hive, sample
			//root:hive:level0Key::level1Key::leaf
			//HKEY_LOCAL_MACHINE\SOFTWARE\Autodesk\Revit\2013\B\Revit-49

			var products = new Dictionary<int, List<RevitProductInstall>>();

			// OpenSubKey returns null when the key is absent, so a machine without this hive
			// yields an empty dictionary.
			var installedProductsRootKey =
				Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Autodesk\Revit");

			if (installedProductsRootKey != null)
			{
				var subkeyNames = installedProductsRootKey.GetSubKeyNames();

				foreach (var subkeyName in subkeyNames)
				{
					var year = 0;
					// Only numeric year subkeys such as "2013" are read. Any other subkey name is
					// skipped.
					if (int.TryParse(subkeyName, out year))
					{
						var productList = GetInstalledRevitProducts(
							installedProductsRootKey.OpenSubKey(subkeyName), year);

                        // Years with no product that has a valid executable are left out, so every
                        // key in the result maps to a non-empty list.
                        if (productList != null && productList.Count > 0)
                        {
                            products.Add(year, productList);
                        }
                    }
				}
			}

            return products;
		}

        /// <summary>
        /// This method parses windows registries at the year level and read installed Revit products information
        /// </summary>
        /// <param name="releaseYearKey">Release year windows registry key</param>
        /// <param name="year">Release year</param>
        /// <returns>List of installed release versions seperated by year</returns>
		private static List<RevitProductInstall> GetInstalledRevitProducts(
			RegistryKey releaseYearKey, int year)
		{
			var products = new List<RevitProductInstall>();

			// Each subkey under a year is a candidate install. Entries are kept in registry
			// enumeration order, and callers take element zero as that year's product.
			foreach (var revId in releaseYearKey.GetSubKeyNames())
			{
				var level0Key = releaseYearKey.OpenSubKey(revId);
				foreach (var leafId in level0Key.GetSubKeyNames())
				{
				var subKey = level0Key.OpenSubKey(leafId);

                // The value must be a string. Other registry value kinds, and a missing value,
                // skip the entry.
                object insloc = subKey.GetValue("InstallationLocation");
                if (insloc != null
                        && insloc is string)
                {
                    string exePath = System.IO.Path.Combine(insloc.ToString(), "Revit.exe");
                    // A registry entry whose Revit.exe no longer exists on disk is ignored, so
                    // stale entries from uninstalled products are dropped.
                    if (System.IO.File.Exists(exePath))
                    {
                        // A missing or non-string ProductName or Version is stored as an empty
                        // string, never null.
                        string productName = string.Empty;
                        object pname = subKey.GetValue("ProductName");
                        if (pname != null
                            && pname is string)
                        {
                            productName = pname.ToString();
                        }

                        string version = string.Empty;
                        object ver = subKey.GetValue("Version");
                        if (ver != null 
                            && ver is string)
                        {
                            version = ver.ToString();
                        }

                        products.Add(new RevitProductInstall
                        {
                            ExePath = exePath
                            ,
                            ProductName = productName
                            ,
                            Version = version
                            ,
                            Year = year
                        });
                    }
                }
				}
			}

			return products;
		}
	}
}
