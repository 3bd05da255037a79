using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings;
using Autodesk.Revit.DB;
using Autodesk.Vault.EdmAddIn.Revit.Common;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;
using Autodesk.Vault.EdmAddIn.Revit.Services.AddSheets;
using DynamoService;
using FileVersion = Connectivity.Services.Document.FileVersion;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl.SheetAddorImpl;

namespace Autodesk.Vault.EdmAddIn.Revit.ViewModels.AddSheets
{
    /// <summary>
    /// The Manage Sheets dialog's model: the model's sheets, the sheet sets they can be added to
    /// (a sheet set is a print job file, <c>.psg</c>, in the vault), the sheets picked and the DWF
    /// publish options (kept as the user's preference).
    /// </summary>
    public class ManageSheetsViewModel
    {
        private const string DIALOGTYPE_SHEETSET = "SheetSet";

        public ManageSheetsViewModel(Document document)
        {
            ActiveDocument = document;
            AllSheetsInActiveModel = ClassFactory.Resolve<IRevitDoc>().GetSheets(document);
            SelectedViewIds = new List<long>();
            SheetPublishOptions = ClassFactory.Resolve<IAppPreferences>().AddSheetsPublishOption ?? new RevitPublishOption();
        }

        public Document ActiveDocument { get; private set; }
        public Dictionary<long, RevitSheet> AllSheetsInActiveModel { get; private set; }
        public List<long> SelectedViewIds { get; private set; }
        public RevitPublishOption SheetPublishOptions { get; private set; }
        public bool UseJobServer { get; set; }
        public SheetSetConfiguration ActiveSheetSetConfiguration { get; set; }
        public string SheetNamePrefix => ActiveSheetSetConfiguration?.SheetNamePrefix;
        public bool Result { get; set; }
        public string ErrorMessage { get; set; }

        public void PersistPublishOptions()
        {
            ClassFactory.Resolve<IAppPreferences>().AddSheetsPublishOption = SheetPublishOptions;
        }

        /// <summary> The sheet sets already in the vault beside the model (see <see cref="SheetSetService"/>). </summary>
        public List<SheetSetConfiguration> LoadExistingSheetSetConfigurations()
        {
            return new SheetSetService().FindSheetSets(ActiveDocument.PathName)
                .Select(s => new SheetSetConfiguration(s.Key, new VaultFolderPathAbsolute(s.Key.File.ParentFolders[0].FullName), s.Value))
                .ToList();
        }

        /// <summary> The sheet set file picked in the vault, with its folder; null when none is picked. </summary>
        public FileVersion SelectExistingsSheetSet(out VaultFolderPathAbsolute sheetSetLocation)
        {
            sheetSetLocation = null;
            var userDialog = ClassFactory.Resolve<IUserDialog>();
            var filters = new List<SelectEntitySettings.EntityFilter>
            {
                new SelectEntitySettings.EntityRegularExpressionFilter(Resources.Resources.SelectSheetSetDialogTitle, @"(?i)\.psg$", "FILE")
            };
            var results = userDialog.SelectFileFromVault(Resources.Resources.SelectSheetSetDialogTitle, Resources.Resources.SelectSheetSetDialogActionButtonText,
                DIALOGTYPE_SHEETSET, "ID_ADDSHEETS_REVIT", false, false, false, false, true, new List<string> { SheetAddorHelper.SHEETSETEXT }, null, filters);
            var fileVersion = userDialog.GetFileVesion(results);
            if (fileVersion != null)
                sheetSetLocation = new VaultFolderPathAbsolute(fileVersion.File.ParentFolders[0].FullName);
            return fileVersion;
        }

        /// <summary> A sheet set: its name, folder and the sheets it holds or may hold. </summary>
        public class SheetSetConfiguration
        {
            private readonly List<long> m_sheetIdsInSet;

            /// <summary> A sheet set file in the vault; the ids are this model's sheets it holds. </summary>
            public SheetSetConfiguration(FileVersion sheetSetFile, VaultFolderPathAbsolute vaultLocation, List<long> sheetIdsInSet)
                : this(Path.GetFileNameWithoutExtension(sheetSetFile.Name), null, vaultLocation)
            {
                m_sheetIdsInSet = sheetIdsInSet;
            }

            /// <summary> A new sheet set. </summary>
            public SheetSetConfiguration(string sheetSetName, string sheetNamePrefix, VaultFolderPathAbsolute vaultLocation)
            {
                SheetSetName = sheetSetName;
                SheetNamePrefix = sheetNamePrefix;
                VaultLocation = vaultLocation;
                m_sheetIdsInSet = new List<long>();
                SheetSelections = new List<SheetConfiguration>();
            }

            public string SheetSetName { get; private set; }
            public string SheetNamePrefix { get; private set; }
            public VaultFolderPathAbsolute VaultLocation { get; private set; }
            public string Extension => SheetAddorHelper.SHEETSETEXT;
            public List<SheetConfiguration> SheetSelections { get; private set; }
            public bool IsLoaded { get; private set; }

            /// <summary>
            /// Lists the model's sheets, checked where the set holds them already. A set read
            /// from the vault names its sheet files after the model, as new sets do.
            /// </summary>
            public void Load(string activeDocumentName, Dictionary<long, RevitSheet> sheetsInModel)
            {
                if (SheetNamePrefix == null)
                    SheetNamePrefix = activeDocumentName;
                SheetSelections.Clear();
                foreach (var sheet in sheetsInModel.Values)
                {
                    bool inSet = m_sheetIdsInSet.Contains(sheet.Id);
                    SheetSelections.Add(new InternalSheetConfiguration(sheet.Id, sheet.SheetNumber + " - " + sheet.Name, activeDocumentName, inSet));
                }
                IsLoaded = true;
            }
        }

        /// <summary> One sheet of a sheet set (one grid row). </summary>
        public class SheetConfiguration
        {
            public SheetConfiguration(long sheetId, string sheetName, string source, bool selected)
            {
                SheetId = sheetId;
                SheetName = sheetName;
                Source = source;
                Selected = selected;
            }

            public long SheetId { get; private set; }
            public string SheetName { get; private set; }
            public string Source { get; private set; }
            public bool Selected { get; set; }
            public bool Disabled { get; set; }
        }

        /// <summary> A sheet of the active model (editable). </summary>
        public class InternalSheetConfiguration : SheetConfiguration
        {
            public InternalSheetConfiguration(long sheetId, string sheetName, string source, bool selected)
                : base(sheetId, sheetName, source, selected)
            {
            }

            /// <summary> The sheet's file already in the vault; none: the adder finds it by its path. </summary>
            public long? ExistingSheetMasterId { get; set; }
        }
    }
}
