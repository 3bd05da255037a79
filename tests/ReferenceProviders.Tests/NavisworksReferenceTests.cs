using System.IO;
using System.Xml.Linq;
using Autodesk.DataManagement.Client.ExtensionHandler.Navisworks;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem;
using Autodesk.DataManagement.Client.Framework.Vault.Models.ExtensionHandlers;
using Xunit;

namespace ReferenceProviders.Tests
{
    /// <summary>
    /// When a model file is fetched, the Navisworks provider (015) writes its references' new paths
    /// to a "&lt;file&gt;.r" map beside it for the host to read (Mono keeps no Hidden flag on Linux).
    /// </summary>
    public class NavisworksReferenceTests : TempFolder
    {
        private UpdateFileReferencesModel Model(bool opened)
        {
            return new UpdateFileReferencesModel(null, new FilePathAbsolute(PathOf("site.nwf")),
                new[] { new FileReference("7", new FilePathAbsolute(PathOf("moved/part.nwd")), "") }, opened);
        }

        [Fact]
        public void AFetchedModelGetsAMapOfItsReferences()
        {
            File.WriteAllText(PathOf("site.nwf.r"), "<old/>");

            new FileReferenceProvider().UpdateReferences(Model(false));

            XElement map = XElement.Load(PathOf("site.nwf.r"));
            Assert.Equal(PathOf("site.nwf"), (string)map.Attribute("ParentPath"));
            XElement child = Assert.Single(map.Elements("ChildNode"));
            Assert.Equal("7", (string)child.Attribute("RefId"));
            Assert.Equal(PathOf("moved/part.nwd"), (string)child.Attribute("NewPath"));
        }

        [Fact]
        public void AnOpenModelGetsNoMap()
        {
            new FileReferenceProvider().UpdateReferences(Model(true));
            Assert.False(File.Exists(PathOf("site.nwf.r")));
        }
    }
}
