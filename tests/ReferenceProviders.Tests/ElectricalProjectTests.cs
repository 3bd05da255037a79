/*
 * Drives WdpPatcher directly on a small electrical project. Wdp writes a .wdp whose lines are a
 * header, a non-drawing line, a.dwg and then b.dwg twice, plus an .aepx that names b.dwg.
 * GetRefIdDwg turns a drawing path into an entry index, PatchWdpWithUpdatedDwg rewrites the entry
 * at that index in the .wdp and its .aepx, and IsAceOnlyProject reads the .aepx.
 */
using System.IO;
using Autodesk.Electrical.AceWdpPatcher;
using Xunit;

namespace ReferenceProviders.Tests
{
    /// <summary>
    /// The electrical project patcher (002) that 087 calls when a drawing of a .wdp project moves:
    /// it finds the drawing's entry and rewrites it in the .wdp and its .aepx.
    /// </summary>
    public class ElectricalProjectTests : TempFolder
    {
        private string Wdp()
        {
            // b.dwg is listed twice so the test can show that patching one index rewrites every
            // line that holds that drawing.
            File.WriteAllText(PathOf("demo.wdp"), "+[1]Demo\r\nnotes.txt\r\na.dwg\r\nb.dwg\r\nb.dwg");
            File.WriteAllText(PathOf("demo.aepx"), "<Project><Drawing Path=\"b.dwg\"/></Project>");
            return PathOf("demo.wdp");
        }

        [Fact]
        public void AMovedDrawingIsRepointedInTheProjectAndItsAepx()
        {
            string wdp = Wdp();
            int refId;
            using (var finder = new WdpPatcher())
                refId = finder.GetRefIdDwg(wdp, PathOf("b.dwg"));
            // Indices count drawing lines only: the header and notes.txt are skipped, a.dwg is 0
            // and b.dwg is 1.
            Assert.Equal(1, refId);

            // As 087 does: one patcher for all the references of the project.
            using (var patcher = new WdpPatcher())
            {
                Assert.True(patcher.PatchWdpWithUpdatedDwg(wdp, refId, PathOf("c.dwg")));
                // Patching 1 turns both b.dwg lines into c.dwg, and patching 0 turns a.dwg into
                // z.dwg, giving z.dwg, c.dwg, c.dwg after notes.txt.
                Assert.True(patcher.PatchWdpWithUpdatedDwg(wdp, 0, PathOf("z.dwg")));
            }

            Assert.Equal("+[1]Demo\r\nnotes.txt\r\nz.dwg\r\nc.dwg\r\nc.dwg", File.ReadAllText(wdp));
            // The .aepx named only b.dwg, so only that entry becomes c.dwg; the change of a.dwg
            // has nothing to update there.
            Assert.Equal("<Project><Drawing Path=\"c.dwg\"/></Project>", File.ReadAllText(PathOf("demo.aepx")));
        }

        [Fact]
        public void AnUnknownEntryLeavesTheProjectAsItWas()
        {
            string wdp = Wdp();
            using (var patcher = new WdpPatcher())
                Assert.False(patcher.PatchWdpWithUpdatedDwg(wdp, 5, PathOf("c.dwg")));
            Assert.Equal("+[1]Demo\r\nnotes.txt\r\na.dwg\r\nb.dwg\r\nb.dwg", File.ReadAllText(wdp));
        }

        [Fact]
        public void AProjectIsAceOnlyUnlessItsAepxNamesAnEmxModel()
        {
            string wdp = Wdp();
            var patcher = new WdpPatcher();
            Assert.True(patcher.IsAceOnlyProject(wdp));
            // The .aepx is rewritten between the two calls, so the second answer depends on the
            // new file: naming an .emx model means the project is no longer ACE-only.
            File.WriteAllText(PathOf("demo.aepx"), "<Project><Model Path=\"demo.emx\"/></Project>");
            Assert.False(patcher.IsAceOnlyProject(wdp));
        }
    }
}
