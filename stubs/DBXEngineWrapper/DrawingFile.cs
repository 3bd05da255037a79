// Stand-in for the native drawing-engine wrapper DBXEngineWrapper: the stored form of a drawing.
// The drawing format is not rebuilt; a drawing here is a plain text file of tab-separated lines:
//   TYPE    <origin: Acad, Inventor, Civil3d, ...>       (optional; Acad when absent)
//   VERSION <the Civil 3D version it was saved with>   (optional)
//   REF     <ref id> <stored path> [overlay]            (an external reference)
//   PROP    <property set id> <property id> <data type> <value>
//   BLOCK   <block name> <attribute tag> <value>        (a block attribute)
// Other lines are kept as they are. A host document of the Inventor stand-in (XML, see
// stubs/FileReferenceManager) saved as .dwg is an Inventor drawing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DBXEngineWrapper
{
    internal class DrawingFile
    {
        public readonly List<string[]> Lines;

        private DrawingFile(List<string[]> lines)
        {
            Lines = lines;
        }

        public static bool IsInventorDocument(string fileName)
        {
            using (var reader = new StreamReader(fileName))
            {
                var head = new char[64];
                var text = new string(head, 0, reader.Read(head, 0, head.Length)).TrimStart('\uFEFF', ' ', '\r', '\n', '\t');
                return text.StartsWith("<?xml") || text.StartsWith("<Document");
            }
        }

        public static DrawingFile Load(string fileName)
        {
            if (!File.Exists(fileName))
                throw new FileNotFoundException("Drawing not found.", fileName);
            return new DrawingFile(File.ReadAllLines(fileName).Select(l => l.Split('\t')).ToList());
        }

        public void Save(string fileName)
        {
            File.WriteAllLines(fileName, Lines.Select(l => string.Join("\t", l)));
        }

        public IEnumerable<string[]> Records(string kind)
        {
            return Lines.Where(l => l.Length > 1 && l[0] == kind);
        }

        public string Value(string kind)
        {
            return Records(kind).Select(l => l[1]).FirstOrDefault();
        }
    }
}
