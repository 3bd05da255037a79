/*
 * For each test, writes an XML model into the store's Work folder with one sheet view and one link
 * given by a relative path, plus the linked file it points at. The class factory is brought up
 * before each test and down after it. One test redirects the link through the reference provider
 * and reads the rewritten path back from the model. The other two create the update-view handler
 * by the "rvt" extension and publish the model: as .dwf by default, or as .dwfx once the saved
 * publish options ask for it.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Autodesk.Vault.EdmAddIn.Revit;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem;
using Autodesk.DataManagement.Client.Framework.Vault.Models.ExtensionHandlers;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Internal.ExtensionHandlers;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using DWFGenerator;
using DWFGenerator.DWFLibrary.Utils;
using System.Xml.Serialization;
using Xunit;
using RevitReferenceProvider = Autodesk.DataManagement.Client.ExtensionHandler.Revit.FileReferenceProvider;
using RevitLibrary = Connectivity.Request.ExtensionHandler.Revit.Internal.UpdateViewExtensionHandler;

namespace FileTypeHandlers.Tests
{
    /// <summary>
    /// The Revit model's reference fixer (016) and update-view handler (066), both working through
    /// the add-in's class factory (020) on the helper host that runs the Revit stand-in.
    /// </summary>
    public class RevitHandlerTests : RequestHandlers.Tests.HandlerStore, IDisposable
    {
        /// <summary>
        /// Full path of tower.rvt inside Work; the published file is expected at this path with the
        /// format's extension appended.
        /// </summary>
        private readonly string m_model;

        public RevitHandlerTests()
            : base(typeof(RevitLibrary))
        {
            Directory.CreateDirectory(Path.Combine(Work, "links"));
            m_model = Path.Combine(Work, "tower.rvt");
            System.IO.File.WriteAllText(m_model,
@"<RevitModel>
  <View id=""2"" name=""Ground"" viewType=""DrawingSheet"" sheetNumber=""A101"" />
  <Link id=""10"" type=""RevitLink"" path=""links/a.rvt"" pathType=""Relative"" />
</RevitModel>");
            System.IO.File.WriteAllText(Path.Combine(Work, "links", "a.rvt"), "<RevitModel />");
            // Paired with ClassFactory.Release in Dispose, which runs before the base cleans up
            // the store.
            ClassFactory.Init();
        }

        /// <summary>
        /// Because the class lists IDisposable again, xUnit's call through that interface lands
        /// here rather than on the base method, so base.Dispose must be called explicitly.
        /// </summary>
        public new void Dispose()
        {
            ClassFactory.Release();
            base.Dispose();
        }

        [Fact]
        public void A_fetched_model_gets_the_new_path_of_its_link()
        {
            // The moved folder is never created. The link is only expected to carry this absolute
            // path afterwards, in place of links/a.rvt.
            string target = Path.Combine(Work, "moved", "a.rvt");
            // The reference id "10" matches the Link element's id attribute in the model.
            UpdateFileReferencesModel model = new UpdateFileReferencesModel(null, new FilePathAbsolute(m_model),
                new[] { new FileReference("10", new FilePathAbsolute(target), "RevitLink") }, false);

            new RevitReferenceProvider().UpdateReferences(model);

            // This provider reports the link as Processed and writes the path straight into the
            // model file, which is read back from disk.
            Assert.Equal(FileReferenceUpdateStatus.UpdateStatus.Processed, model.GetUpdateReferenceResult("10").Status);
            XElement link = XDocument.Load(m_model).Root.Elements("Link").Single();
            Assert.Equal(target, (string)link.Attribute("path"));
        }

        [Fact]
        public void Update_view_publishes_the_model_as_dwf_beside_it()
        {
            FileVersion version = AddFile(AddFolder("Models"), "tower.rvt", System.IO.File.ReadAllText(m_model));
            // The handler is picked from the runtime by the "rvt" extension.
            IUpdateViewExtensionHandler handler = new ExtenionHandlerUtil(new RequestContext()).CreateHandler<IUpdateViewExtensionHandler>("rvt", Guid.NewGuid());
            FileOperationRecord record = new FileOperationRecord(version, "$/Models/tower.rvt") { LocalPath = m_model };

            // Work is also the model's folder. The expected name, for example tower.rvt.dwf,
            // appends the extension rather than replacing .rvt.
            CreateDwfFileResult result = handler.CreateDwfFile(new RequestContext(), record, Work);

            Assert.Equal(DWFGeneratorStatusEnum.SUCCESS_SO_FAR_SO_GOOD, result.DwfGeneratorResult.Status);
            Assert.Equal(m_model + ".dwf", Assert.Single(result.DwfGeneratorResult.Names));
            // The sheet view's name in the output shows the model's views were published.
            Assert.Contains("Ground", System.IO.File.ReadAllText(m_model + ".dwf"));
        }

        [Fact]
        public void Update_view_publishes_dwfx_when_the_saved_options_ask_for_it()
        {
            FileVersion version = AddFile(AddFolder("Models"), "tower.rvt", System.IO.File.ReadAllText(m_model));
            IUpdateViewExtensionHandler handler = new ExtenionHandlerUtil(new RequestContext()).CreateHandler<IUpdateViewExtensionHandler>("rvt", Guid.NewGuid());
            FileOperationRecord record = new FileOperationRecord(version, "$/Models/tower.rvt") { LocalPath = m_model };
            // Options are saved after the handler was created and still take effect, so they are
            // read when CreateDwfFile runs.
            SaveOptions(DWFTypeEnum.DWFx);
            try
            {
                CreateDwfFileResult result = handler.CreateDwfFile(new RequestContext(), record, Work);

                Assert.Equal(m_model + ".dwfx", Assert.Single(result.DwfGeneratorResult.Names));
                Assert.StartsWith("Stand-in .dwfx", System.IO.File.ReadAllText(m_model + ".dwfx"));
            }
            finally
            {
                // The options live in a process-wide singleton, so DWF is restored even when an
                // assertion fails, keeping later tests on the default.
                SaveOptions(DWFTypeEnum.DWF);
            }
        }

        /// <summary>
        /// Serializes a PublishOptions holding one Revit2012Option with the given type to XML. The
        /// whole string is stored in the singleton, replacing what was saved before.
        /// </summary>
        private static void SaveOptions(DWFTypeEnum type)
        {
            StringWriter xml = new StringWriter();
            new XmlSerializer(typeof(PublishOptions)).Serialize(xml, new PublishOptions { Items = new PublishOption[] { new Revit2012Option { DWFType = type } } });
            PublishOptionsManager.Instance.SetPublishOptionsString(xml.ToString());
        }
    }
}
