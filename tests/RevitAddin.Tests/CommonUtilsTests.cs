/*
 * Each test gets its own temp folder holding a small XML model, a linked Revit model that exists,
 * and a CAD link whose file is never written. The class factory is started per test and released
 * in Dispose, because xUnit builds a new instance for every test. Tests resolve interfaces from
 * the factory and check three things: link discovery, DWF export, and vault path mapping. Each
 * test reads results back from disk or from the returned objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Vault.EdmAddIn.Revit;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using DynamoService;
using Xunit;

namespace RevitAddin.Tests
{
    /// <summary>
    /// The add-in's common utilities (022) as its class factory (020) joins them, over the helper
    /// host that the utilities start from the installed host (the stand-ins).
    /// </summary>
    public class CommonUtilsTests : IDisposable
    {
        /// <summary>
        /// A GUID in "N" form (32 hex digits, no dashes) keeps each test instance's folder apart
        /// from the others and from earlier runs.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "RevitAddinTests", Guid.NewGuid().ToString("N"));
        private readonly string _model;

        public CommonUtilsTests()
        {
            // Creating "links" also creates _dir, so one call makes both levels.
            Directory.CreateDirectory(Path.Combine(_dir, "links"));
            _model = Path.Combine(_dir, "model.rvt");
            File.WriteAllText(_model,
@"<RevitModel>
  <View id=""2"" name=""Ground"" viewType=""DrawingSheet"" sheetNumber=""A101"" />
  <Link id=""10"" type=""RevitLink"" path=""links/a.rvt"" pathType=""Relative"" />
  <Link id=""11"" type=""CADLink"" path=""links/gone.dwg"" pathType=""Relative"" />
</RevitModel>");
            // Only a.rvt is written, so links/gone.dwg stays missing and the CAD link counts as
            // not found.
            File.WriteAllText(Path.Combine(_dir, "links", "a.rvt"), "<RevitModel />");
            // Init pairs with Release in Dispose, so every test starts with a fresh factory.
            ClassFactory.Init();
        }

        public void Dispose()
        {
            ClassFactory.Release();
            // The recursive delete removes the model, the links folder and anything the tests
            // wrote inside _dir.
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void GetExistingLinks_ReturnsTheFoundLinks()
        {
            // The relative link path resolves against the model's folder. Only the link whose file
            // exists comes back, so the missing gone.dwg leaves exactly one entry.
            var links = ClassFactory.Resolve<IRevitDynamo>().GetExistingLinks(_model);

            var link = Assert.Single(links);
            Assert.Equal(Path.Combine(_dir, "links", "a.rvt"), link.FilePath);
        }

        [Fact]
        public void CreateVizFile_ExportsTheModelToATemporaryDwf()
        {
            // The DWF is named after the whole model file name plus ".dwf", so "model.rvt" becomes
            // "model.rvt.dwf"; the sheet "Ground" ends up in its content.
            string dwf = ClassFactory.Resolve<IRevitDynamo>().CreateVizFile(_model, new RevitPublishOption { DwfType = 1, RevitViewsSelectType = (int)ViewSelection.SheetsInModel });

            Assert.Equal("model.rvt.dwf", Path.GetFileName(dwf));
            Assert.Contains("Ground", File.ReadAllText(dwf));
            // The test removes the folder that holds the exported DWF itself, since Dispose only
            // deletes _dir.
            Directory.Delete(Path.GetDirectoryName(dwf), true);
        }

        [Fact]
        public void GetVaultPath_PrefersTheFolderMappingOverTheWorkingFolder()
        {
            IVaultMapping mapping = ClassFactory.Resolve<IVaultMapping>();
            // Folder mappings are pairs keyed by local folder. The one mapping covers only the
            // links subfolder, while the working folder covers all of _dir.
            var folderMappings = new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>(Path.Combine(_dir, "links"), "$/Projects/Links") };
            var workingFolders = new Dictionary<string, string> { { _dir, "$/Work" } };

            // The add-in turns the platform's separator into its alternate one ("/" on Windows; under Mono on Linux the alternate is "\\").
            Assert.Equal("$/Projects/Links/a.rvt", mapping.GetVaultPath(Path.Combine(_dir, "links", "a.rvt"), folderMappings, workingFolders).Replace('\\', '/'));
            // a.rvt sits under both entries and the folder mapping wins, giving
            // "$/Projects/Links/a.rvt". model.rvt is only under _dir, so it falls back to the
            // working folder: "$/Work/model.rvt".
            Assert.Equal("$/Work/model.rvt", mapping.GetVaultPath(_model, folderMappings, workingFolders).Replace('\\', '/'));
            // A path under neither a mapping nor a working folder yields an empty string rather
            // than null or an exception.
            Assert.Equal(string.Empty, mapping.GetVaultPath(Path.Combine(Path.GetTempPath(), "elsewhere.rvt"), folderMappings, workingFolders));
        }
    }
}
