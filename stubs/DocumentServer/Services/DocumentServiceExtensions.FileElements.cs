// Stand-in for the document server's file-element (family type) search
// (Autodesk.Connectivity.WebServices.DocumentServiceExtensions): the elements are the family types
// of the family files (.rfa) held, read from their content in the Revit host stand-in's model format
// (root attribute category="…", one <FamilySymbol name="…" Param="value" … /> per type). Each element
// has the text properties Category, Title (the type's name) and one per further attribute; the
// field sys_Contents matches any of its values or its file's name. Without file ids the latest
// version of every family file is searched. File search conditions are not held (fault 199).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Autodesk.Connectivity.WebServices.Store;

namespace Autodesk.Connectivity.WebServices
{
    public partial class DocumentServiceExtensions
    {
        /// <summary> How many elements one page of the search holds. </summary>
        public const int FileElementPageSize = 50;

        private const string FileElementPropSuffix = "!{4C3C67C3-77A1-43A7-9FC5-20F65324C33F}!nvarchar";

        /// <summary> The elements matching the clause, a page from the bookmark (the number of elements before it), which moves past the page. </summary>
        public FileElement[] FindFileElementsBySearchClause(FESearchClause searchClause, SrchCond[] fileConditions, long[] fileIterationIds, ref int bookmark, out int totalHits)
        {
            FileElement[] found = Read((d, u) => FindFileElements(d, searchClause, fileConditions, fileIterationIds)).ToArray();
            totalHits = found.Length;
            FileElement[] page = found.Skip(bookmark).Take(FileElementPageSize).ToArray();
            bookmark += page.Length;
            return page;
        }

        /// <summary> For each property of the matching elements (those the filter keeps), its values and how many elements have each. </summary>
        public FacetSet[] FindFileElementFacetSetsBySearchClause(FESearchClause searchClause, FacetSetFilter filter, bool computeFacetValues, SrchCond[] fileConditions, long[] fileIterationIds)
        {
            List<FileElementProp> props = Read((d, u) => FindFileElements(d, searchClause, fileConditions, fileIterationIds)).SelectMany(e => e.PropArray).ToList();
            return props.GroupBy(p => p.PropDef.Id)
                .Where(g => filter == null || (filter.Typ == FilterType.Include) == (filter.FilterPropDefIdArray ?? new string[0]).Contains(g.Key))
                .Select(g => new FacetSet
                {
                    PropDef = g.First().PropDef,
                    FacetArray = computeFacetValues ? g.GroupBy(p => p.Val).Select(v => new Facet { Val = v.Key, Cnt = v.Count() }).ToArray() : new Facet[0]
                }).ToArray();
        }

        private static IEnumerable<FileElement> FindFileElements(StoreData d, FESearchClause searchClause, SrchCond[] fileConditions, long[] fileIterationIds)
        {
            if (fileConditions != null && fileConditions.Length > 0)
                throw Fault(ErrorNotSupported, "File conditions of a file-element search are not held by this server.");
            IEnumerable<File> files = fileIterationIds != null && fileIterationIds.Length > 0
                ? fileIterationIds.Select(id => DocumentService.FileOf(d, id))
                : DocumentService.LatestFiles(d);
            FESearchCond[] conditions = searchClause == null || searchClause.CondArray == null ? new FESearchCond[0] : searchClause.CondArray;
            return files.Where(f => string.Equals(Path.GetExtension(f.Name), ".rfa", StringComparison.OrdinalIgnoreCase))
                .SelectMany(f => FamilyTypes(f))
                .Where(e => conditions.Length == 0 || (searchClause.SrchRule == SearchRule.Must
                    ? conditions.All(c => Matches(d, e, c))
                    : conditions.Any(c => Matches(d, e, c))))
                .ToList();
        }

        private static IEnumerable<FileElement> FamilyTypes(File file)
        {
            XElement root = ModelRoot(file);
            if (root == null)
                yield break;
            foreach (XElement type in root.Elements("FamilySymbol"))
            {
                var props = new List<FileElementProp> { Prop("Category", (string)root.Attribute("category") ?? ""), Prop("Title", (string)type.Attribute("name") ?? "") };
                props.AddRange(type.Attributes().Where(a => a.Name != "id" && a.Name != "name").Select(a => Prop(a.Name.LocalName, a.Value)));
                yield return new FileElement { FileMasterId = file.MasterId, FileIterationId = file.Id, PropArray = props.ToArray() };
            }
        }

        private static XElement ModelRoot(File file)
        {
            try
            {
                return XDocument.Load(DocumentStore.ContentPath(file.Id)).Root;
            }
            catch (Exception e) when (e is System.Xml.XmlException || e is IOException)
            {
                return null;
            }
        }

        private static FileElementProp Prop(string name, string value)
        {
            return new FileElementProp { PropDef = new FileElementPropDef { Id = name + FileElementPropSuffix, DispName = name, Typ = FileElementDataType.eSTRING }, Val = value };
        }

        private static bool Matches(StoreData d, FileElement element, FESearchCond condition)
        {
            IEnumerable<string> values = condition.PropDefId == "sys_Contents"
                ? element.PropArray.Select(p => p.Val.ToString()).Concat(new[] { DocumentService.FileOf(d, element.FileIterationId).Name })
                : element.PropArray.Where(p => p.PropDef.Id == condition.PropDefId).Select(p => p.Val.ToString());
            switch (condition.SrchOper)
            {
                case SearchOperator.IsEqualTo:
                    return values.Any(v => string.Equals(v, condition.Val, StringComparison.OrdinalIgnoreCase));
                case SearchOperator.Contains:
                    return values.Any(v => v.IndexOf(condition.Val ?? "", StringComparison.OrdinalIgnoreCase) >= 0);
                default:
                    throw Fault(ErrorNotSupported, "The search operator " + condition.SrchOper + " is not held by this server.");
            }
        }
    }

    /// <summary> A condition on the files of a file-element search. </summary>
    public partial class SrchCond
    {
    }
}
