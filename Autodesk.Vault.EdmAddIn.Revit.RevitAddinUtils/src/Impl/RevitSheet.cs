/*
 * Builds sheet-set descriptions for a Revit model and writes them out as XML. CreateSheetSet
 * describes vault content, pointing the main file and each sheet at file-version URIs.
 * GetRevitDefaultSheetSet describes the drawing sheets of an open Revit document and keeps their
 * view objects. SaveSheetSet serializes either kind to a stream, and no state is held between
 * calls beyond the injected services.
 */
namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Impl
{
    #region Using Directives

    using System.Xml.Serialization;
    using Autodesk.Revit.DB;
    using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
    using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
    using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects.SheetSet;
    using System.IO;
    using System.Collections.Generic;
    using global::Connectivity.Services.Document;

	#endregion
	/// <summary>
	/// Summary description for RevitSheet.
	/// </summary>
	#region Implementation

	[ActiveClass(typeof(IRevitSheet))]
    public class RevitSheet : IRevitSheet
    {

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="vaultFile"></param>
        public RevitSheet(IVaultFile vaultFile,
            IRevitDoc revitDoc,
            IFileSystem fileSystem)
        {

            _vaultFile = vaultFile;
            _revitDoc = revitDoc;
            _fileSystem = fileSystem;


        }

        #region public methods

        /// <summary>
        /// Create the sheetset
        /// </summary>
        /// <param name="sheetSetName"></param>
        /// <param name="revitFile"></param>
        /// <param name="sheetFiles"></param>
        /// <returns></returns>
        public SheetSet CreateSheetSet(string sheetSetName, string dwfPrefixName, global::Connectivity.Services.Document.File revitFile, Dictionary<string, global::Connectivity.Services.Document.File> sheetFiles)
        {


            // An empty name or a missing Revit file yields null rather than an empty set.
            // sheetFiles itself is not null-checked, so callers must pass a dictionary.
            if (string.IsNullOrEmpty(sheetSetName) ||
                revitFile == null)
            {
                return null;
            }


            var sheetSet = new SheetSet()
            {
                Name = sheetSetName,
                DwfPrefixName = dwfPrefixName,
                Sheets = new List<Sheet>(),
                MainFile = new VaultFile() { ObjectUri = _vaultFile.GetFileVersionUri(revitFile.FileVersion) }
            };

            // Each dictionary key becomes a sheet name, and its file's version URI becomes the
            // sheet's vault reference. Sheets follow the dictionary's enumeration order, and an
            // empty dictionary leaves Sheets empty.
            foreach (var sheetFile in sheetFiles)
            {

                var vaultFile = new VaultFile() { ObjectUri = _vaultFile.GetFileVersionUri(sheetFile.Value.FileVersion) };
                sheetSet.Sheets.Add(new Sheet()
                {
                    Name = sheetFile.Key,
                    VaultFile = vaultFile
                });

            }

            return sheetSet;
        }

		/// <summary>
		/// Save sheetset to the data stream
		/// </summary>
		/// <param name="sheetSet"></param>
		/// <param name="dataStream"></param>
		/// <returns></returns>
		public bool SaveSheetSet(SheetSet sheetSet, Stream dataStream)
        {
            if (sheetSet == null)
            {
                return false;
            }

            // Any serialization exception is swallowed and reported as false. The stream is
            // neither rewound nor closed here, so its position and lifetime stay with the caller.
            try
            {
                var serializer = new XmlSerializer(typeof(SheetSet));
                serializer.Serialize(dataStream, sheetSet);

            }
            catch
            {
                return false;
            }
            return true;


        }

		/// <summary>
		/// Get all sheetsets in revit default sheetset
		/// </summary>
		/// <param name="revitDocument"></param>
		/// <returns></returns>
		public SheetSet GetRevitDefaultSheetSet(Document revitDocument)
        {
            var sheetSet = new SheetSet();
            // The same title-derived name serves as both the set name and the DWF prefix.
            sheetSet.Name = _fileSystem.GetFileNameWithoutExtension(revitDocument.Title);
            sheetSet.DwfPrefixName = _fileSystem.GetFileNameWithoutExtension(revitDocument.Title);

            sheetSet.Sheets = new List<Sheet>();

            // Only DrawingSheet views are taken. A ViewSheet is named by sheet number and view
            // name, so A101 and Level 1 give "A101 - Level 1", while any other view keeps its
            // plain name.
            _revitDoc.GetViews(revitDocument, false, true, ViewType.DrawingSheet).ForEach(view =>
            {
                sheetSet.Sheets.Add(new Sheet()
                {
                    ElementId = view.Id.Value,
                    Name = view is ViewSheet viewSheet ? viewSheet.SheetNumber + " - " + view.Name : view.Name,
                    RevitView = view
                });
            });

            return sheetSet;


        }
        #endregion



        #region private member variables
        private IVaultFile _vaultFile;
        private IRevitDoc _revitDoc;

        private IFileSystem _fileSystem;

        #endregion private member variables
    }
    #endregion Implementation
}
