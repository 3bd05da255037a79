// Stand-in for the native file-reference-manager library (FRMx): the stored form of a host
// document. The host's own file format is not rebuilt; a document here is a small XML file:
//   <Document SoftwareVersion="28" DatabaseRevisionId="{...}">
//     <Reference FileID="1" Path="/work/Bolt.ipt" Library="" Foreign="false" />
//     <RedirectionInfo>...</RedirectionInfo>
//     <Sheet Name="Sheet:1" Width="43.18" Height="27.94" />   (a drawing's sheets, in centimetres)
//     <PropertySet Id="{...}">...</PropertySet>              (its properties, see stubs/FBPWrapper)
//   </Document>
// Any other file is not a host document.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

public class FRMxDocumentFile
{
    public string FullFileName;
    public int SoftwareVersion;
    public string DatabaseRevisionId;
    public List<FRMxReference> References = new List<FRMxReference>();
    public string RedirectionInfo;
    /// <summary>The sheets of a drawing: &lt;Sheet Name="Sheet:1" Width="43.18" Height="27.94" Orientation="kLandscapePageOrientation" /&gt; (centimetres), kept as stored.</summary>
    public List<XElement> Sheets = new List<XElement>();
    /// <summary>The property sets (stubs/FBPWrapper reads and writes them), kept as stored.</summary>
    public List<XElement> PropertySets = new List<XElement>();

    /// <summary>Reads a document; null when the file is missing or not a host document.</summary>
    public static FRMxDocumentFile Load(string fullFileName)
    {
        XElement root;
        try
        {
            root = XDocument.Load(fullFileName).Root;
        }
        catch (Exception)
        {
            return null;
        }
        int version;
        if (root.Name != "Document" || !int.TryParse((string)root.Attribute("SoftwareVersion"), out version))
            return null;
        FRMxDocumentFile doc = new FRMxDocumentFile();
        doc.FullFileName = Path.GetFullPath(fullFileName);
        doc.SoftwareVersion = version;
        doc.DatabaseRevisionId = (string)root.Attribute("DatabaseRevisionId") ?? string.Empty;
        doc.RedirectionInfo = (string)root.Element("RedirectionInfo");
        doc.Sheets.AddRange(root.Elements("Sheet"));
        doc.PropertySets.AddRange(root.Elements("PropertySet"));
        foreach (XElement r in root.Elements("Reference"))
        {
            doc.References.Add(new FRMxReference
            {
                FileID = (int)r.Attribute("FileID"),
                Path = (string)r.Attribute("Path"),
                Library = (string)r.Attribute("Library"),
                Foreign = (bool?)r.Attribute("Foreign") ?? false,
                Cloud = (bool?)r.Attribute("Cloud") ?? false,
                DriveId = (string)r.Attribute("DriveId"),
            });
        }
        return doc;
    }

    public void Save()
    {
        XElement root = new XElement("Document",
            new XAttribute("SoftwareVersion", SoftwareVersion),
            new XAttribute("DatabaseRevisionId", DatabaseRevisionId ?? string.Empty),
            References.Select(r => new XElement("Reference",
                new XAttribute("FileID", r.FileID),
                new XAttribute("Path", r.Path ?? string.Empty),
                new XAttribute("Library", r.Library ?? string.Empty),
                new XAttribute("Foreign", r.Foreign),
                new XAttribute("Cloud", r.Cloud),
                new XAttribute("DriveId", r.DriveId ?? string.Empty))));
        if (!string.IsNullOrEmpty(RedirectionInfo))
            root.Add(new XElement("RedirectionInfo", RedirectionInfo));
        root.Add(Sheets.Select(sheet => new XElement(sheet)));
        root.Add(PropertySets.Select(set => new XElement(set)));
        new XDocument(root).Save(FullFileName);
    }

    /// <summary>
    /// Finds the file a reference points to: its stored path when that file exists, else a file of
    /// the same name in the document's folder or in one of the search folders; null when none.
    /// </summary>
    public string Resolve(FRMxReference reference, IEnumerable<string> searchFolders)
    {
        if (string.IsNullOrEmpty(reference.Path))
            return null;
        if (File.Exists(reference.Path))
            return Path.GetFullPath(reference.Path);
        // The stored path may come from another machine, so both separators end the folder part.
        string name = reference.Path.Substring(reference.Path.LastIndexOfAny(new[] { '\\', '/' }) + 1);
        foreach (string folder in new[] { Path.GetDirectoryName(FullFileName) }.Concat(searchFolders ?? Enumerable.Empty<string>()))
        {
            string candidate = Path.Combine(folder, name);
            if (!string.IsNullOrEmpty(folder) && File.Exists(candidate))
                return candidate;
        }
        return null;
    }
}
