/*
 * Tests BelretecObjectDataFileParser on its own. One test writes a data-shortcut XML, recognizes
 * it, changes the source-drawing property, flushes, and reads it back with a second parser on the
 * same file. The other test checks that an XML of another shape is neither recognized nor
 * rewritten.
 */
using System.IO;
using Autodesk.Civil.RalroNor;
using Xunit;

namespace ReferenceProviders.Tests
{
    /// <summary>
    /// The data-shortcut parser (005) that 087 calls when a shortcut's source drawing moves: it reads
    /// the shortcut XML, sets the new source and writes it back.
    /// </summary>
    public class DataShortcutTests : TempFolder
    {
        /// <summary>
        /// DwgRelPath holds a relative path while Criteria/File holds an absolute old one, so the
        /// test can see which of the two the source-drawing property changes.
        /// </summary>
        private const string Shortcut =
            "<ProjectInfo><Shortcuts><Shortcut name=\"EG\"><DwgRelPath>Surfaces\\EG.dwg</DwgRelPath>" +
            "<Criteria><File name=\"C:\\old\\EG.dwg\"/><Object type=\"AeccDbSurfaceTin\" name=\"EG\" handleLow=\"42\" handleHigh=\"0\"/>" +
            "<Vault parentXMLFilename=\"\" objectDescription=\"ground\"/></Criteria></Shortcut></Shortcuts></ProjectInfo>";

        [Fact]
        public void AShortcutIsRepointedAtItsNewSourceDrawing()
        {
            string xml = PathOf("EG.xml");
            File.WriteAllText(xml, Shortcut);

            var parser = new BelretecObjectDataFileParser(xml);
            Assert.True(parser.IsC3DXML());
            Assert.True(parser.SetPropertyValue("BelretecSourceDrawing", PathOf("new/EG.dwg")));
            Assert.True(parser.Flush());

            // A second parser on the same file makes the following reads reflect what Flush wrote.
            var reread = new BelretecObjectDataFileParser(xml);
            Assert.Equal(PathOf("new/EG.dwg"), reread.GetPropertyValue("BelretecSourceDrawing"));
            // The shortcut name and the object handle come back unchanged, so a write that dropped
            // the Criteria data would fail here.
            Assert.Equal("EG", reread.GetPropertyValue("BelretecShortcutName"));
            Assert.Equal("02a", reread.GetPropertyValue("BelretecObjectHandle"));
            // The relative path is still in the file word for word, so setting the source drawing
            // does not touch DwgRelPath.
            Assert.Contains("<DwgRelPath>Surfaces\\EG.dwg</DwgRelPath>", File.ReadAllText(xml));
        }

        [Fact]
        public void AnotherXmlIsNotTakenForAShortcut()
        {
            string xml = PathOf("other.xml");
            File.WriteAllText(xml, "<Other/>");

            var parser = new BelretecObjectDataFileParser(xml);
            Assert.False(parser.IsC3DXML());
            // For a file it does not recognize, Flush returns false and leaves the file text
            // exactly as written.
            Assert.False(parser.Flush());
            Assert.Equal("<Other/>", File.ReadAllText(xml));
        }
    }
}
