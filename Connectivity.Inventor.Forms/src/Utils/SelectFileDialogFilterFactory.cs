/*
 * Builds the ordered list of file-type filters for a select-file dialog. CreateFilters either
 * turns each caller-supplied description into a predefined filter, or picks a default set by
 * dialog mode. In the default sets, AddMiscFilters contributes the shared foreign-format entries
 * and an all-files filter always comes last. Every filter gets a custom entity filter from
 * CreateCustomFilter, which pairs the description text with the FILE and FLDR entity types. Each
 * call returns a new list, ordered as the filters are added.
 */
using System.Collections.Generic;

namespace Connectivity.Inventor.Forms.Utils
{
    public class SelectFileDialogFilterFactory
    {
        /// <summary>
        /// Predefined descriptions win outright: when any are given, no mode-based filter and no
        /// all-files filter is added.
        /// </summary>
        public static List<IFileTypeFilter> CreateFilters(DialogMode dlgMode, List<string> preDefinedFilters, bool IsSupportLocalRevitReference)
        {
            List<IFileTypeFilter> filters = new List<IFileTypeFilter>();

            // A null or empty list falls through to the mode defaults. Otherwise each description
            // yields one FilterForPreDefined, so three descriptions give a list of exactly three.
            if (preDefinedFilters != null && preDefinedFilters.Count > 0)
            {
                preDefinedFilters.ForEach(filterDesc => { filters.Add(new FilterForPreDefined(CreateCustomFilter(filterDesc))); });
            }
            else
            {
                // Open mode adds six Inventor filters, then 19 miscellaneous ones (20 with Revit),
                // then all files, giving 26 or 27 entries.
                if (dlgMode == DialogMode.OpenFromVaultMode)
                {
                    filters.Add(new FilterForInventorFiles(CreateCustomFilter(Resource.IDS_OPEN_FILE_FILTER_INVENTOR_FILES)));
                    filters.Add(new FilterForInventorPresentations(CreateCustomFilter(Resource.IDS_OPEN_FILE_FILTER_INVENTOR_PRESENTATIONS)));
                    filters.Add(new FilterForInventorAssemblies(CreateCustomFilter(Resource.IDS_OPEN_FILE_FILTER_INVENTOR_ASSEMBLIES)));
                    filters.Add(new FilterForInventorDrawings(CreateCustomFilter(Resource.IDS_OPEN_FILE_FILTER_INVENTOR_DRAWINGS)));
                    filters.Add(new FilterForInventorParts(CreateCustomFilter(Resource.IDS_OPEN_FILE_FILTER_INVENTOR_PARTS)));
                    filters.Add(new FilterForInventoriFeatures(CreateCustomFilter(Resource.IDS_OPEN_FILE_FILTER_INVENTOR_IFEATURES)));
                    AddMiscFilters(ref filters, IsSupportLocalRevitReference);
                }
                else
                if ((dlgMode == DialogMode.PlaceFromVaultMode) || (dlgMode == DialogMode.ReplaceFromVaultMode))
                {
                    // These three constructors get false as a second argument, whereas the
                    // open-mode calls above pass only the entity filter. Place and replace share
                    // one list of 3 + 19 or 20 + 1, which is 23 or 24 entries.
                    filters.Add(new FilterForInventorComponentFiles(CreateCustomFilter(Resource.IDS_OPEN_FILE_FILTER_INVENTOR_COMPONENT_FILES), false));
                    filters.Add(new FilterForInventorAssemblies(CreateCustomFilter(Resource.IDS_OPEN_FILE_FILTER_INVENTOR_ASSEMBLIES), false));
                    filters.Add(new FilterForInventorParts(CreateCustomFilter(Resource.IDS_OPEN_FILE_FILTER_INVENTOR_PARTS), false));
                    AddMiscFilters(ref filters, IsSupportLocalRevitReference);
                }
                else
                    if (dlgMode == DialogMode.InsertIFeatureMode)
                {
                    filters.Add(new FilterForInventoriFeatures(CreateCustomFilter(Resource.IDS_OPEN_FILE_FILTER_INVENTOR_IFEATURES)));
                }

                // This is appended in every non-predefined case, so InsertIFeatureMode yields
                // iFeatures then All Files, and UnknownMode yields All Files alone.
                filters.Add(new FilterForAllFiles(CreateCustomFilter(Resource.IDS_OPEN_FILE_FILTER_ALL_FILES)));
            }
            return filters;
        }

        /// <summary>
        /// Appends the foreign-format filters in a fixed order shared by the open, place and
        /// replace modes: 19 entries, or 20 when the Revit flag is set.
        /// </summary>
        private static void AddMiscFilters(ref List<IFileTypeFilter> filters, bool IsSupportLocalRevitReference)
        {
            filters.Add(new FilterForAliasFiles(CreateCustomFilter(Resource.IDS_OPEN_FILE_FILTER_ALIAS_FILES)));
            filters.Add(new FilterForAcadDWGFiles(CreateCustomFilter(Resource.IDS_OPEN_FILE_FILTER_ACADDWG)));
            filters.Add(new FilterForCATIAV4Files(CreateCustomFilter(Resource.IDS_OPEN_FILE_FILTER_CATIA_V4_FILES)));
            filters.Add(new FilterForCATIAV5Files(CreateCustomFilter(Resource.IDS_OPEN_FILE_FILTER_CATIA_V5_FILES)));
            filters.Add(new FilterForCreoParametricFiles(CreateCustomFilter(Resource.IDS_OPEN_FILE_FILTER_CREO_PARAMETRIC_FILES)));
            filters.Add(new FilterForDWFMarkupFiles(CreateCustomFilter(Resource.IDS_OPEN_FILE_FILTER_DWF_MARKUP_FILES)));
            filters.Add(new FilterForDXFFiles(CreateCustomFilter(Resource.IDS_OPEN_FILE_FILTER_DXF_FILES)));
            filters.Add(new FilterForIDFBoardFiles(CreateCustomFilter(Resource.IDS_OPEN_FILE_FILTER_IDF_BOARD_FILES)));
            filters.Add(new FilterForIGESFiles(CreateCustomFilter(Resource.IDS_OPEN_FILE_FILTER_IGES)));
            filters.Add(new FilterForJTFiles(CreateCustomFilter(Resource.IDS_OPEN_FILE_FILTER_JT_FILES)));
            filters.Add(new FilterForNXFiles(CreateCustomFilter(Resource.IDS_OPEN_FILE_FILTER_NX_FILES)));
            filters.Add(new FilterForParasolidBinaryFiles(CreateCustomFilter(Resource.IDS_OPEN_FILE_FILTER_PARASOLID_BINARY_FILES)));
            filters.Add(new FilterForParasolidTextFiles(CreateCustomFilter(Resource.IDS_OPEN_FILE_FILTER_PARASOLID_TEXT_FILES)));
            // Revit is inserted between the Parasolid text and Rhino filters only when the caller
            // enables local Revit references, which shifts every later position by one.
            if (IsSupportLocalRevitReference)
            {
                filters.Add(new FilterForRevitFiles(CreateCustomFilter(Resource.IDS_OPEN_FILE_FILTER_REVIT_FILES)));
            }
            filters.Add(new FilterForRhinoFiles(CreateCustomFilter(Resource.IDS_OPEN_FILE_FILTER_RHINO_FILES)));
            filters.Add(new FilterForSATFiles(CreateCustomFilter(Resource.IDS_OPEN_FILE_FILTER_SAT)));
            filters.Add(new FilterForSTEPFiles(CreateCustomFilter(Resource.IDS_OPEN_FILE_FILTER_STEP)));
            filters.Add(new FilterForSTLFiles(CreateCustomFilter(Resource.IDS_OPEN_FILE_FILTER_STL_FILES)));
            filters.Add(new FilterForSolidWorksFiles(CreateCustomFilter(Resource.IDS_OPEN_FILE_FILTER_SOLIDWORKS_FILES)));
            filters.Add(new FilterForSolidEdgeFiles(CreateCustomFilter(Resource.IDS_OPEN_FILE_FILTER_SOLID_EDGE_FILES)));
        }

        /// <summary>
        /// Builds a fresh type list on each call, so no two filters share one. The description is
        /// stored with the FILE and FLDR entity type codes.
        /// </summary>
        public static Autodesk.DataManagement.Addin.Vault.SelectVaultFileService.CustomEntityFilter CreateCustomFilter(string description)
        {
            List<string> typeList = new List<string>();
            typeList.Add("FILE");
            typeList.Add("FLDR");
            return new Autodesk.DataManagement.Addin.Vault.SelectVaultFileService.CustomEntityFilter(description, typeList);
        }
    }
}
