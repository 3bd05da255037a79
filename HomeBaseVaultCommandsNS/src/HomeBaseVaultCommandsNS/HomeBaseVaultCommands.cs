/*
 * Exposes data from the active Vault connection to callers that pass and receive only bools, ints,
 * strings and untyped Array buffers. One shared cache, allIcons, is filled lazily by
 * GetVaultIconsCount or GetVaultStatusBulkData and cleared by ResetHaveVaultBulkData.
 * GetVaultStatusOfFiles refuses to run until that cache exists, so bulk data must be fetched
 * first. Property reads map a local path to the latest vault file through getFileIteration, then
 * fetch values for every file property definition in one batch. Errors are caught and reported as
 * false, 0 or -1 instead of being thrown, so callers size their arrays from the count methods
 * before filling them.
 */
using System;
using System.Collections.Generic;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Addin.Vault;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Autodesk.DataManagement.Addin.Framework;
using System.IO;
using System.Drawing.Imaging;
using Autodesk.DataManagement.Addin.Framework.Services;
using Autodesk.DataManagement.Addin.Framework.Currency;
using File = Autodesk.Connectivity.WebServices.File;
using Entry = Autodesk.DataManagement.Addin.Vault.Entry;
using PropertyDefinition = Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties.PropertyDefinition;

namespace HomeBaseVaultCommandsNS
{
    public static class HomeBaseVaultCommands
    {
        /// <summary>
        /// Null means the icon list has not been fetched since start-up or the last reset;
        /// HaveVaultBulkData tests only this field.
        /// </summary>
        private static IList<IFileIcon> allIcons = null;
        /// <summary>
        /// The same filter is used by the count, column and value queries, so the column count
        /// matches the number of keys and values returned.
        /// </summary>
        private static PropertyDefinitionFilter ePropDefinitionFilter =
            PropertyDefinitionFilter.IncludeNonDisplayed;

        // is the add-in  logged into the server?
        public static bool LoggedIntoVaultServer()
        {
            return (Entry.ActiveConnection.IsConnected);
        }

        // do we have the bulk data already?
        public static bool HaveVaultBulkData()
        {
            if (allIcons != null)
                return true;
            else
                return false;
        }

        public static void ResetHaveVaultBulkData()
        {
            allIcons = null;
        }
        /// <summary>
        /// Returns -1 when not connected, which keeps that case apart from a server that has zero
        /// icons; a successful call also fills the shared cache.
        /// </summary>
        public static int GetVaultIconsCount()
        {
            if (!LoggedIntoVaultServer())
                return -1;

            if (allIcons == null)
                allIcons = Entry.ActiveConnection.GetAllFileIcons();

            return allIcons.Count;
        }


        /// <summary>
        /// Gives the size callers need for the two arrays passed to GetVaultPropertyColumns; 0
        /// covers no connection, no definitions and a failed query alike.
        /// </summary>
        public static int GetVaultPropertyColumnCount()
        {
            if (!LoggedIntoVaultServer())
                return 0;

            Connection connection;
            connection = Entry.ActiveConnection.Connection;
            if (connection == null)
                return 0;


            PropertyDefinitionDictionary propDefs = null;
            try
            {
                propDefs = connection.PropertyManager.GetPropertyDefinitions(PropertyDefinition.EntityClassification.File,
                    null, ePropDefinitionFilter);
            }
            catch
            {
                return 0;
            }
            return propDefs.Count;
        }

	/// <summary>
	/// Fills both arrays in parallel at the same index; if an array is shorter than the definition
	/// count, SetValue throws, the catch returns 0 and any slots already written stay filled. The
	/// return is the array length, not the number written, so slots after a skipped null key keep
	/// their previous contents.
	/// </summary>
	public static int GetVaultPropertyColumns(Array propertyKeys, Array propertyNames)
        {
            if (!LoggedIntoVaultServer())
                return 0;

            Connection connection;
            connection = Entry.ActiveConnection.Connection;
            if (connection == null)
                return 0;


            PropertyDefinitionDictionary propDefs = null;
            try
            {
                propDefs = connection.PropertyManager.GetPropertyDefinitions(PropertyDefinition.EntityClassification.File,
                    null, ePropDefinitionFilter);
                if (propDefs.Count > 0)  {
                    int i = 0;
                    foreach (KeyValuePair<string, PropertyDefinition> kvp in propDefs)
                    {
                        string PropertyKey = kvp.Key;
                        if (PropertyKey == null)
                            continue;

                        // The display name stored here is whatever the definition's ToString
                        // yields.
                        var PropertyName = kvp.Value.ToString();
                        propertyKeys.SetValue(PropertyKey, i);
                        propertyNames.SetValue(PropertyName, i);
                        ++i;
                }
            }
            }
            catch
            {
                return 0;
            }
            return propertyKeys.Length;
        }


        /// <summary>
        /// Appends key/value pairs for the file at strFile into the caller's dictionary and returns
        /// true only when the count after the read is positive. A duplicate key makes
        /// Dictionary.Add throw inside the private overload, which then reports 0, so this returns
        /// false.
        /// </summary>
        public static bool GetPropertyValues(string strFile, ref Dictionary<string,string> TFilePropValues)
        {
            if (strFile == null)
                return false;

            if (!LoggedIntoVaultServer())
                return false;

            Connection connection;
            connection = Entry.ActiveConnection.Connection;
            if (connection == null)
                return false;

            int PropValuesCount = 0;
            try
            {
                // Null when the path does not resolve to a vault file whose name matches the local
                // file name; no values are read then.
                FileIteration fileIteration = getFileIteration(connection, strFile);
                if (fileIteration != null)
                {
                    PropertyDefinitionDictionary propDefs = connection.PropertyManager.GetPropertyDefinitions(
                    PropertyDefinition.EntityClassification.File, null, ePropDefinitionFilter);
                    if (propDefs.Count > 0)
                    {
                        IEntity fileEntity = fileIteration;
                        PropValuesCount = GetPropertyValues(connection, fileEntity, propDefs, ref TFilePropValues);
                    }
                }
            }
            catch
            {
                return false;
            }
            if (PropValuesCount <= 0)
                return false;
            return true;

        }

        /// <summary>
        /// For each cached icon, writes its sort order, the path of a PNG copy of its image and its
        /// description at the same index. For example, three icons produce VaultIcon0.png to
        /// VaultIcon2.png in the temp folder, and these are overwritten on every call. Arrays must
        /// hold at least GetVaultIconsCount entries or SetValue throws and the method returns
        /// false.
        /// </summary>
        public static bool GetVaultStatusBulkData(Array sortOrderArray, Array iconsArray, Array descriptionsArray)
        {
            if (!LoggedIntoVaultServer())
                return false;

            if (allIcons == null)
                allIcons = Entry.ActiveConnection.GetAllFileIcons();

            try
            {
                int i = 0;
                foreach (IFileIcon fileIcon in allIcons)
                {
                    sortOrderArray.SetValue(fileIcon.SortOrder.ToString(), i);

                    // save icon as file
                    string fn = Path.GetTempPath() + "VaultIcon" + i.ToString() + ".png";
                    // The icon is converted to a bitmap so it can be saved to disk in PNG format.
                    fileIcon.Icon.ToBitmap().Save(fn, ImageFormat.Png);
                    iconsArray.SetValue(fn, i);
                    descriptionsArray.SetValue(fileIcon.Description, i);
                    ++i;
                }
            }
            catch
            {
                return false;
            }

            // A successful run over an empty icon list still reports false.
            if (allIcons.Count > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// The status-icon option is switched on before any check, so it stays on even when this
        /// returns false.
        /// </summary>
        public static bool GetVaultStatusOfFiles(Array pathsArray, Array sortOrderArray, Array tooltipsArray)
        {
            Entry.Options.DisplayStatusIcon = true;
            if (!LoggedIntoVaultServer())
                return false;

            if (!HaveVaultBulkData())
                return false;

            return GetVaultStatus(ref pathsArray, ref sortOrderArray, ref tooltipsArray);
        }

        private static string ConvertLocalPathToVaultPath(Connection connection, string strLocalFileName)
        {
            return Entry.ActiveConnection.ComputeVaultPath(strLocalFileName);
        }

        /// <summary>
        /// Resolves a local path to the latest vault file and accepts it only if the tail of the
        /// local path equals the vault file name, ignoring case. Example: local "C:\Work\Part1.ipt"
        /// and vault name "Part1.ipt" compare the last 9 characters, which match.
        /// </summary>
        private static FileIteration getFileIteration(Connection connection, string strLocalFileName)
        {
            FileIteration fileIteration  = null;

            string strVaultFile = ConvertLocalPathToVaultPath(connection, strLocalFileName);
            if (strVaultFile == null)
                return fileIteration;

            String[] vaultPath = new String[1] { strVaultFile };
            // Only one path is sent, so only the first returned element is examined.
            File[] vaultItems = connection.WebServiceManager.DocumentService.FindLatestFilesByPaths(vaultPath);
            if (vaultItems == null)
                return fileIteration;

            File vaultFile = vaultItems[0];
            if (vaultFile == null)
                return fileIteration;

            if (vaultFile.Name == null)
                return fileIteration;

            // If the vault name is longer than the local path, Substring throws
            // ArgumentOutOfRangeException, which the public GetPropertyValues catches and reports
            // as false.
            string localFile = strLocalFileName.Substring(strLocalFileName.Length - vaultFile.Name.Length);
            if (localFile == null)
                return fileIteration;

            if (localFile.Equals(vaultFile.Name, StringComparison.InvariantCultureIgnoreCase))
            {
                fileIteration = new FileIteration(connection, vaultFile);
            }
            return fileIteration;
        }

        /// <summary>
        /// Reads the values for every definition in propDefs for one entity and appends them under
        /// the definition keys; any exception yields 0.
        /// </summary>
        private static int GetPropertyValues(Connection connection, IEntity fileEntity, PropertyDefinitionDictionary propDefs,
   ref Dictionary<string, string> TPropValues)
        {
            if (!LoggedIntoVaultServer())
                return 0;

            try
            {
                List<IEntity> entityList = new List<IEntity>();
                entityList.Add(fileEntity);


                // One batch request fetches the values for all definitions instead of one call per
                // property.
                PropertyValues propVals = connection.PropertyManager.GetPropertyValues(entityList, propDefs.Values, null);

                foreach (KeyValuePair<string, PropertyDefinition> kvp in propDefs)
                {
                    var propVal = propVals.GetValue(fileEntity, kvp.Value);
                    // A property with no value is stored as an empty string, so every definition
                    // key gets an entry.
                    if (null == propVal) propVal = "";
                    TPropValues.Add(kvp.Key, propVal.ToString());
                }
            }
            catch
            {
                return 0;
            }

            // The count includes any entries the caller's dictionary already held, not only those
            // added here.
            return (TPropValues.Count);
        }

        /// <summary>
        /// Builds one file object per path, asks for all statuses in a single call and writes each
        /// returned icon's sort order and tooltip in the order the list comes back. The cast of
        /// each element to string runs before the try, so a non-string element throws to the
        /// caller.
        /// </summary>
        private static bool GetVaultStatus(ref Array pathsArray, ref Array sortOrderArray, ref Array tooltipsArray)
        {
            bool retVal = true;
            Connection connection = Entry.ActiveConnection.Connection;

            List<IFile> files = new List<IFile>();
            foreach (string strPath in pathsArray)
            {
                files.Add(new Autodesk.DataManagement.Addin.Framework.Services.File(strPath));
            }
            try
            {
                IList<IFileStatus> _fileStatuses = Entry.ActiveConnection.GetFileStatus(files, true, null);
                int idx = 0;
                foreach (var fileStatus in _fileStatuses)
                {
                    IFileIcon fileIcon = fileStatus.GetIcon(null);

                    sortOrderArray.SetValue(fileIcon.SortOrder.ToString(), idx);
                    // The post-increment advances idx only after both values for this file are
                    // written, so they share one index.
                    tooltipsArray.SetValue(fileIcon.Tooltip, idx++);
                }
            }
            catch
            {
                // Slots written before the failure keep their values; only the return flags the
                // error.
                retVal = false;
            }
            return retVal;
        }
    }         
}
