/*
 * Converts block filter configuration into filter objects for the engine wrapper, and builds
 * read-only property definitions for block attributes that the property service has not already
 * defined. TryGetBlockPropertyDef uses the same configuration manager to recognise a property set
 * id as a filtered block and to name the new property after that block. DbxPropertyNames holds the
 * setting keys that the engine code reads.
 */
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils;

namespace JALVIREX.Addins.FileServices.Common.DbxUtils
{
    public class BlockPropertyUtils
    {
        /// <summary>
        /// Returns null, not an empty array, when there is no manager or no loaded configuration.
        /// Otherwise the result has one entry per configured DWG block filter, in the same order,
        /// each carrying the block name, GUID and attribute-prompt flag.
        /// </summary>
        public static DBXEngineWrapper.BlockFilter[] GetBlockFilters(BlockFilterCfgMgr blockFilterCfgMgr)
        {
            if (blockFilterCfgMgr == null || blockFilterCfgMgr.BlockFilterConfig == null)
            {
                return null;
            }

            DBXEngineWrapper.BlockFilter[] blockFilters = new DBXEngineWrapper.BlockFilter[blockFilterCfgMgr.BlockFilterConfig.DwgBlockFilters.Length];

            for (int i = 0; i < blockFilters.Length; i++)
            {
                BlockFilter blockFilter = blockFilterCfgMgr.BlockFilterConfig.DwgBlockFilters[i];
                blockFilters[i] = new DBXEngineWrapper.BlockFilter(blockFilter.BlockName, blockFilter.GUID, blockFilter.ExtractAttributePrompt);
            }

            return blockFilters;
        }

        /// <summary>
        /// Always sets blockPropDef: to the source definition when false is returned, or to a new
        /// definition when true is returned.
        /// </summary>
        public static bool TryGetBlockPropertyDef(FileProperty srcPropDef, BlockFilterCfgMgr blockFilterCfg, string providerId,
            out FileProperty blockPropDef)
        {
            blockPropDef = srcPropDef;

            // We should not add the block properties in case where it is already retrieved from properties service.
            if (!srcPropDef.IsDefined && blockFilterCfg != null && blockFilterCfg.IsFilteredBlockProperty(srcPropDef.PropSetId))
            {
                // The owning block's name prefixes the property id, e.g. block "Door" and property
                // id "Width" give "Door.Width", so attributes with the same id in different blocks
                // get different names.
                string prefixedPropId = $"{blockFilterCfg.GetBlockFilterByGuid(srcPropDef.PropSetId).BlockName}.{srcPropDef.PropId}";

                // The new definition keeps the source ids and data type, uses the prefixed id as
                // both its names, and is read-only and tagged with the given provider id.
                blockPropDef = new FileProperty(srcPropDef.PropId, srcPropDef.PropSetId, srcPropDef.PropertyDataType, null,
                    prefixedPropId, prefixedPropId, ReadWriteEnum.ReadOnly, false, false, ClassificationEnum.Default,
                    string.Empty, null, providerId, true, null);

                return true;
            }

            return false;
        }
    }
}

namespace JALVIREX.Addins.FileServices.Common.DbxUtils
{
    public static class DbxPropertyNames
    {
        public static readonly string SearchPaths = "AutoCAD.SearchPaths";
        public static readonly string MachineRegistryProductKey = "AutoCAD.MachineRegistryProductKey";
        public static readonly string UserRegistryProductKey = "AutoCAD.UserRegistryProductKey";
        public static readonly string IncludeFontFiles = "AutoCAD.IncludeFontFiles";
        public static readonly string IncludePlotFiles = "AutoCAD.IncludePlotFiles";
        public static readonly string IncludePhotoMetricFiles = "AutoCAD.IncludePhotoMetricFiles";
        public static readonly string IncludeMaterialTextureFiles = "AutoCAD.IncludeMaterialTextureFiles";
        public static readonly string IncludeReferenceMetadata = "AutoCAD.IncludeReferenceMetadata";
        public static readonly string UseStoredPaths = "AutoCAD.UseStoredPaths";
    }
}
