// Stand-in for the document server's package service (Autodesk.Connectivity.WebServices.PackageService):
// ERP packages of items and BOMs. Export writes the items and BOM rows as a CSV, tab-delimited or XML
// file (levels as "1.2.1", or each row's parent item number) in the store's "packages" folder; import
// reads such a file back through the column mapping, compares its items with the store's and commits
// the chosen ones with their BOM rows. DWF packages are not written (no DWF writer here). Mail is not
// sent: it is written to the store's "mail" folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Autodesk.Connectivity.WebServices.Store;

namespace Autodesk.Connectivity.WebServices
{
    public partial class PackageServiceBase : WebServiceBase
    {
        /// <summary>The administrator holds every permission; other users none.</summary>
        public bool[] CheckRolePermissions(string[] permissions)
        {
            return Read((d, u) => permissions.Select(p => u.Name == DocumentStore.AdministratorName).ToArray());
        }
    }

    public partial class PackageService : PackageServiceBase
    {
        public const string LevelColumn = "Level";
        public const string ParentColumn = "Parent";

        /// <summary>The suffix of the client's names for a BOM row's own values (quantity, ...) and its level and parent indicators.</summary>
        private const string BomColumn = "-41FF056B-8EEF-47E2-8F9E-490BC0C52C71";

        private static string PackageFolder
        {
            get { return Path.Combine(DocumentStore.DataFolder, "packages"); }
        }

        private static string PackagePath(string packageName)
        {
            if (string.IsNullOrEmpty(packageName) || packageName != Path.GetFileName(packageName))
                throw Fault(ErrorNotFound, "No package " + packageName + ".");
            return Path.Combine(PackageFolder, packageName);
        }

        #region package files

        /// <summary>Appends a part to a package; a null name starts a new package.</summary>
        public FileNameAndURL UploadPackagePart(string packageName, string extension, byte[] part)
        {
            Read((d, u) => 0);
            Directory.CreateDirectory(PackageFolder);
            if (packageName == null)
                packageName = Guid.NewGuid().ToString("N") + extension;
            string path = PackagePath(packageName);
            using (FileStream stream = new FileStream(path, FileMode.Append))
                stream.Write(part, 0, part.Length);
            return new FileNameAndURL { Name = packageName, URL = packageName, FileSize = new FileInfo(path).Length };
        }

        /// <summary>The bytes from start to stop (inclusive) of a package; fewer at its end.</summary>
        public byte[] DownloadFilePart(string packageName, long start, long stop)
        {
            Read((d, u) => 0);
            string path = PackagePath(packageName);
            if (!System.IO.File.Exists(path))
                throw Fault(ErrorNotFound, "No package " + packageName + ".");
            using (FileStream stream = System.IO.File.OpenRead(path))
            {
                long length = Math.Max(0, Math.Min(stop + 1, stream.Length) - start);
                byte[] bytes = new byte[length];
                stream.Seek(start, SeekOrigin.Begin);
                int read = 0;
                while (read < length)
                    read += stream.Read(bytes, read, (int)length - read);
                return bytes;
            }
        }

        public void DeletePackage(string packageName)
        {
            Read((d, u) => 0);
            string path = PackagePath(packageName);
            if (System.IO.File.Exists(path))
                System.IO.File.Delete(path);
        }

        /// <summary>The rows of an uploaded package, its header row first.</summary>
        public Preview GetPreviewInfo(string packageName, FileFormat format)
        {
            Read((d, u) => 0);
            return new Preview { MappableProps = ReadRows(packageName, format).Select(r => new StringArray { Items = r.ToArray() }).ToArray() };
        }

        /// <summary>
        /// Writes the items and BOM as a package file; the pairs map item properties to columns
        /// (none given: every property the package knows, under its own name).
        /// </summary>
        public FileNameAndURL ExportToPackage(PkgItemsAndBOM package, FileFormat format, MapPair[] pairs)
        {
            Read((d, u) => 0);
            pairs = pairs ?? KnownProperties.Select(n => new MapPair { FromName = n, ToName = n }).ToArray();
            // The client's level or parent indicator column is the one written first here.
            pairs = pairs.Where(p => p.FromName != "BOMIndicator" + BomColumn && p.FromName != "BOMStructure" + BomColumn).ToArray();
            if (format == FileFormat.FF_DWF || format == FileFormat.FF_OTHER)
                throw Fault(ErrorNotSupported, "Packages of this format are not written here.");
            bool parentFormat = format == FileFormat.FF_CSVPARENT || format == FileFormat.FF_TDLPARENT;
            List<string> header = new List<string> { parentFormat ? ParentColumn : LevelColumn };
            header.AddRange(pairs.Select(p => string.IsNullOrEmpty(p.ToName) ? p.FromName : p.ToName));
            List<List<string>> rows = new List<List<string>> { header };
            foreach (Row row in Rows(package))
            {
                List<string> cells = new List<string> { parentFormat ? row.Parent : row.Level };
                cells.AddRange(pairs.Select(p => Value(row.Item, row.Bom, p.FromName)));
                rows.Add(cells);
            }
            string extension = format == FileFormat.FF_XML ? ".xml" : format == FileFormat.FF_CSVLEVEL || format == FileFormat.FF_CSVPARENT ? ".csv" : ".txt";
            Directory.CreateDirectory(PackageFolder);
            string name = Guid.NewGuid().ToString("N") + extension;
            string path = PackagePath(name);
            if (format == FileFormat.FF_XML)
            {
                XElement items = new XElement("Items", rows.Skip(1).Select(r => new XElement("Item",
                    header.Select((h, i) => new XElement("Prop", new XAttribute("Name", h), r[i] ?? "")))));
                items.Save(path);
            }
            else
            {
                char separator = format == FileFormat.FF_CSVLEVEL || format == FileFormat.FF_CSVPARENT ? ',' : '\t';
                System.IO.File.WriteAllLines(path, rows.Select(r => string.Join(separator.ToString(), r.Select(c => Quote(c ?? "", separator)))), new UTF8Encoding(false));
            }
            return new FileNameAndURL { Name = name, URL = name, FileSize = new FileInfo(path).Length };
        }

        #endregion

        #region package data of items

        /// <summary>
        /// The bomType argument is not read in this stub, and neither is it in
        /// GetPackageDataByItemId below; each BOM row is resolved to its child's latest committed
        /// iteration, whereas the server uses the BOM type to choose which BOM the package carries.
        /// </summary>
        public PkgItemsAndBOM GetLatestPackageDataByItemIds(long[] itemIds, BOMTyp bomType)
        {
            return Read((d, u) => Package(d, itemIds.Select(id => d.Items.FirstOrDefault(i => i.Id == id)).Where(i => i != null)
                .Select(i => Latest(d, i.MasterId) ?? i)));
        }

        /// <summary>The item as it was at the date (its last iteration committed by then) with its BOM.</summary>
        public PkgItemsAndBOM GetPackageDataByItemId(long itemId, BOMTyp bomType, DateTime date)
        {
            return Read((d, u) =>
            {
                Item item = d.Items.FirstOrDefault(i => i.Id == itemId);
                if (item == null)
                    throw Fault(ErrorNotFound, "No item " + itemId + ".");
                Item atDate = d.Items.Where(i => i.MasterId == item.MasterId && i.Committed && i.LastModDate <= date)
                    .OrderByDescending(i => i.VerNum).FirstOrDefault();
                return Package(d, new[] { atDate ?? item });
            });
        }

        #endregion

        #region import

        /// <summary>
        /// Reads the items and BOM of an uploaded package through the mapping (file column to item
        /// property) and marks each item against the store: new ones are created, existing ones
        /// overwritten, rows without a number can't be imported.
        /// </summary>
        public PkgItemsAndBOM ImportFromPackage(FileFormat format, Map map, string packageName)
        {
            List<List<string>> rows = ReadRows(packageName, format);
            if (rows.Count == 0)
                return new PkgItemsAndBOM { PkgItemArray = new PkgItem[0], PkgBOM = new PkgBOM { ItemIdx = -1, BOMArray = new PkgBOM[0] } };
            List<string> header = rows[0];
            MapPair[] pairs = map == null || map.PairArray == null ? new MapPair[0] : map.PairArray;
            return Read((d, u) =>
            {
                // The first item is an empty one that stands for the root, as the client expects.
                List<PkgItem> items = new List<PkgItem> { new PkgItem { UDPArray = new PkgProp[0], AttmtArray = new PkgAttmt[0], Resolution = new Resolution() } };
                PkgBOM root = new PkgBOM { ItemIdx = -1, Level = "", Succeed = true };
                Dictionary<string, PkgBOM> byLevel = new Dictionary<string, PkgBOM>();
                Dictionary<string, PkgBOM> byNumber = new Dictionary<string, PkgBOM>(StringComparer.OrdinalIgnoreCase);
                int levelColumn = header.FindIndex(h => h == LevelColumn);
                int parentColumn = header.FindIndex(h => h == ParentColumn);
                foreach (List<string> row in rows.Skip(1))
                {
                    PkgItem item = new PkgItem { UDPArray = new PkgProp[0], AttmtArray = new PkgAttmt[0], Resolution = new Resolution() };
                    PkgBOM node = new PkgBOM { Succeed = true, BOMArray = new PkgBOM[0] };
                    List<PkgProp> udps = new List<PkgProp>();
                    foreach (MapPair pair in pairs)
                    {
                        int column = header.IndexOf(pair.FromName);
                        if (column >= 0 && column < row.Count && !SetValue(item, node, pair.ToName, row[column]))
                            udps.Add(new PkgProp { Name = pair.ToName, Val = row[column] });
                    }
                    item.UDPArray = udps.ToArray();
                    Compare(d, item);
                    int index = items.FindIndex(i => string.Equals(i.ItemNum, item.ItemNum, StringComparison.OrdinalIgnoreCase));
                    if (index < 0 || string.IsNullOrEmpty(item.ItemNum))
                    {
                        items.Add(item);
                        index = items.Count - 1;
                    }
                    node.ItemIdx = index;
                    PkgBOM parent = root;
                    if (levelColumn >= 0 && levelColumn < row.Count && row[levelColumn].Length > 0)
                    {
                        node.Level = row[levelColumn];
                        int dot = node.Level.LastIndexOf('.');
                        if (dot > 0 && !byLevel.TryGetValue(node.Level.Substring(0, dot), out parent))
                            parent = root;
                        byLevel[node.Level] = node;
                    }
                    else if (parentColumn >= 0 && parentColumn < row.Count && row[parentColumn].Length > 0)
                    {
                        if (!byNumber.TryGetValue(row[parentColumn], out parent))
                            parent = root;
                    }
                    if (!string.IsNullOrEmpty(item.ItemNum) && !byNumber.ContainsKey(item.ItemNum))
                        byNumber[item.ItemNum] = node;
                    parent.BOMArray = (parent.BOMArray ?? new PkgBOM[0]).Concat(new[] { node }).ToArray();
                }
                return new PkgItemsAndBOM { PkgItemArray = items.ToArray(), PkgBOM = root };
            });
        }

        /// <summary>Checks the items again with the resolutions the user chose.</summary>
        public PkgItem[] ResolveImportedData(PkgItem[] items)
        {
            return Read((d, u) =>
            {
                foreach (PkgItem item in items)
                {
                    PkgResolutionMethod chosen = item.Resolution == null ? PkgResolutionMethod.None : item.Resolution.ResolutionMethod;
                    Compare(d, item);
                    if (chosen != PkgResolutionMethod.None && item.Resolution.ResolutionMethod != PkgResolutionMethod.CanNotImport)
                        item.Resolution.ResolutionMethod = chosen;
                }
                return items;
            });
        }

        /// <summary>
        /// Creates or overwrites the items marked so, then gives each BOM parent among them the rows
        /// of the package. Ignored items stay as they are; a BOM row whose item was not imported and
        /// is not in the store fails.
        /// </summary>
        public PkgItemsAndBOM CommitImportedData(PkgItemsAndBOM package)
        {
            return Write((d, u) =>
            {
                PkgItem[] items = package.PkgItemArray ?? new PkgItem[0];
                Dictionary<int, Item> stored = new Dictionary<int, Item>();
                for (int index = 0; index < items.Length; index++)
                {
                    PkgItem pkg = items[index];
                    PkgResolutionMethod method = pkg.Resolution == null ? PkgResolutionMethod.None : pkg.Resolution.ResolutionMethod;
                    Item latest = d.Items.Where(i => i.Committed && string.Equals(i.ItemNum, pkg.ItemNum, StringComparison.OrdinalIgnoreCase))
                        .Select(i => Latest(d, i.MasterId)).FirstOrDefault(i => i != null);
                    if (method == PkgResolutionMethod.Create || method == PkgResolutionMethod.Overwrite)
                    {
                        if (method == PkgResolutionMethod.Create && latest != null)
                            throw Fault(ErrorAlreadyExists, "Item number " + pkg.ItemNum + " is in use.");
                        Item item = NewIteration(d, u, latest);
                        item.ItemNum = pkg.ItemNum;
                        item.RevNum = pkg.RevNum ?? item.RevNum ?? "";
                        item.Title = pkg.ItemTitle ?? item.Title ?? "";
                        item.Detail = pkg.Descr ?? item.Detail ?? "";
                        UnitOfMeasure unit = d.Units.FirstOrDefault(x => string.Equals(x.UnitName, pkg.UoM, StringComparison.OrdinalIgnoreCase));
                        if (unit != null)
                            item.UnitId = unit.Id;
                        item.Committed = true;
                        item.Locked = false;
                        stored[index] = item;
                        pkg.ID = item.Id;
                        pkg.MasterID = item.MasterId;
                        pkg.VerNum = item.VerNum;
                    }
                    else if (latest != null)
                    {
                        stored[index] = latest;
                    }
                }
                if (package.PkgBOM != null)
                    CommitRows(d, package.PkgBOM, items, stored);
                return package;
            });
        }

        #endregion

        /// <summary>Writes the mail to the store's "mail" folder, with its attachments beside it.</summary>
        public void SendEmail(string recipient, string sender, string subject, string body, string[] attachmentNames, byte[][] attachments)
        {
            Read((d, u) => 0);
            string folder = Path.Combine(Path.Combine(DocumentStore.DataFolder, "mail"), DateTime.Now.ToString("yyyyMMddHHmmssfff", CultureInfo.InvariantCulture));
            Directory.CreateDirectory(folder);
            System.IO.File.WriteAllText(Path.Combine(folder, "message.txt"),
                "To: " + recipient + "\r\nFrom: " + sender + "\r\nSubject: " + subject + "\r\n\r\n" + body);
            for (int i = 0; attachmentNames != null && i < attachmentNames.Length; i++)
                System.IO.File.WriteAllBytes(Path.Combine(folder, Path.GetFileName(attachmentNames[i])), attachments[i]);
        }

        #region helpers

        private class Row
        {
            public PkgItem Item;
            public PkgBOM Bom;
            public string Level;
            public string Parent;
        }

        /// <summary>The rows of a package: its BOM tree depth first, then the items outside it.</summary>
        private static IEnumerable<Row> Rows(PkgItemsAndBOM package)
        {
            PkgItem[] items = package.PkgItemArray ?? new PkgItem[0];
            List<Row> rows = new List<Row>();
            HashSet<int> used = new HashSet<int>();
            Action<PkgBOM, string, string> walk = null;
            walk = (node, level, parent) =>
            {
                int number = 0;
                foreach (PkgBOM child in node.BOMArray ?? new PkgBOM[0])
                {
                    if (child.ItemIdx < 0 || child.ItemIdx >= items.Length)
                        continue;
                    string childLevel = (level.Length == 0 ? "" : level + ".") + (++number).ToString(CultureInfo.InvariantCulture);
                    used.Add(child.ItemIdx);
                    rows.Add(new Row { Item = items[child.ItemIdx], Bom = child, Level = childLevel, Parent = parent });
                    walk(child, childLevel, items[child.ItemIdx].ItemNum);
                }
            };
            if (package.PkgBOM != null)
            {
                if (package.PkgBOM.ItemIdx >= 0 && package.PkgBOM.ItemIdx < items.Length)
                {
                    used.Add(package.PkgBOM.ItemIdx);
                    rows.Add(new Row { Item = items[package.PkgBOM.ItemIdx], Bom = package.PkgBOM, Level = "1", Parent = "" });
                    walk(package.PkgBOM, "1", items[package.PkgBOM.ItemIdx].ItemNum);
                }
                else
                {
                    walk(package.PkgBOM, "", "");
                }
            }
            int next = rows.Count(r => r.Level.IndexOf('.') < 0);
            for (int i = 0; i < items.Length; i++)
                if (!used.Contains(i))
                    rows.Add(new Row { Item = items[i], Level = (++next).ToString(CultureInfo.InvariantCulture), Parent = "" });
            return rows;
        }

        private static readonly string[] KnownProperties = { "Number", "Title(Item,CO)", "Description(Item,CO)", "Revision", "Units", "State",
            "LifeCycleDefinition", "CategoryName", "Comment", "ModDate", "LastModifiedUserName", "Quantity", "Position Number", "Detail ID" };

        private static string Value(PkgItem item, PkgBOM bom, string name)
        {
            switch (name)
            {
                case "Number": return item.ItemNum;
                case "Title(Item,CO)": return item.ItemTitle;
                case "Description(Item,CO)": return item.Descr;
                case "Revision": return item.RevNum;
                case "Units": return item.UoM;
                case "State": return item.LfCycStateName;
                case "LifeCycleDefinition": return item.LfCycDefName;
                case "CategoryName": return item.ItemTyp;
                case "Comment": return item.Comm;
                case "ModDate": return item.LastModDate.ToString("s", CultureInfo.InvariantCulture);
                case "LastModifiedUserName": return item.LastModUserName;
                case "Quantity":
                case "Quantity" + BomColumn: return bom != null && bom.QuantSpecified ? bom.Quant.ToString(CultureInfo.InvariantCulture) : "";
                case "Position Number":
                case "PositionNumber" + BomColumn: return bom == null ? "" : bom.PositionNum;
                case "Detail ID":
                case "DetailID" + BomColumn: return bom == null ? "" : bom.DetailID;
            }
            PkgProp prop = (item.UDPArray ?? new PkgProp[0]).Concat(bom == null || bom.UDPArray == null ? new PkgProp[0] : bom.UDPArray)
                .FirstOrDefault(p => p.Name == name);
            return prop == null ? "" : prop.Val;
        }

        /// <summary>Sets a property the package knows; false for others (user properties).</summary>
        private static bool SetValue(PkgItem item, PkgBOM bom, string name, string value)
        {
            double number;
            switch (name)
            {
                case "Number": item.ItemNum = value.Trim(); return true;
                // The client's level or parent indicator: its column is read as the BOM structure.
                case "BOMIndicator" + BomColumn:
                case "BOMStructure" + BomColumn: return true;
                case "Title(Item,CO)": item.ItemTitle = value; return true;
                case "Description(Item,CO)": item.Descr = value; return true;
                case "Revision": item.RevNum = value; return true;
                case "Units": item.UoM = value; return true;
                case "State": item.LfCycStateName = value; return true;
                case "LifeCycleDefinition": item.LfCycDefName = value; return true;
                case "CategoryName": item.ItemTyp = value; return true;
                case "Comment": item.Comm = value; return true;
                case "Quantity":
                case "Quantity" + BomColumn:
                    bom.QuantSpecified = double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
                    bom.Quant = bom.QuantSpecified ? number : 0;
                    return true;
                case "Position Number":
                case "PositionNumber" + BomColumn: bom.PositionNum = value; return true;
                case "Detail ID":
                case "DetailID" + BomColumn: bom.DetailID = value; return true;
            }
            return false;
        }

        /// <summary>Marks the item's conflicts with the store and its default resolution.</summary>
        private static void Compare(StoreData d, PkgItem item)
        {
            ItemConflict conflict = new ItemConflict();
            if (item.Resolution == null)
                item.Resolution = new Resolution();
            if (string.IsNullOrEmpty(item.ItemNum))
            {
                conflict.ConflictTyp |= ItemConflictTyp.InvalidItemNumber;
                item.Resolution.ResolutionMethod = PkgResolutionMethod.CanNotImport;
                item.ItemConflict = conflict;
                return;
            }
            Item latest = d.Items.Where(i => i.Committed && string.Equals(i.ItemNum, item.ItemNum, StringComparison.OrdinalIgnoreCase))
                .Select(i => Latest(d, i.MasterId)).FirstOrDefault(i => i != null);
            if (item.UoM != null && !d.Units.Any(x => string.Equals(x.UnitName, item.UoM, StringComparison.OrdinalIgnoreCase)))
                conflict.ConflictTyp |= ItemConflictTyp.UomMismatched;
            if (latest == null)
            {
                item.Resolution.ResolutionMethod = PkgResolutionMethod.Create;
            }
            else
            {
                conflict.ItemExists = true;
                conflict.IsRevGE = string.Compare(item.RevNum ?? "", latest.RevNum ?? "", StringComparison.OrdinalIgnoreCase) >= 0;
                if (!conflict.IsRevGE)
                    conflict.ConflictTyp |= ItemConflictTyp.InvalidRevisionNumber;
                if (item.ItemTitle != null && item.ItemTitle != latest.Title)
                    conflict.ConflictTyp |= ItemConflictTyp.TitleMismatched;
                if (item.Descr != null && item.Descr != latest.Detail)
                    conflict.ConflictTyp |= ItemConflictTyp.DescriptionMismatched;
                item.ID = latest.Id;
                item.MasterID = latest.MasterId;
                item.VerNum = latest.VerNum;
                item.Resolution.ResolutionMethod = d.Items.Any(i => i.MasterId == latest.MasterId && !i.Committed)
                    ? PkgResolutionMethod.CanNotImport : PkgResolutionMethod.Overwrite;
                if (item.Resolution.ResolutionMethod == PkgResolutionMethod.CanNotImport)
                    item.Resolution.Restric = PkgRestrictionStatus.Locked;
            }
            item.ItemConflict = conflict;
        }

        private static PkgItemsAndBOM Package(StoreData d, IEnumerable<Item> roots)
        {
            List<PkgItem> items = new List<PkgItem>();
            Dictionary<long, int> indexOf = new Dictionary<long, int>();
            Func<Item, int> add = item =>
            {
                int index;
                if (!indexOf.TryGetValue(item.Id, out index))
                {
                    items.Add(ToPackage(d, item));
                    index = items.Count - 1;
                    indexOf[item.Id] = index;
                }
                return index;
            };
            Func<Item, HashSet<long>, PkgBOM> tree = null;
            tree = (item, path) =>
            {
                PkgBOM node = new PkgBOM { ItemIdx = add(item), ExportId = item.MasterId, Succeed = true };
                List<PkgBOM> children = new List<PkgBOM>();
                foreach (ItemAssoc row in d.ItemAssocs.Where(a => a.ParItemID == item.Id).OrderBy(a => a.BOMOrder))
                {
                    Item child = Latest(d, row.CldItemMasterID) ?? d.Items.FirstOrDefault(i => i.Id == row.CldItemID);
                    if (child == null || path.Contains(child.MasterId))
                        continue;
                    PkgBOM childNode = tree(child, new HashSet<long>(path) { child.MasterId });
                    childNode.Quant = row.Quant;
                    childNode.QuantSpecified = true;
                    childNode.BOMOrder = row.BOMOrder;
                    childNode.BOMOrderSpecified = true;
                    children.Add(childNode);
                }
                node.BOMArray = children.ToArray();
                return node;
            };
            PkgBOM root = new PkgBOM { ItemIdx = -1, Succeed = true };
            root.BOMArray = roots.Select(r => tree(r, new HashSet<long> { r.MasterId })).ToArray();
            return new PkgItemsAndBOM { PkgItemArray = items.ToArray(), PkgBOM = root };
        }

        private static PkgItem ToPackage(StoreData d, Item item)
        {
            UnitOfMeasure unit = d.Units.FirstOrDefault(x => x.Id == item.UnitId);
            return new PkgItem
            {
                ID = item.Id, MasterID = item.MasterId, RevId = item.RevId, RevNum = item.RevNum, ItemNum = item.ItemNum,
                ItemTitle = item.Title, Descr = item.Detail, UoMID = item.UnitId, UoM = unit == null ? "" : unit.UnitName,
                LfCycStateId = item.LfCycStateId, VerNum = item.VerNum, LastModDate = item.LastModDate,
                LastModUserName = item.LastModUserName, UDPArray = new PkgProp[0], AttmtArray = new PkgAttmt[0],
            };
        }

        private static void CommitRows(StoreData d, PkgBOM node, PkgItem[] items, Dictionary<int, Item> stored)
        {
            PkgBOM[] children = node.BOMArray ?? new PkgBOM[0];
            Item parent;
            if (node.ItemIdx >= 0 && children.Length > 0 && stored.TryGetValue(node.ItemIdx, out parent))
            {
                PkgResolutionMethod method = items[node.ItemIdx].Resolution == null ? PkgResolutionMethod.None : items[node.ItemIdx].Resolution.ResolutionMethod;
                if (method == PkgResolutionMethod.Create || method == PkgResolutionMethod.Overwrite)
                {
                    d.ItemAssocs.RemoveAll(a => a.ParItemID == parent.Id);
                    int order = 0;
                    foreach (PkgBOM child in children)
                    {
                        Item childItem;
                        child.Succeed = child.ItemIdx >= 0 && stored.TryGetValue(child.ItemIdx, out childItem) && childItem.MasterId != parent.MasterId;
                        if (!child.Succeed)
                        {
                            child.RestricStatus = PkgRestrictionStatus.Failure;
                            continue;
                        }
                        childItem = stored[child.ItemIdx];
                        d.ItemAssocs.Add(new ItemAssoc
                        {
                            Id = d.NewId(), ParItemID = parent.Id, CldItemID = childItem.Id, CldItemMasterID = childItem.MasterId,
                            Quant = child.QuantSpecified ? child.Quant : 1, IsStatic = false, IsIncluded = true,
                            BOMOrder = child.BOMOrderSpecified ? child.BOMOrder : ++order, UnitID = childItem.UnitId,
                        });
                    }
                }
            }
            foreach (PkgBOM child in children)
                CommitRows(d, child, items, stored);
        }

        /// <summary>A new committed-to-be iteration of the item (its rows and links copied), or a new item.</summary>
        private static Item NewIteration(StoreData d, StoreUser u, Item latest)
        {
            long id = d.NewId();
            Item item = new Item
            {
                Id = id, MasterId = latest == null ? id : latest.MasterId, RevId = latest == null ? id : latest.RevId,
                CatId = latest == null ? 0 : latest.CatId, LfCycStateId = latest == null ? 0 : latest.LfCycStateId,
                UnitId = latest == null ? DefaultUnitId(d) : latest.UnitId, VerNum = latest == null ? 1 : latest.VerNum + 1,
                EditUserId = u.Id, CreateDate = latest == null ? DateTime.Now : latest.CreateDate, LastModDate = DateTime.Now, LastModUserName = u.Name,
            };
            d.Items.Add(item);
            if (latest != null)
            {
                foreach (ItemAssoc row in d.ItemAssocs.Where(a => a.ParItemID == latest.Id).ToList())
                    d.ItemAssocs.Add(new ItemAssoc { Id = d.NewId(), ParItemID = id, CldItemID = row.CldItemID, CldItemMasterID = row.CldItemMasterID, Quant = row.Quant, IsStatic = row.IsStatic, IsIncluded = row.IsIncluded, BOMOrder = row.BOMOrder, UnitID = row.UnitID });
                foreach (ItemFileAssoc link in d.ItemFileAssocs.Where(a => a.ParItemId == latest.Id).ToList())
                    d.ItemFileAssocs.Add(new ItemFileAssoc { Id = d.NewId(), ParItemId = id, CldFileMasterId = link.CldFileMasterId, CldFileId = link.CldFileId, FileName = link.FileName, Typ = link.Typ });
            }
            return item;
        }

        private static long DefaultUnitId(StoreData d)
        {
            UnitOfMeasure unit = d.Units.FirstOrDefault(x => x.SysName);
            return unit == null ? 0 : unit.Id;
        }

        private static Item Latest(StoreData d, long masterId)
        {
            return d.Items.Where(i => i.MasterId == masterId && i.Committed).OrderByDescending(i => i.VerNum).FirstOrDefault();
        }

        private static List<List<string>> ReadRows(string packageName, FileFormat format)
        {
            string path = PackagePath(packageName);
            if (!System.IO.File.Exists(path))
                throw Fault(ErrorNotFound, "No package " + packageName + ".");
            if (format == FileFormat.FF_XML)
            {
                XElement items = XElement.Load(path);
                List<string> header = items.Elements("Item").SelectMany(i => i.Elements("Prop").Select(p => (string)p.Attribute("Name"))).Distinct().ToList();
                List<List<string>> rows = new List<List<string>> { header };
                rows.AddRange(items.Elements("Item").Select(i => header.Select(h =>
                    i.Elements("Prop").Where(p => (string)p.Attribute("Name") == h).Select(p => p.Value).FirstOrDefault() ?? "").ToList()));
                return rows;
            }
            if (format == FileFormat.FF_DWF || format == FileFormat.FF_OTHER)
                throw Fault(ErrorNotSupported, "Packages of this format are not read here.");
            char separator = format == FileFormat.FF_CSVLEVEL || format == FileFormat.FF_CSVPARENT ? ',' : '\t';
            return System.IO.File.ReadAllLines(path, Encoding.UTF8).Where(l => l.Trim().Length > 0).Select(l => Split(l, separator)).ToList();
        }

        private static string Quote(string cell, char separator)
        {
            return cell.IndexOf(separator) >= 0 || cell.IndexOf('"') >= 0 || cell.IndexOf('\n') >= 0
                ? "\"" + cell.Replace("\"", "\"\"") + "\"" : cell;
        }

        private static List<string> Split(string line, char separator)
        {
            List<string> cells = new List<string>();
            StringBuilder cell = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < line.Length && line[i + 1] == '"')
                    {
                        cell.Append('"');
                        i++;
                    }
                    else if (c == '"')
                        quoted = false;
                    else
                        cell.Append(c);
                }
                else if (c == '"')
                    quoted = true;
                else if (c == separator)
                {
                    cells.Add(cell.ToString());
                    cell.Clear();
                }
                else
                    cell.Append(c);
            }
            cells.Add(cell.ToString());
            return cells;
        }

        #endregion
    }
}
