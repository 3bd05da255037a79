/*
 * Reads and rewrites the drawing references stored in sheet set files, whose bytes are an XML
 * document passed through a byte-wise transform. GetReferenceFiles and UpdateReferenceFiles both
 * Decode the file into a GUID-named XML file in the temp folder and load it with XmlResolver
 * turned off. They then walk the AcSmSheet elements directly under AcSmSheetSet and under each
 * AcSmSubset. Reading groups layout reference IDs by target path and joins them with
 * REFID_SEPERATOR. Updating splits such keys, rewrites FileName and Relative_FileName for every
 * matching ID, and Encodes the saved XML back over the original file, so a key returned by
 * GetReferenceFiles can be passed back unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace JALVIREX.Addins.FileServices.AutoCAD.SheetSet
{
    /// <summary>
    /// DST encoder class
    /// </summary>
    public static class DSTEncoder
    {

        private const string PROPNAME_FILENAME = "FileName";
        private const string PROPNAME_RELATIVEFILENAME = "Relative_FileName";

        /// <summary>
        /// Element and attribute names matched in the decoded XML. Lookups through the element
        /// indexer and SelectNodes compare names case-sensitively.
        /// </summary>
        private const string ELEMENT_ACSMSHEETSET = "AcSmSheetSet";
        private const string ELEMENT_ACSMSUBSET = "AcSmSubset";
        private const string ELEMENT_ACSMSHEET = "AcSmSheet";
        private const string ELEMENT_ACSMACDBLAYOUTREFERENCE = "AcSmAcDbLayoutReference";
        private const string ELEMENT_ACSMPROP = "AcSmProp";
        private const string ATTRIBUTE_PROPNAME = "propname";
        private const string ATTRIBUTE_ID = "ID";

        /// <summary>
        /// Case-insensitive ordinal comparison, used for reference IDs and path roots, so c:\ and
        /// C:\ count as the same root.
        /// </summary>
        private static bool AreStringsEqual(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Gets the reference paths for an Xmlelement
        /// </summary>
        /// <param name="sheets">Sheet collection to collect reference files.</param>
        /// <returns>path of the references that needed to be updated.</returns>
        private static Dictionary<String, String> GetReferencePaths(XmlNodeList sheets)
        {
            /// This function parses the passed in the xmlElement and returns the value of the propName passed in.
            Func<XmlElement, string, string> getProp = (x, propName) =>
            {
                // SelectNodes with a bare name returns only direct AcSmProp children. The first
                // whose propname matches exactly, case included, wins, and no match gives an empty
                // string.
                foreach (XmlElement acsmProp in x.SelectNodes(ELEMENT_ACSMPROP))
                {
                    if (acsmProp.GetAttribute(ATTRIBUTE_PROPNAME).Equals(propName, StringComparison.Ordinal))
                    {
                        return acsmProp.InnerText;
                    }
                }
                return string.Empty;
            };

            /// This function parses the XmlNodeList sheets to get the reference filepaths and store it in key value pair.
            Dictionary<string, string> result = new Dictionary<string, string>();
            foreach (XmlElement sheet in sheets)
            {
                // The indexer gives the first child with this name, or null when the sheet has no
                // layout reference, in which case the sheet adds nothing.
                XmlElement reference = sheet[ELEMENT_ACSMACDBLAYOUTREFERENCE];
                if (reference != null)
                {
                    string id = reference.GetAttribute(ATTRIBUTE_ID);
                    string fileName = getProp(reference, PROPNAME_FILENAME);
                    // FileName is used only when it is non-empty and exists on disk; otherwise the
                    // stored Relative_FileName is taken, and a sheet with neither adds nothing.
                    // File.Exists on a relative value checks against the process's current
                    // directory.
                    if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
                    {
                        // Dictionary.Add throws if two sheets in the same list carry the same ID.
                        result.Add(id, fileName);
                    }
                    else
                    {
                        string relFileName = getProp(reference, PROPNAME_RELATIVEFILENAME);
                        if (!string.IsNullOrEmpty(relFileName))
                        {
                            result.Add(id, relFileName);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// This function returns the RelativePath for a given fullPath.
        /// </summary>
        /// <param name="baseDir">GetDirectory name of file of  dst</param>
        /// <param name="fullPath">reference file full path</param>
        /// <returns>Returns relative path for the given full path</returns>
        private static string GetRelativePath(string baseDir, string fullPath)
        {
            // Both paths become file URIs so MakeRelativeUri can compute the step from one to the
            // other.
            Uri fileUri = new Uri(fullPath);
            string rootPath = baseDir;
            // The trailing separator makes the base a folder URI. Without it, MakeRelativeUri
            // would treat the last folder name as a file and drop it, turning C:\Sets plus
            // C:\Sets\Dwg\A.dwg into Sets\Dwg\A.dwg.
            if (!rootPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                rootPath= rootPath + Path.DirectorySeparatorChar.ToString();
            }
            Uri folderUri = new Uri(rootPath);

            // MakeRelativeUri returns forward slashes and percent escapes. The slashes are swapped
            // for the platform separator and escapes such as %20 turned back into characters, so
            // base C:\Sets and file C:\Sets\Dwg\A.dwg give Dwg\A.dwg.
            string relativeUri = Uri.UnescapeDataString(folderUri.MakeRelativeUri(fileUri).ToString().Replace('/', Path.DirectorySeparatorChar));
            
            // Paths that climb upward already start with ".." and are kept as they are; others get
            // a .\ prefix. So the example becomes .\Dwg\A.dwg, while C:\Other\A.dwg from the same
            // base stays ..\Other\A.dwg.
            if (!relativeUri.StartsWith("."))
            {
                return ".\\" + relativeUri;
            }
            return relativeUri;
        }


        /// <summary>
        /// Updates the reference path for a sheet with the refid and filepath.
        /// </summary>
        /// <param name="dir">Directory of the dst</param>
        /// <param name="sheets">All the sheets in a dst file</param>
        /// <param name="refId">refId of the reference that needed to be updated.</param>
        /// <param name="refFilePath">Path of the reference that needed to be updated.</param>
        private static void UpdateReferencePaths(string dir, XmlNodeList sheets, string refId, string refFilePath)
        {
            // Any colon, such as the one after a drive letter, marks the path as absolute. A
            // relative path is resolved against the sheet set folder for FileName and kept as
            // given for Relative_FileName.
            bool isAbsolute = refFilePath.Contains(":");
            string newFileName = isAbsolute ? refFilePath : Path.GetFullPath(Path.Combine(dir, refFilePath));
            string newRelFileName = null;
            if (isAbsolute)
            {
                // A relative form is computed only when both paths share a root, since paths on
                // different drives have none. Otherwise newRelFileName stays null and the existing
                // Relative_FileName is left as it was.
                if (AreStringsEqual(Path.GetPathRoot(dir), System.IO.Path.GetPathRoot(refFilePath)))
                {
                    newRelFileName = GetRelativePath(dir, refFilePath);
                }
            }
            else
            {
                newRelFileName = refFilePath;
            }


            // This function parses the passed xmlElement and updates the propName with passed in propValue.
            Func<XmlElement, string, string, bool> setProp = (x, propName, propValue) =>
            {
                // Writes only the first matching AcSmProp child. If none exists, nothing is added
                // and false is returned, which the callers here ignore.
                foreach (XmlElement acsmProp in x.SelectNodes(ELEMENT_ACSMPROP))
                {
                    if (acsmProp.GetAttribute(ATTRIBUTE_PROPNAME).Equals(propName, StringComparison.Ordinal))
                    {
                        acsmProp.InnerText = propValue;
                        return true;
                    }
                }
                return false;
            };

            foreach (XmlElement sheet in sheets)
            {
                XmlElement reference = sheet[ELEMENT_ACSMACDBLAYOUTREFERENCE];
                // IDs are compared ignoring case, and every sheet in the list whose layout
                // reference has this ID is updated, not only the first.
                if (reference != null && AreStringsEqual(reference.GetAttribute(ATTRIBUTE_ID), refId))
                {
                    setProp(reference, PROPNAME_FILENAME, newFileName);
                    if (newRelFileName != null)
                    {
                        setProp(reference, PROPNAME_RELATIVEFILENAME, newRelFileName);
                    }
                }
            }
        }

        public static Dictionary<string, string> GetReferenceFiles(string dstFilePath)
        {
            // The new GUID in the name keeps concurrent calls from sharing one temp file.
            string tmpTime = Guid.NewGuid().ToString() + ".xml";
            string dir = Path.GetDirectoryName(dstFilePath);
            string tmpFilePath = Path.Combine(Path.GetTempPath(), tmpTime);
            Decode(dstFilePath, tmpFilePath);
            var refPaths = new List<KeyValuePair<string, string>>();

            var doc = new XmlDocument();
            // With no resolver, external DTDs or entities named in the decoded XML are not
            // fetched.
            doc.XmlResolver = null;
            doc.Load(tmpFilePath);
            var sheetSet = doc.DocumentElement[ELEMENT_ACSMSHEETSET];
            if (sheetSet != null)
            {
                // Only sheets directly under the sheet set and under its direct subsets are read;
                // subsets nested inside a subset are not visited.
                refPaths.AddRange(GetReferencePaths(sheetSet.SelectNodes(ELEMENT_ACSMSHEET)).ToList());
                foreach (XmlElement subSet in sheetSet.SelectNodes(ELEMENT_ACSMSUBSET))
                {
                    refPaths.AddRange(GetReferencePaths(subSet.SelectNodes(ELEMENT_ACSMSHEET)).ToList());
                }
            }
            Dictionary<string, string> refs = new Dictionary<string, string>();
            // Values starting with "." are resolved against the sheet set folder, so a relative
            // entry and an absolute entry for the same file group together below. Add throws if
            // one ID was found in two of the lists.
            refPaths.ForEach(i => refs.Add(i.Key, i.Value.StartsWith(".") ? System.IO.Path.GetFullPath(Path.Combine(dir, i.Value)) : i.Value));            

            File.Delete(tmpFilePath);

            string baseDir = Path.GetDirectoryName(dstFilePath);
            // IDs that point at the same path become one entry. For IDs a1 and b2 both naming
            // C:\Sets\P.dwg, the result holds key a1;b2 with that path. GroupBy compares paths
            // case-sensitively here.
            var grouped = refs.GroupBy(i => i.Value);
            var result = new Dictionary<string, string>();
            foreach (var grp in grouped)
            {
                string newRefPath = string.Empty;
                List<string> refIds = new List<string>();
                foreach (var keyPair in grp)
                {
                    refIds.Add(keyPair.Key);
                    newRefPath = keyPair.Value;
                }
                // Combining with an absolute path returns that path unchanged, so only values that
                // are still relative get resolved against the sheet set folder here.
                result.Add(string.Join(REFID_SEPERATOR.ToString(), refIds), Path.GetFullPath(Path.Combine(baseDir, newRefPath)));
            }
            return result;
        }

        public static void UpdateReferenceFiles(string dstFilePath, Dictionary<string, string> refs)
        {
            string tmpTime = Guid.NewGuid().ToString() + ".xml";
            string dir = Path.GetDirectoryName(dstFilePath);
            string tmpFilePath = Path.Combine(Path.GetTempPath(), tmpTime);
            Decode(dstFilePath, tmpFilePath);

            var doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(tmpFilePath);
            var sheetSet = doc.DocumentElement[ELEMENT_ACSMSHEETSET];
            // A file without a sheet set element is left untouched, and only the temp copy is
            // removed.
            if (sheetSet == null)
            {
                File.Delete(tmpFilePath);
                return;
            }

            foreach (var refKeyValue in refs)
            {
                string refIdsTxt = refKeyValue.Key;
                string refFilePath = refKeyValue.Value;
                // Each key may hold several IDs joined by REFID_SEPERATOR, and all of them are set
                // to the same path.
                var refIds = refIdsTxt.Split(REFID_SEPERATOR).ToList();
                // Each ID is searched among top-level sheets and then in each direct subset, the
                // same places GetReferenceFiles reads from.
                refIds.ForEach(i => UpdateReferencePaths(dir, sheetSet.SelectNodes(ELEMENT_ACSMSHEET), i, refFilePath));
                foreach (XmlElement subset in sheetSet.SelectNodes(ELEMENT_ACSMSUBSET))
                {
                    refIds.ForEach(i => UpdateReferencePaths(dir, subset.SelectNodes(ELEMENT_ACSMSHEET), i, refFilePath));
                }
            }

            // The decoded copy is replaced by the edited in-memory document, which Encode then
            // turns back into the sheet set file, overwriting the original.
            File.Delete(tmpFilePath);            
            doc.Save(tmpFilePath);
            Encode(tmpFilePath, dstFilePath);
            File.Delete(tmpFilePath);
        }

        /// <summary>
        /// Encode the input xml to dst.
        /// </summary>
        /// <param name="xmlFilePath">Xml file to be Encoded</param>
        /// <param name="dstFilePath">DST file to be encoded to</param>
        internal static void Encode(string xmlFilePath, string dstFilePath)
        {
            // Deletes the file if old file exists.
            if (File.Exists(dstFilePath))
            {
                File.Delete(dstFilePath);
            }

            // Encoding the xml into dst and writing into destination filePath.
            using (BinaryReader reader = new BinaryReader(File.Open(xmlFilePath, FileMode.Open, FileAccess.Read, FileShare.None)))
            {
                // CreateNew fails if the target exists, which is why the old file is removed
                // first.
                using (BinaryWriter writer = new BinaryWriter(File.Open(dstFilePath, FileMode.CreateNew, FileAccess.Write, FileShare.None)))
                {
                    int bytesRead = 0;
                    byte[] bytes = new byte[1024];
                    byte[] encoded;
                    // Reads blocks of up to 1024 bytes until Read returns 0 at end of file. The
                    // last block may be shorter, so only bytesRead bytes are transformed and
                    // written.
                    while ((bytesRead = reader.Read(bytes, 0, 1024)) != 0)
                    {
                        if (bytesRead > 0)
                        {
                            encoded = new byte[bytesRead];
                            for (int i = 0; i < bytesRead; i++)
                            {
                                byte b = bytes[i];
                                // Each byte is XORed with 128, raised by 17 modulo 256, then XORed
                                // with 29, and Decode undoes these steps in reverse order.
                                // Example: 0 becomes 128, then 145, then 140.
                                encoded[i] = (byte)((((b ^ 128) + 17) & 255) ^ 29);
                            }
                            writer.Write(encoded);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Decode the dst to Xml
        /// </summary>
        /// <param name="dstFilePath">Dst file to be decoded</param>
        /// <param name="xmlFilePath">result filepath of the xml</param>
        internal static void Decode(string dstFilePath, string xmlFilePath)
        {
            // Deletes the file if xmlFile exists.
            if (File.Exists(xmlFilePath))
            {
                File.Delete(xmlFilePath);
            }

            // Decoding the dst and converting into xml and writing into destination filePath.
            using (BinaryReader reader = new BinaryReader(File.Open(dstFilePath, FileMode.Open, FileAccess.Read, FileShare.Read)))
            {
                // Unlike Encode, which opens its input with FileShare.None, this opens the sheet
                // set with FileShare.Read. The output uses CreateNew, so the deletion above is
                // required.
                using (BinaryWriter writer = new BinaryWriter(File.Open(xmlFilePath, FileMode.CreateNew, FileAccess.Write, FileShare.None)))
                {
                    int bytesRead = 0;
                    byte[] bytes = new byte[1024];
                    byte[] decoded;
                    while ((bytesRead = reader.Read(bytes, 0, 1024)) != 0)
                    {
                        if (bytesRead > 0)
                        {
                            decoded = new byte[bytesRead];
                            for (int i = 0; i < bytesRead; i++)
                            {
                                byte b = bytes[i];
                                // Reverses Encode one step at a time: 140 XOR 29 is 145, minus 17
                                // is 128, and XOR 128 is 0. The & 255 wraps results below zero
                                // back into byte range.
                                decoded[i] = (byte)((((b ^ 29) - 17) & 255) ^ 128);
                            }
                            writer.Write(decoded);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Joins IDs in GetReferenceFiles keys and splits them in UpdateReferenceFiles, so both
        /// sides depend on this one character. An ID containing it would be split apart.
        /// </summary>
        private static char REFID_SEPERATOR = ';';
    }
}
