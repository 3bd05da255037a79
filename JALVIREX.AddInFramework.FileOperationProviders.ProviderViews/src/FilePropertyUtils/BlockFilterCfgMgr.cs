using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils
{

	/// <summary>
	/// Manager class that handles management of a block filter configuration file.
	/// </summary>
	/// <remarks> 
	/// The Block Filter Configuration Manager is responsible for managing the configuration file
	/// that dictates what block properties (if any) to collect.
	/// </remarks>
	public class BlockFilterCfgMgr
	{
		///---------------------------------------------------------------------
		///
		/// Public methods
		///
		///---------------------------------------------------------------------

		/// <summary>
		/// Initializes a new instance of the <see cref="BlockFilterCfgMgr"/> class
		/// </summary>
		/// <param name="filePath">location of the block cfg file. If file does not 
		/// exists then an empty file will be created at the given location</param>
		public BlockFilterCfgMgr(string filePath)
		{
                    // The path is kept as given; a null or blank path leaves the manager with an
                    // empty filter list and no file is read or written.
                    m_blockCfgFilePath = filePath;
                    BlockFilterConfig = new BlockFilterCfg
                    {
                        DwgBlockFilters = new BlockFilter[0]
                    };

                    // Loading runs last so a missing or unreadable-as-empty file still leaves
                    // BlockFilterConfig with a non-null empty array.
                    LoadCfg();
		}

		/// <summary>
		/// Updates the block configuration file based on the block name list given.
		/// </summary>
		/// <param name="blockNames">List of block names</param>
		public void Update(List<string> blockNames)
		{
                    UpdateCfg(blockNames);
		}

		/// <summary>
		/// Gets or sets the block filter configuration
		/// </summary>
		public BlockFilterCfg BlockFilterConfig { get; set; }

		/// <summary>
		/// Returns a fresh copy each call, so callers can change the list without touching the
		/// dictionary; order follows dictionary enumeration.
		/// </summary>
		public List<string> GetBlockConfigNames
		{
			get { return new List<string>(BlockFilterDict.Select(x => x.Value.BlockName)); }
		}

		private Dictionary<string, BlockFilter> BlockFilterDict
		{
			get { return m_blockFilterDict; }
		}

		/// <summary>
		/// Keys are stored upper-cased with braces, so the lookup upper-cases the argument; a GUID
		/// passed without braces will not match.
		/// </summary>
		public BlockFilter GetBlockFilterByGuid(string guid)
		{
			var key = guid.ToUpper();
			return BlockFilterDict.ContainsKey(key) ? BlockFilterDict[key] : null;
		}

		/// <summary>
		/// Same key rule as GetBlockFilterByGuid: the id must carry braces to match, and a null id
		/// throws.
		/// </summary>
		public bool IsFilteredBlockProperty(string propertySetId)
		{
                    return BlockFilterDict.ContainsKey(propertySetId.ToUpper());
		}

		private void LoadCfg()
		{
                    if (string.IsNullOrWhiteSpace(m_blockCfgFilePath))
                    {
                        Log.Logging.LogMessage("Block cfg file path is null or empty");
                        return;
                    }

                    if (File.Exists(m_blockCfgFilePath))
                    {
                        try
                        {
                            // The lock object is static, so loads and saves are serialized across
                            // every manager instance in the process, not just this one.
                            lock (m_configFileAccess)
                            {
                                //
                                // Deserialize configuration file into a FilterConfig object
                                // and overrides the current configuration object. 
                                //
                                var serializer = new XmlSerializer(typeof(BlockFilterCfg));

                                using (var reader = new StreamReader(m_blockCfgFilePath))
                                {
                                    // Replaces the default object; if the file has no DWG element,
                                    // DwgBlockFilters may be null and the dictionary stays empty.
                                    BlockFilterConfig = (BlockFilterCfg)serializer.Deserialize(reader);

                                    if ((BlockFilterConfig != null) && (BlockFilterConfig.DwgBlockFilters != null))
                                    {
                                        foreach (var filter in BlockFilterConfig.DwgBlockFilters)
                                        {
                                            // Keys are normalized to upper case with surrounding
                                            // braces, e.g. "ab12-..." becomes "{AB12-...}". A
                                            // filter with a null GUID throws here and aborts the
                                            // load.
                                            var key = FormatGuidString(filter.GUID.ToUpper());

                                            // Duplicate GUIDs in the file are ignored after the
                                            // first, so the first entry wins.
                                            if (!m_blockFilterDict.ContainsKey(key))
                                            {
                                                m_blockFilterDict.Add(key, filter);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Logging.LogError(ex.ToString());
                            // Rethrown after logging, so a malformed file makes the constructor
                            // fail.
                            throw;
                        }
                    }
		}

		private void UpdateCfg(List<string> blockCfgNames)
		{
                    if (string.IsNullOrWhiteSpace(m_blockCfgFilePath))
                    {
                        Log.Logging.LogMessage("Block cfg file path is null or empty");
                        return;
                    }

                    lock (m_configFileAccess)
                    {
                        //
                        // Serialize a FilterConfig object into a configuration file.
                        //
                        var serializer = new XmlSerializer(typeof(BlockFilterCfg));

                        try
                        {
                            //
                            // Check if directory exists, create one if its not.
                            //
                            var directory = Path.GetDirectoryName(m_blockCfgFilePath);
                            if (!string.IsNullOrWhiteSpace(directory) && (!Directory.Exists(directory)))
                            {
                                Directory.CreateDirectory(directory);
                            }

                            // Duplicate names are collapsed so each name maps to at most one new
                            // filter.
                            if ((blockCfgNames != null) && blockCfgNames.Any())
                            {
                                //
                                // Check if the list has duplicates, this list should always be unique!
                                //
                                if (blockCfgNames.GroupBy(n => n).Any(c => c.Count() > 1))
                                {
                                    Log.Logging.LogInfo("Block configuration names list has duplicates, which will be removed to make it unique");
                                    blockCfgNames = blockCfgNames.Distinct().ToList();
                                }
                            }

                            //
                            // Save configuration to a temp dictionary.
                            //
                            var tempDict = new Dictionary<string, BlockFilter>(m_blockFilterDict);
                            // Entries are rebuilt from the name list, so any block not named in
                            // the list is dropped from the file on save.
                            m_blockFilterDict.Clear();

                            // A null list passes the duplicate check but throws here; the
                            // exception is logged and rethrown, and the dictionary has already
                            // been cleared.
                            foreach (var name in blockCfgNames)
                            {
                                if (!string.IsNullOrWhiteSpace(name))
                                {
                                    // Matching is case-sensitive, so names differing only in case
                                    // get a separate new filter and GUID.
                                    var existingFilter = tempDict.Values.Where(x => x.BlockName == name);
                                    if (existingFilter.Any())
                                    {
                                        foreach (var filter in existingFilter)
                                        {
                                            // The stored GUID is normalized the same way as on
                                            // load before being used as the key.
                                            m_blockFilterDict.Add(FormatGuidString(filter.GUID.ToUpper()), filter);
                                        }
                                        continue;
                                    }

                                    var newFilter = new BlockFilter
                                    {
                                        BlockName = name,
                                        GUID = FormatGuidString(Guid.NewGuid().ToString().ToUpper()),
                                        ExtractAttributePrompt = true
                                    };

                                    m_blockFilterDict.Add(newFilter.GUID, newFilter);
                                }
                            }

                            // The in-memory config is overwritten with the rebuilt set before
                            // writing, so the object and the file stay in step.
                            BlockFilterConfig.DwgBlockFilters = m_blockFilterDict.Values.ToArray();
                            // CreateText truncates any existing file; a failure part-way can leave
                            // it empty or partial.
                            using (TextWriter outputFile = File.CreateText(m_blockCfgFilePath))
                            {
                                serializer.Serialize(outputFile, BlockFilterConfig);
                            }
                        }
                        catch (UnauthorizedAccessException ex)
                        {
                            Log.Logging.LogError(ex.ToString());
                            // Access errors are wrapped with a resource message; other errors are
                            // rethrown unchanged.
                            throw new Exception(Resource.ConfigEx_UnauthorizedAccess, ex);
                        }
                        catch (Exception ex)
                        {
                            Log.Logging.LogError(ex.ToString());
                            throw;
                        }
                    }
		}

		///----------------------------------------------------------------------
		/// <summary>
		/// Prepend Guid with "{" and add a '}" at end
		/// </summary>
		private string FormatGuidString(string inGuid)
		{
			// Only the first character is checked; an empty string throws here.
			return inGuid.Substring(0, 1) != "{" ? "{" + inGuid + "}" : inGuid;
		}

		///---------------------------------------------------------------------
		///
		/// Private members
		///
		///---------------------------------------------------------------------

		private String m_blockCfgFilePath;

		private Dictionary<string, BlockFilter> m_blockFilterDict = new Dictionary<string, BlockFilter>();
		private static readonly Object m_configFileAccess = new Object();
	} // End of class BlockFilterCfgMgr
} // namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils
