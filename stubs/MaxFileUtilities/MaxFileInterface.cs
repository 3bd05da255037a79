// Stand-in for the scene-file utility library MaxFileUtilities (MaxFileInterface). The real library
// reads the asset table and named data streams of a binary scene file; this stand-in keeps them in a
// plain XML scene file:
//   <max><dependency assetId="1" assetType="Bitmap" fileName="maps\a.png" resolvedFileName="" />
//        <stream name="...">text</stream></max>
// A file that is not such a document fails with MFU_E_NOTMAXFILE, as the real library reports it.
using System;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using MaxFileUtilities.DataModel;

namespace MaxFileUtilities
{
    public static class MaxFileInterface
    {
        public static ExternalDependency[] GetExternalDependencies(string maxFile)
        {
            return Load(maxFile).Root.Elements("dependency").Select(e => new ExternalDependency
            {
                assetId = (int)e.Attribute("assetId"),
                assetType = (string)e.Attribute("assetType"),
                fileName = (string)e.Attribute("fileName"),
                resolvedFileName = (string)e.Attribute("resolvedFileName"),
            }).ToArray();
        }

        public static void UpdateExternalDependencies(string maxFile, ExternalDependency[] dependencies)
        {
            var doc = Load(maxFile);
            doc.Root.Elements("dependency").Remove();
            foreach (var dependency in dependencies.OrderBy(d => d.assetId))
            {
                doc.Root.Add(new XElement("dependency",
                    new XAttribute("assetId", dependency.assetId),
                    new XAttribute("assetType", dependency.assetType ?? ""),
                    new XAttribute("fileName", dependency.fileName ?? ""),
                    new XAttribute("resolvedFileName", dependency.resolvedFileName ?? "")));
            }
            doc.Save(maxFile);
        }

        /// <summary>Writes (or replaces) a named data stream; returns 0 on success.</summary>
        public static int WriteDataToStream(string maxFile, string streamName, string data)
        {
            var doc = Load(maxFile);
            doc.Root.Elements("stream").Where(s => (string)s.Attribute("name") == streamName).Remove();
            doc.Root.Add(new XElement("stream", new XAttribute("name", streamName), data));
            doc.Save(maxFile);
            return 0;
        }

        /// <summary>Length of a named data stream, 0 when the file has none; returns 0 on success.</summary>
        public static int GetDataStreamLength(string maxFile, string streamName, out uint size)
        {
            size = (uint)(FindStream(maxFile, streamName)?.Length ?? 0);
            return 0;
        }

        public static int GetDataFromStream(string maxFile, string streamName, StringBuilder data)
        {
            data.Append(FindStream(maxFile, streamName));
            return 0;
        }

        private static string FindStream(string maxFile, string streamName)
        {
            return Load(maxFile).Root.Elements("stream").Where(s => (string)s.Attribute("name") == streamName).Select(s => s.Value).FirstOrDefault();
        }

        private static XDocument Load(string maxFile)
        {
            XDocument doc;
            try
            {
                doc = XDocument.Load(maxFile);
            }
            catch (System.Xml.XmlException)
            {
                throw new Exception("MFU_E_NOTMAXFILE");
            }
            if (doc.Root == null || doc.Root.Name != "max")
                throw new Exception("MFU_E_NOTMAXFILE");
            return doc;
        }
    }
}
